// Replacement for the CreatureManager library: loads creatures from an embedded bundle (through
// ItemManager's loader) and, when ObjectDB starts, gives each its tameability, faction, food
// items, drops and, where CanSpawn, spawn data (biome, weather, altitude, group size, interval,
// chance, maximum). Only the members that src/ calls; the other settings are kept as set.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace CreatureManager
{
    public enum SpawnTime
    {
        Always
    }

    public enum GlobalKey
    {
        None
    }

    public enum SpawnArea
    {
        Everywhere
    }

    public enum Forest
    {
        Both
    }

    public enum Weather
    {
        ClearSkies
    }

    public class Range
    {
        public float min;
        public float max;

        public Range(float min, float max)
        {
            this.min = min;
            this.max = max;
        }
    }

    public class Drop
    {
        public Range Amount;
        public float DropChance;
    }

    public class DropList
    {
        internal readonly Dictionary<string, Drop> drops = new();

        public Drop this[string prefabName] => drops.TryGetValue(prefabName, out var drop) ? drop : drops[prefabName] = new Drop();
    }

    public class Creature
    {
        private static readonly List<Creature> registeredCreatures = new();
        private static readonly Dictionary<Weather, string> Environments = new() { [Weather.ClearSkies] = "Clear" };

        public readonly DropList Drops = new();
        public bool ConfigurationEnabled, CanSpawn, CanBeTamed, CanHaveStars, AttackImmediately;
        public Character.Faction Faction;
        public string FoodItems;
        public SpawnTime SpecificSpawnTime;
        public Range RequiredAltitude, RequiredOceanDepth, GroupSize;
        public GlobalKey RequiredGlobalKey;
        public Heightmap.Biome Biome;
        public SpawnArea SpecificSpawnArea;
        public int CheckSpawnInterval, Maximum;
        public float SpawnChance, SpawnAltitude;
        public Forest ForestSpawn;
        public Weather RequiredWeather;

        static Creature() => ItemManager.PrefabManager.Prefix(typeof(ObjectDB), "Awake", typeof(Creature), nameof(SetUpCreatures));

        public Creature(string assetBundleFileName, string prefabName, string folderName = "assets")
        {
            Prefab = ItemManager.PrefabManager.RegisterPrefab(assetBundleFileName, prefabName, folderName);
            registeredCreatures.Add(this);
        }

        public GameObject Prefab { get; }

        private static void SetUpCreatures()
        {
            var scene = ZNetScene.instance;
            var spawners = (scene.GetComponent<SpawnSystemList>() ?? scene.gameObject.AddComponent<SpawnSystemList>()).m_spawners;
            foreach (var creature in registeredCreatures)
            {
                var prefab = creature.Prefab;
                if (creature.CanBeTamed && !prefab.GetComponent<Tameable>()) prefab.AddComponent<Tameable>();
                prefab.GetComponent<Character>().m_faction = creature.Faction;
                prefab.GetComponent<MonsterAI>().m_consumeItems = creature.FoodItems
                    .Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
                    .Select(ItemManager.PrefabManager.FindItem)
                    .ToList();
                // An entry that names no prefab (the chicks' empty one) drops nothing.
                (prefab.GetComponent<CharacterDrop>() ?? prefab.AddComponent<CharacterDrop>()).m_drops = creature.Drops.drops
                    .Where(d => scene.GetPrefab(d.Key))
                    .Select(d => new CharacterDrop.Drop
                    {
                        m_prefab = scene.GetPrefab(d.Key),
                        m_amountMin = (int)d.Value.Amount.min,
                        m_amountMax = (int)d.Value.Amount.max,
                        m_chance = d.Value.DropChance / 100f
                    })
                    .ToList();
                if (!creature.CanSpawn) continue;
                spawners.Add(new SpawnSystem.SpawnData
                {
                    m_name = prefab.name,
                    m_prefab = prefab,
                    m_biome = creature.Biome,
                    m_requiredEnvironments = new List<string> { Environments[creature.RequiredWeather] },
                    m_minAltitude = creature.RequiredAltitude.min,
                    m_maxAltitude = creature.RequiredAltitude.max,
                    m_groupSizeMin = (int)creature.GroupSize.min,
                    m_groupSizeMax = (int)creature.GroupSize.max,
                    m_spawnInterval = creature.CheckSpawnInterval,
                    m_spawnChance = creature.SpawnChance,
                    m_maxSpawned = creature.Maximum
                });
            }
        }
    }
}
