using UnityEngine;

namespace MajesticChickens.Registration
{
    /// <summary>
    /// Records which creatures may wear hats and which hat item maps to which worn prefab. Both
    /// lists are handed on to Patches.Hat.
    /// </summary>
    public static class Hat
    {
        public static void RegisterAll()
        {
            RegisterWearableCreatures();
            RegisterHatItems();
        }

        /// <summary>
        /// Only the four adult chickens are listed. Chicks and mc_neck_cosmic are not registered as
        /// wearers here.
        /// </summary>
        private static void RegisterWearableCreatures()
        {
            // Register creatures that can wear hats
            AddWearableCreature("mc_chicken_white");
            AddWearableCreature("mc_chicken_black");
            AddWearableCreature("mc_chicken_yellow");
            AddWearableCreature("mc_chicken_cosmic");
        }

        /// <summary>
        /// The second name of each pair must match a prefab registered in
        /// Object.RegisterChickenHats. For example, mc_chicken_yulec_hat maps to chickenyulechat.
        /// </summary>
        private static void RegisterHatItems()
        {
            // Register hat items with their wearable mappings
            AddHatItem("mc_chicken_bronze_hat", "chickenbronzehat");
            AddHatItem("mc_chicken_fishing_hat", "chickenfishinghat");
            AddHatItem("mc_chicken_dverger_hat", "chickendvergerhat");
            AddHatItem("mc_chicken_iron_hat", "chickenironhat");
            AddHatItem("mc_chicken_yule_hat", "chickenyulehat");
            AddHatItem("mc_chicken_yulec_hat", "chickenyulechat");
        }

        /// <summary>
        /// Method to add a new creature that can wear hats.
        /// </summary>
        /// <param name="creaturePrefabName">Name of the creature prefab.</param>
        public static void AddWearableCreature(string creaturePrefabName)
        {
            Patches.Hat.AddWearableCreature(creaturePrefabName);
        }

        /// <summary>
        /// Method to add a new hat item with its wearable mapping.
        /// </summary>
        /// <param name="itemName">Name of the hat item.</param>
        /// <param name="prefabName">Name of the wearable prefab.</param>
        public static void AddHatItem(string itemName, string prefabName)
        {
            Patches.Hat.AddHatItem(itemName, prefabName);
        }
    }
}
