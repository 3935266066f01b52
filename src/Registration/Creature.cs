/*
 * Builds the eight creature definitions from one asset bundle and sets their spawn, taming and
 * drop values in code. It then passes each definition to a matching Utils.ConfigGeneration setup
 * call. RegisterAll is the single entry point: it fills the adult chickens, the chicks and the
 * cosmic neck in turn, and ApplyConfiguration reads the eight static properties only after all of
 * them are assigned. The properties keep the created objects for later use, and their private
 * setters mean only these methods assign them. The ordinary chickens and chicks share one Meadows
 * profile, while the cosmic entries differ in food, rarity and aggression.
 */
using UnityEngine;

namespace MajesticChickens.Registration
{
    /// <summary>
    /// Each creature has one static property, and each stays null until RegisterAll has run, so
    /// code elsewhere that reads them must run after registration.
    /// </summary>
    public static class Creature
    {
        /// <summary>
        /// Yellow, white and black adults are built with identical settings, differing only in
        /// prefab name and property.
        /// </summary>
        public static CreatureManager.Creature ChickenYellow { get; private set; }
        public static CreatureManager.Creature ChickenWhite { get; private set; }
        public static CreatureManager.Creature ChickenBlack { get; private set; }
        /// <summary>
        /// The rare adult variant, with its own food, group size, spawn values and aggression.
        /// </summary>
        public static CreatureManager.Creature ChickenCosmic { get; private set; }
        /// <summary>
        /// The three chicks copy the ordinary adult profile but are capped at Maximum 1.
        /// </summary>
        public static CreatureManager.Creature ChickYellow { get; private set; }
        public static CreatureManager.Creature ChickWhite { get; private set; }
        public static CreatureManager.Creature ChickBlack { get; private set; }
        /// <summary>
        /// The only entry registered with CanSpawn false; the other seven all set it to true.
        /// </summary>
        public static CreatureManager.Creature NeckCosmic { get; private set; }

        /// <summary>
        /// The bundle name goes unchanged to every creature constructor, together with the prefab
        /// name and the fixed third argument "assets".
        /// </summary>
        public static void RegisterAll(string bundleName)
        {
            // Each of the three steps assigns only its own properties and reads none set by the
            // others.
            RegisterChickens(bundleName);
            RegisterChicks(bundleName);
            RegisterNeck(bundleName);
            // Must stay last, because it passes the property values to the setup methods, and any
            // creature not created by then would be passed as null.
            ApplyConfiguration();
        }

