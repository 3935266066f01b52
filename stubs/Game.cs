// Stand-in for the game's own classes (global namespace): only the members that src/, the
// replacement libraries, the example and the tests use. World spawning, physics, rendering and
// networking to other machines are not rebuilt: an RPC reaches this process's handlers only.
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Audio;

/// <summary>The game's own prefabs that src/ names, blank but for the components the code reads.</summary>
internal static class GamePrefabs
{
    internal static readonly Dictionary<string, GameObject> All = AssetBundle.Parse(@"
        BarleyFlour,Honey,Onion,Bread,Carrot,NeckTail,MushroomYellow,Dandelion,Turnip,Entrails,WolfMeat,Mushroom: ZNetView ItemDrop
        Bronze,BronzeNails,Feathers,TrophyGreydwarfBrute,FishingBait,LeatherScraps,TrophySerpent,HelmetDverger: ZNetView ItemDrop
        Iron,IronNails,TrophyDraugrElite,HelmetYule,TrophyEikthyr,Resin,FreezeGland,Crystal,Guck,DeerHide: ZNetView ItemDrop
        BeechSeeds,Raspberry,Blueberries,CarrotSeeds,OnionSeeds,TurnipSeeds,Wood,FineWood,Stone: ZNetView ItemDrop
        piece_workbench: ZNetView CraftingStation(m_name=$piece_workbench)
        piece_cauldron: ZNetView CraftingStation(m_name=$piece_cauldron)
        piece_cookingstation,piece_cookingstation_iron,piece_oven: ZNetView CookingStation
        fermenter: ZNetView Fermenter
        _HammerPieceTable: PieceTable
        Hen,Boar: ZNetView Humanoid MonsterAI Tameable Procreation
        Player: ZNetView Player(m_name=Stranger)");
}

public class Character : MonoBehaviour
{
    public enum Faction
    {
        Players,
        ForestMonsters
    }

    public static readonly List<Character> s_characters = new();

    public string m_name = "";
    public Faction m_faction;
    public int m_level = 1;
    public bool m_tamed;
    public ZNetView m_nview;

    public static List<Character> GetAllCharacters() => s_characters;

    public int GetLevel() => m_level;

    public bool IsTamed() => m_tamed;

    private void Awake()
    {
        m_nview = GetComponent<ZNetView>();
        s_characters.Add(this);
    }

    private void OnDestroy() => s_characters.Remove(this);
}

public class Humanoid : Character
{
    public float m_health;
    public float m_runSpeed;
    public ItemDrop.ItemData m_rightItem;

    public ItemDrop.ItemData GetCurrentWeapon() => m_rightItem;

    /// <summary>
    /// This only reports whether a right-hand item is held; the game's StartAttack also begins the
    /// weapon's attack.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool StartAttack(Character target, bool secondaryAttack) => GetCurrentWeapon() != null;
}

public class Player : Humanoid
{
    public static Player m_localPlayer;

    public string GetPlayerName() => m_name;

    public ZDOID GetZDOID() => m_nview.GetZDO().m_uid;
}

public class CharacterDrop : MonoBehaviour
{
    public List<Drop> m_drops = new();

    public class Drop
    {
        public GameObject m_prefab;
        public int m_amountMin = 1;
        public int m_amountMax = 1;
        public float m_chance = 1f;
    }
}

public class Tameable : MonoBehaviour
{
    public ZNetView m_nview;
    public MonsterAI m_monsterAI;
    public Character m_character;
    public bool m_commandable;
    public float m_fedDuration;
    public float m_tamingTime;
    private float m_lastFed = float.NegativeInfinity;

    /// <summary>
    /// This only looks up the sibling components; the game's Tameable.Awake also registers RPCs and
    /// starts a repeating taming update.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Awake()
    {
        m_nview = GetComponent<ZNetView>();
        m_character = GetComponent<Character>();
        m_monsterAI = GetComponent<MonsterAI>();
    }

    /// <summary>The game's own use: no saddle here, so no item is taken.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool UseItem(Humanoid user, ItemDrop.ItemData item) => false;

    /// <summary>
    /// The last feeding time is a field here, not the ZDO entry the game uses. Because it starts at
    /// negative infinity, a new animal is hungry until OnConsumedItem runs.
    /// </summary>
    public bool IsHungry() => Time.time - m_lastFed > m_fedDuration;

    public void OnConsumedItem(ItemDrop item) => m_lastFed = Time.time;

    public Player GetPlayer(ZDOID id) => Character.s_characters.OfType<Player>().FirstOrDefault(p => p.GetZDOID() == id);
}

public class BaseAI : MonoBehaviour
{
    public static readonly List<BaseAI> BaseAIInstances = new();

    private void Awake() => BaseAIInstances.Add(this);

    private void OnDestroy() => BaseAIInstances.Remove(this);
}

public class MonsterAI : BaseAI
{
    public List<ItemDrop> m_consumeItems = new();
    public GameObject m_follow;

