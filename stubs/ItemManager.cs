// Replacement for the ItemManager library: loads items and prefabs from an embedded bundle, puts
// registered prefabs into the scene and items with their recipes into ObjectDB. Only the members
// that src/ calls; the config entries the original writes from Configurable are not made.
using System;
using System.Collections.Generic;
using System.Linq;
using HarmonyLib;
using UnityEngine;

namespace ItemManager
{
    public enum CraftingTable
    {
        Workbench,
        Cauldron
    }

    public enum Configurability
    {
        Recipe,
        Full
    }

    public class LocalizeKey
    {
        internal string text = "";

        public void English(string text) => this.text = text;
    }

    public class CraftingStationList
    {
        internal readonly List<(CraftingTable table, int level)> stations = new();

        public void Add(CraftingTable table, int level) => stations.Add((table, level));
    }

    public class RequiredResourceList
    {
        internal readonly List<(string item, int amount)> requirements = new();

        public void Add(string item, int amount) => requirements.Add((item, amount));
    }

    public class Item
    {
        private static readonly List<Item> registeredItems = new();

        public readonly LocalizeKey Name = new();
        public readonly LocalizeKey Description = new();
        public readonly CraftingStationList Crafting = new();
        public readonly RequiredResourceList RequiredItems = new();
        public int CraftAmount;
        public Configurability Configurable;

        static Item() => PrefabManager.Prefix(typeof(ObjectDB), "Awake", typeof(Item), nameof(AddToObjectDB));

        public Item(string assetBundleFileName, string prefabName, string folderName = "assets")
        {
            Prefab = PrefabManager.RegisterPrefab(assetBundleFileName, prefabName, folderName);
            registeredItems.Add(this);
        }

        public GameObject Prefab { get; }

        /// <summary>One recipe per station added; names resolve through the started scene.</summary>
        private static void AddToObjectDB(ObjectDB __instance)
        {
            foreach (var item in registeredItems)
            {
                var itemDrop = item.Prefab.GetComponent<ItemDrop>();
                itemDrop.m_itemData.m_shared.m_name = item.Name.text;
                itemDrop.m_itemData.m_shared.m_description = item.Description.text;
                __instance.m_items.Add(item.Prefab);
                foreach (var (table, level) in item.Crafting.stations)
                {
                    __instance.m_recipes.Add(new Recipe
                    {
                        name = "Recipe_" + item.Prefab.name,
                        m_item = itemDrop,
                        m_amount = item.CraftAmount,
                        m_craftingStation = PrefabManager.Station(table.ToString()),
                        m_minStationLevel = level,
                        m_resources = item.RequiredItems.requirements
                            .Select(r => new Piece.Requirement { m_resItem = PrefabManager.FindItem(r.item), m_amount = r.amount })
                            .ToArray()
                    });
                }
            }
        }
    }

    public static class PrefabManager
    {
        private static readonly Harmony harmony = new("ItemManager");
        private static readonly Dictionary<string, AssetBundle> bundles = new();
        private static readonly List<GameObject> prefabs = new();

        static PrefabManager() => Prefix(typeof(ZNetScene), "Awake", typeof(PrefabManager), nameof(AddToScene));

        /// <summary>Loads the bundle embedded under folderName in a loaded assembly, once per name.</summary>
        public static AssetBundle RegisterAssetBundle(string assetBundleFileName, string folderName = "assets")
        {
            if (bundles.TryGetValue(assetBundleFileName, out var bundle)) return bundle;
            var resource = $".{folderName}.{assetBundleFileName}";
            var assembly = AppDomain.CurrentDomain.GetAssemblies()
                .First(a => !a.IsDynamic && a.GetManifestResourceNames().Any(n => n.EndsWith(resource)));
            using var stream = assembly.GetManifestResourceStream(assembly.GetManifestResourceNames().First(n => n.EndsWith(resource)));
            return bundles[assetBundleFileName] = AssetBundle.LoadFromStream(stream);
        }

        public static GameObject RegisterPrefab(string assetBundleFileName, string prefabName, string folderName = "assets")
        {
            var prefab = RegisterAssetBundle(assetBundleFileName, folderName).LoadAsset<GameObject>(prefabName);
            prefabs.Add(prefab);
            return prefab;
        }

        private static void AddToScene(ZNetScene __instance) => __instance.m_prefabs.AddRange(prefabs);

        /// <summary>Shared by the three replacements: runs a prefix before a game method.</summary>
        internal static void Prefix(Type type, string method, Type patchType, string patchMethod) =>
            harmony.Patch(AccessTools.DeclaredMethod(type, method), prefix: new HarmonyMethod(AccessTools.DeclaredMethod(patchType, patchMethod)));

        internal static CraftingStation Station(string table) =>
            ZNetScene.instance.GetPrefab("piece_" + table.ToLowerInvariant()).GetComponent<CraftingStation>();

        internal static ItemDrop FindItem(string name) => ZNetScene.instance.GetPrefab(name).GetComponent<ItemDrop>();
    }
}