        /// <summary>
        /// Yellow, white and black share a food list of seven item names, group size 1 to 2,
        /// interval 600, SpawnChance 15 and Maximum 4. Cosmic is tuned as a rarer, aggressive
        /// variant.
        /// </summary>
        private static void RegisterChickens(string bundleName)
        {
            // The spawn limits here are shared by all eight creatures: Meadows, clear skies,
            // altitude 5 to 1000, ocean depth range 0 to 0, SpawnTime Always, Forest.Both and
            // SpawnAltitude 10.
            ChickenYellow = new CreatureManager.Creature(bundleName, "mc_chicken_yellow", "assets")
            {
                ConfigurationEnabled = true,
                CanSpawn = true,
                CanBeTamed = true,
                Faction = Character.Faction.ForestMonsters,
                FoodItems = "mc_seed, CarrotSeeds, OnionSeeds, TurnipSeeds, Blueberries, Raspberry, Dandelion",
                SpecificSpawnTime = CreatureManager.SpawnTime.Always,
                RequiredAltitude = new CreatureManager.Range(5f, 1000f),
                RequiredOceanDepth = new CreatureManager.Range(0f, 0f),
                RequiredGlobalKey = CreatureManager.GlobalKey.None,
                Biome = global::Heightmap.Biome.Meadows,
                SpecificSpawnArea = CreatureManager.SpawnArea.Everywhere,
                GroupSize = new CreatureManager.Range(1f, 2f),
                CheckSpawnInterval = 600,
                SpawnChance = 15f,
                ForestSpawn = CreatureManager.Forest.Both,
                RequiredWeather = CreatureManager.Weather.ClearSkies,
                SpawnAltitude = 10f,
                CanHaveStars = true,
                AttackImmediately = false,
                Maximum = 4
            };
            // Drops are configured after creature creation
            ChickenYellow.Drops["Feathers"].Amount = new CreatureManager.Range(2f, 2f);
            // Each drop entry is addressed by item name and gets its own Amount range and
            // DropChance. Feathers use 2 to 2 at 100, and the meat below uses 1 to 1 at 100.
            ChickenYellow.Drops["Feathers"].DropChance = 100f;
            ChickenYellow.Drops["mc_rawchickenmeat"].Amount = new CreatureManager.Range(1f, 1f);
            ChickenYellow.Drops["mc_rawchickenmeat"].DropChance = 100f;

            // Same values as the yellow chicken. Only the prefab name and the property it is
            // stored in differ.
            ChickenWhite = new CreatureManager.Creature(bundleName, "mc_chicken_white", "assets")
            {
                ConfigurationEnabled = true,
                CanSpawn = true,
                CanBeTamed = true,
                Faction = Character.Faction.ForestMonsters,
                FoodItems = "mc_seed, CarrotSeeds, OnionSeeds, TurnipSeeds, Blueberries, Raspberry, Dandelion",
                SpecificSpawnTime = CreatureManager.SpawnTime.Always,
                RequiredAltitude = new CreatureManager.Range(5f, 1000f),
                RequiredOceanDepth = new CreatureManager.Range(0f, 0f),
                RequiredGlobalKey = CreatureManager.GlobalKey.None,
                Biome = global::Heightmap.Biome.Meadows,
                SpecificSpawnArea = CreatureManager.SpawnArea.Everywhere,
                GroupSize = new CreatureManager.Range(1f, 2f),
                CheckSpawnInterval = 600,
                SpawnChance = 15f,
                ForestSpawn = CreatureManager.Forest.Both,
                RequiredWeather = CreatureManager.Weather.ClearSkies,
                SpawnAltitude = 10f,
                CanHaveStars = true,
                AttackImmediately = false,
                Maximum = 4
            };
            // Same drop table as the yellow chicken: 2 to 2 feathers and 1 to 1 raw meat, both
            // with DropChance 100.
            ChickenWhite.Drops["Feathers"].Amount = new CreatureManager.Range(2f, 2f);
            ChickenWhite.Drops["Feathers"].DropChance = 100f;
            ChickenWhite.Drops["mc_rawchickenmeat"].Amount = new CreatureManager.Range(1f, 1f);
            ChickenWhite.Drops["mc_rawchickenmeat"].DropChance = 100f;

            // A third copy of the ordinary chicken settings, so a tuning change to one colour
            // needs the same edit in the other two blocks to keep them equal.
            ChickenBlack = new CreatureManager.Creature(bundleName, "mc_chicken_black", "assets")
            {
                ConfigurationEnabled = true,
                CanSpawn = true,
                CanBeTamed = true,
                Faction = Character.Faction.ForestMonsters,
                FoodItems = "mc_seed, CarrotSeeds, OnionSeeds, TurnipSeeds, Blueberries, Raspberry, Dandelion",
                SpecificSpawnTime = CreatureManager.SpawnTime.Always,
                RequiredAltitude = new CreatureManager.Range(5f, 1000f),
                RequiredOceanDepth = new CreatureManager.Range(0f, 0f),
                RequiredGlobalKey = CreatureManager.GlobalKey.None,
                Biome = global::Heightmap.Biome.Meadows,
                SpecificSpawnArea = CreatureManager.SpawnArea.Everywhere,
                GroupSize = new CreatureManager.Range(1f, 2f),
                CheckSpawnInterval = 600,
                SpawnChance = 15f,
                ForestSpawn = CreatureManager.Forest.Both,
                RequiredWeather = CreatureManager.Weather.ClearSkies,
                SpawnAltitude = 10f,
                CanHaveStars = true,
                AttackImmediately = false,
                Maximum = 4
            };
            ChickenBlack.Drops["Feathers"].Amount = new CreatureManager.Range(2f, 2f);
            ChickenBlack.Drops["Feathers"].DropChance = 100f;
            ChickenBlack.Drops["mc_rawchickenmeat"].Amount = new CreatureManager.Range(1f, 1f);
            ChickenBlack.Drops["mc_rawchickenmeat"].DropChance = 100f;

            // Compared with the ordinary chickens, it eats only mc_cosmicseed and spawns alone in
            // a group of 1 to 1. Its check interval is 1200 instead of 600, its SpawnChance is 1
            // against 15, it has AttackImmediately true and Maximum 1. The biome, weather and
            // altitude limits stay the same.
            ChickenCosmic = new CreatureManager.Creature(bundleName, "mc_chicken_cosmic", "assets")
            {
                ConfigurationEnabled = true,
                CanSpawn = true,
                CanBeTamed = true,
                Faction = Character.Faction.ForestMonsters,
                FoodItems = "mc_cosmicseed",
                SpecificSpawnTime = CreatureManager.SpawnTime.Always,
                RequiredAltitude = new CreatureManager.Range(5f, 1000f),
                RequiredOceanDepth = new CreatureManager.Range(0f, 0f),
                RequiredGlobalKey = CreatureManager.GlobalKey.None,
                Biome = global::Heightmap.Biome.Meadows,
                SpecificSpawnArea = CreatureManager.SpawnArea.Everywhere,
                GroupSize = new CreatureManager.Range(1f, 1f),
                CheckSpawnInterval = 1200,
                SpawnChance = 1f,
                ForestSpawn = CreatureManager.Forest.Both,
                RequiredWeather = CreatureManager.Weather.ClearSkies,
                SpawnAltitude = 10f,
                CanHaveStars = true,
                AttackImmediately = true,
                Maximum = 1
            };
            // The drops match the ordinary chickens, so the cosmic variant differs in spawning and
            // behaviour but not in loot.
            ChickenCosmic.Drops["Feathers"].Amount = new CreatureManager.Range(2f, 2f);
            ChickenCosmic.Drops["Feathers"].DropChance = 100f;
            ChickenCosmic.Drops["mc_rawchickenmeat"].Amount = new CreatureManager.Range(1f, 1f);
            ChickenCosmic.Drops["mc_rawchickenmeat"].DropChance = 100f;
        }