    /// <summary>
    /// This compares drop prefab names, so an item with a null m_dropPrefab never matches; the game
    /// compares shared display names.
    /// </summary>
    public bool CanConsume(ItemDrop.ItemData item) => m_consumeItems.Any(c => c.name == item.m_dropPrefab?.name);

    public void ResetPatrolPoint() { }

    public void SetFollowTarget(GameObject go) => m_follow = go;
}

public class Procreation : MonoBehaviour
{
    public Character m_character;
    public ZNetView m_nview;
    private const float UpdateInterval = 10f;
    private Tameable m_tameable;
    private float m_nextDue;

    private void Awake()
    {
        m_nview = GetComponent<ZNetView>();
        m_character = GetComponent<Character>();
        m_tameable = GetComponent<Tameable>();
    }

    /// <summary>Offspring are world spawning, which is not rebuilt.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Procreate() { }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool IsDue()
    {
        if (Time.time < m_nextDue) return false;
        m_nextDue = Time.time + UpdateInterval;
        return true;
    }

    /// <summary>
    /// This needs only a Tameable that is fed; the game's check also requires the animal to be
    /// tamed and not pregnant.
    /// </summary>
    public bool ReadyForProcreation() => m_tameable && !m_tameable.IsHungry();
}

public class SpawnSystem
{
    public class SpawnData
    {
        public string m_name;
        public GameObject m_prefab;
        public Heightmap.Biome m_biome;
        public List<string> m_requiredEnvironments;
        public float m_minAltitude, m_maxAltitude, m_spawnInterval, m_spawnChance;
        public int m_groupSizeMin, m_groupSizeMax, m_maxSpawned;
    }

    /// <summary>Counts the live instances of the prefab within range; with procreationOnly, those ready to procreate.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static int GetNrOfInstances(GameObject prefab, Vector3 center, float maxRange, bool eventCreaturesOnly = false, bool procreationOnly = false) =>
        BaseAI.BaseAIInstances.Count(ai =>
            Utils.GetPrefabName(ai.gameObject) == prefab.name
            && Vector3.Distance(ai.transform.position, center) <= maxRange
            && (!procreationOnly || ai.GetComponent<Procreation>()?.ReadyForProcreation() == true));
}

public class SpawnSystemList : MonoBehaviour
{
    public List<SpawnSystem.SpawnData> m_spawners = new();
}

public class Heightmap
{
    [System.Flags]
    public enum Biome
    {
        Meadows = 1
    }
}

public readonly record struct ZDOID(long m_id);

public class ZDO
{
    internal const long LocalSession = 1;
    private static long s_nextId;

    public readonly ZDOID m_uid = new(++s_nextId);
    public readonly string m_prefab;
    public long m_owner = LocalSession;
    private readonly Vector3 m_position;
    private readonly Dictionary<string, object> m_values = new();

    public ZDO(string prefab, Vector3 position)
    {
        m_prefab = prefab;
        m_position = position;
    }

    public Vector3 GetPosition() => m_position;

    public void Set(string name, object value) => m_values[name] = value;

    /// <summary>
    /// All value types share one map here, so reading a name stored with another type throws
    /// InvalidCastException; the game keeps typed stores and returns the default.
    /// </summary>
    public string GetString(string name, string defaultValue = "") => m_values.TryGetValue(name, out var v) ? (string)v : defaultValue;

    public int GetInt(string name, int defaultValue = 0) => m_values.TryGetValue(name, out var v) ? (int)v : defaultValue;
}

public class ZNetView : MonoBehaviour
{
    public const long Everybody = 0;
    internal static ZDO s_initZDO;

    public ZDO m_zdo;
    private Dictionary<string, System.Delegate> m_functions;

    /// <summary>Takes the ZDO that ZNetScene.CreateObject hands on, else makes a new one owned here.</summary>
    private void Awake()
    {
        m_zdo = s_initZDO ?? new ZDO(Utils.GetPrefabName(gameObject), transform.position);
        s_initZDO = null;
        m_functions = new();
    }

    public bool IsValid() => m_zdo != null;

    public bool IsOwner() => m_zdo.m_owner == ZDO.LocalSession;

    public void ClaimOwnership() => m_zdo.m_owner = ZDO.LocalSession;

    public ZDO GetZDO() => m_zdo;

    public void Register<T>(string name, System.Action<long, T> f) => m_functions[name] = f;

    public void Register<T, U>(string name, System.Action<long, T, U> f) => m_functions[name] = f;

    /// <summary>Dispatches to this process's handlers only.</summary>
    public void InvokeRPC(long targetID, string method, params object[] parameters)
    {
        if (m_functions.TryGetValue(method, out var f)) f.DynamicInvoke(parameters.Prepend(ZDO.LocalSession).ToArray());
    }
}

public class ZNetScene : MonoBehaviour
{
    public static ZNetScene instance;

    public List<GameObject> m_prefabs = GamePrefabs.All.Values.ToList();
    private readonly Dictionary<string, GameObject> m_namedPrefabs = new();

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Awake()
    {
        instance = this;
        foreach (var prefab in m_prefabs) m_namedPrefabs[prefab.name] = prefab;
    }

    public GameObject GetPrefab(string name) => m_namedPrefabs.GetValueOrDefault(name);

    /// <summary>Makes the object from the ZDO's prefab at its position; its ZNetView takes the ZDO.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public GameObject CreateObject(ZDO zdo)
    {
        var prefab = GetPrefab(zdo.m_prefab);
        if (!prefab) return null;
        ZNetView.s_initZDO = zdo;
        return UnityEngine.Object.Instantiate(prefab, null, zdo.GetPosition());
    }
}

public class ObjectDB : MonoBehaviour
{
    public static ObjectDB instance;

    public List<GameObject> m_items = GamePrefabs.All.Values.Where(p => p.GetComponent<ItemDrop>() != null).ToList();
    public List<Recipe> m_recipes = new();

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Awake()
    {
        instance = this;
        foreach (var item in m_items) item.GetComponent<ItemDrop>().m_itemData.m_dropPrefab = item;
    }

    public GameObject GetItemPrefab(string name) => m_items.FirstOrDefault(i => i.name == name);
}

public class Recipe : UnityEngine.Object
{
    public ItemDrop m_item;
    public int m_amount;
    public CraftingStation m_craftingStation;
    public int m_minStationLevel = 1;
    public Piece.Requirement[] m_resources;
}

public class Piece : MonoBehaviour
{
    public enum PieceCategory
    {
        Misc
    }

    public string m_name = "";
    public string m_description = "";
    public PieceCategory m_category;
    public CraftingStation m_craftingStation;
    public Requirement[] m_resources = new Requirement[0];

    public class Requirement
    {
        public ItemDrop m_resItem;
        public int m_amount;
        public bool m_recover;
    }
}

public class PieceTable : MonoBehaviour
{
    public List<GameObject> m_pieces = new();
}

public class CraftingStation : MonoBehaviour
{
    public string m_name = "";
}

public class CookingStation : MonoBehaviour
{
    public List<ItemConversion> m_conversion = new();

    public class ItemConversion
    {
        public ItemDrop m_from;
        public ItemDrop m_to;
        public float m_cookTime;
    }
}

public class Fermenter : MonoBehaviour
{
    public List<ItemConversion> m_conversion = new();

    public class ItemConversion
    {
        public ItemDrop m_from;
        public ItemDrop m_to;
        public int m_producedItems;
    }
}

public class Container : MonoBehaviour
{
    private Inventory m_inventory;

    private void Awake() => m_inventory = new Inventory();

    public Inventory GetInventory() => m_inventory;
}

public class Inventory
{
    private readonly List<ItemDrop.ItemData> m_inventory = new();

    public List<ItemDrop.ItemData> GetAllItems() => m_inventory;

    public bool RemoveItem(ItemDrop.ItemData item, int amount)
    {
        item.m_stack -= amount;
        if (item.m_stack <= 0) m_inventory.Remove(item);
        return true;
    }
}

public class ItemDrop : MonoBehaviour
{
    public ItemData m_itemData = new();
    private ZNetView m_nview;

    private void Awake()
    {
        m_nview = GetComponent<ZNetView>();
        m_itemData = m_itemData.Clone();
    }

    public void SetQuality(int quality) => m_itemData.m_quality = quality;

    /// <summary>
    /// This stores only the quality; the game's Save writes the whole item data, stack and
    /// durability included, to the ZDO.
    /// </summary>
    public void Save() => m_nview.GetZDO().Set("quality", m_itemData.m_quality);

    public class ItemData
    {
        public GameObject m_dropPrefab;
        public int m_stack;
        public int m_quality = 1;
        public SharedData m_shared = new();

        public ItemData Clone() => (ItemData)MemberwiseClone();
    }

    public class SharedData
    {
        public string m_name = "";
        public string m_description = "";
    }
}

public class MessageHud
{
    public enum MessageType
    {
        Center
    }

    public static readonly MessageHud instance = new();

    /// <summary>The screen is the console here.</summary>
    public void ShowMessage(MessageType type, string text) => System.Console.WriteLine($"[{type}] {text}");
}

/// <summary>English only: names are stored as their English text, so there is nothing to translate.</summary>
public class Localization
{
    public static readonly Localization instance = new();

    public string Localize(string text) => text;
}

public class AudioMan : MonoBehaviour
{
    public AudioMixer m_masterMixer = new("Master", "SFX");

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Awake() { }
}

public static class Utils
{
    public static string GetPrefabName(GameObject gameObject)
    {
        var index = gameObject.name.IndexOf("(Clone)");
        return index < 0 ? gameObject.name : gameObject.name[..index];
    }

    public static Transform FindChild(Transform parent, string name)
    {
        foreach (Transform child in parent)
        {
            if (child.name == name) return child;
            var found = FindChild(child, name);
            if (found) return found;
        }
        return null;
    }
}