        /// <summary>
        /// Chicks copy the adult food list, group size 1 to 2, interval 600 and SpawnChance 15, but
        /// set Maximum to 1 instead of 4.
        /// </summary>
        private static void RegisterChicks(string bundleName)
        {
            // Like every chicken, it is tameable and in the ForestMonsters faction, with
            // AttackImmediately false.
            ChickYellow = new CreatureManager.Creature(bundleName, "mc_chick_yellow", "assets")
            {
                ConfigurationEnabled = true,
                CanSpawn = true,
                CanBeTamed = true,
                Faction = Character.Faction.ForestMonsters,
                FoodItems = "mc_seed, CarrotSeeds, OnionSeeds, TurnipSeeds, Blueberries, Raspberry, Dandelion",
                SpecificSpawnTime = CreatureManager.SpawnTime.Always,
                RequiredAltitude = new CreatureManager.Range(5f, 1000f),
                RequiredOceanDepth = new CreatureManager.Range(0f, 0f),
                RequiredGlobalKey = CreatureManager.GlobalKey.None,
                Biome = global::Heightmap.Biome.Meadows,
                SpecificSpawnArea = CreatureManager.SpawnArea.Everywhere,
                GroupSize = new CreatureManager.Range(1f, 2f),
                CheckSpawnInterval = 600,
                SpawnChance = 15f,
                ForestSpawn = CreatureManager.Forest.Both,
                RequiredWeather = CreatureManager.Weather.ClearSkies,
                SpawnAltitude = 10f,
                CanHaveStars = true,
                AttackImmediately = false,
                Maximum = 1
            };
            // Chicks set one drops entry with an amount range of 0 to 0 and DropChance 0, instead
            // of the feather and meat entries the adults configure.
            ChickYellow.Drops[""].Amount = new CreatureManager.Range(0f, 0f);
            ChickYellow.Drops[""].DropChance = 0f;

            // Same settings as the yellow chick apart from the prefab name.
            ChickWhite = new CreatureManager.Creature(bundleName, "mc_chick_white", "assets")
            {
                ConfigurationEnabled = true,
                CanSpawn = true,
                CanBeTamed = true,
                Faction = Character.Faction.ForestMonsters,
                FoodItems = "mc_seed, CarrotSeeds, OnionSeeds, TurnipSeeds, Blueberries, Raspberry, Dandelion",
                SpecificSpawnTime = CreatureManager.SpawnTime.Always,
                RequiredAltitude = new CreatureManager.Range(5f, 1000f),
                RequiredOceanDepth = new CreatureManager.Range(0f, 0f),
                RequiredGlobalKey = CreatureManager.GlobalKey.None,
                Biome = global::Heightmap.Biome.Meadows,
                SpecificSpawnArea = CreatureManager.SpawnArea.Everywhere,
                GroupSize = new CreatureManager.Range(1f, 2f),
                CheckSpawnInterval = 600,
                SpawnChance = 15f,
                ForestSpawn = CreatureManager.Forest.Both,
                RequiredWeather = CreatureManager.Weather.ClearSkies,
                SpawnAltitude = 10f,
                CanHaveStars = true,
                AttackImmediately = false,
                Maximum = 1
            };
            // The same zero amount and zero chance entry as the yellow chick.
            ChickWhite.Drops[""].Amount = new CreatureManager.Range(0f, 0f);
            ChickWhite.Drops[""].DropChance = 0f;

            // The third chick copy, so spawn changes for chicks need editing in all three blocks.
            ChickBlack = new CreatureManager.Creature(bundleName, "mc_chick_black", "assets")
            {
                ConfigurationEnabled = true,
                CanSpawn = true,
                CanBeTamed = true,
                Faction = Character.Faction.ForestMonsters,
                FoodItems = "mc_seed, CarrotSeeds, OnionSeeds, TurnipSeeds, Blueberries, Raspberry, Dandelion",
                SpecificSpawnTime = CreatureManager.SpawnTime.Always,
                RequiredAltitude = new CreatureManager.Range(5f, 1000f),
                RequiredOceanDepth = new CreatureManager.Range(0f, 0f),
                RequiredGlobalKey = CreatureManager.GlobalKey.None,
                Biome = global::Heightmap.Biome.Meadows,
                SpecificSpawnArea = CreatureManager.SpawnArea.Everywhere,
                GroupSize = new CreatureManager.Range(1f, 2f),
                CheckSpawnInterval = 600,
                SpawnChance = 15f,
                ForestSpawn = CreatureManager.Forest.Both,
                RequiredWeather = CreatureManager.Weather.ClearSkies,
                SpawnAltitude = 10f,
                CanHaveStars = true,
                AttackImmediately = false,
                Maximum = 1
            };
            // The same zero amount and zero chance entry as the other chicks.
            ChickBlack.Drops[""].Amount = new CreatureManager.Range(0f, 0f);
            ChickBlack.Drops[""].DropChance = 0f;
        }

        /// <summary>
        /// The neck reuses the cosmic chicken's values: cosmic seed food, group 1 to 1, interval
        /// 1200, SpawnChance 1, AttackImmediately and Maximum 1. It differs only in CanSpawn false
        /// and sets no drop entries here.
        /// </summary>
        private static void RegisterNeck(string bundleName)
        {
            // The spawn fields are filled even though CanSpawn is false, so they keep the same
            // shape as the other blocks.
            NeckCosmic = new CreatureManager.Creature(bundleName, "mc_neck_cosmic", "assets")
            {
                ConfigurationEnabled = true,
                CanSpawn = false,
                CanBeTamed = true,
                Faction = Character.Faction.ForestMonsters,
                FoodItems = "mc_cosmicseed",
                SpecificSpawnTime = CreatureManager.SpawnTime.Always,
                RequiredAltitude = new CreatureManager.Range(5f, 1000f),
                RequiredOceanDepth = new CreatureManager.Range(0f, 0f),
                RequiredGlobalKey = CreatureManager.GlobalKey.None,
                Biome = global::Heightmap.Biome.Meadows,
                SpecificSpawnArea = CreatureManager.SpawnArea.Everywhere,
                GroupSize = new CreatureManager.Range(1f, 1f),
                CheckSpawnInterval = 1200,
                SpawnChance = 1f,
                ForestSpawn = CreatureManager.Forest.Both,
                RequiredWeather = CreatureManager.Weather.ClearSkies,
                SpawnAltitude = 10f,
                CanHaveStars = true,
                AttackImmediately = true,
                Maximum = 1
            };
        }

        /// <summary>
        /// Each creature goes to its own named setup method. Adding a creature therefore takes a
        /// property, a constructor block and a line here.
        /// </summary>
        private static void ApplyConfiguration()
        {
            // The calls follow the order the creatures were created: four adults, three chicks,
            // then the neck.
            Utils.ConfigGeneration.SetUpChickenYellow(ChickenYellow);
            Utils.ConfigGeneration.SetUpChickenWhite(ChickenWhite);
            Utils.ConfigGeneration.SetUpChickenBlack(ChickenBlack);
            Utils.ConfigGeneration.SetUpChickenCosmic(ChickenCosmic);
            Utils.ConfigGeneration.SetUpChickYellow(ChickYellow);
            Utils.ConfigGeneration.SetUpChickWhite(ChickWhite);
            Utils.ConfigGeneration.SetUpChickBlack(ChickBlack);
            // The neck is configured last, after both the adult and chick groups.
            Utils.ConfigGeneration.SetUpNeckCosmic(NeckCosmic);
        }
    }
}
