/*
 * Adds this mod's item conversions to the game's cooking stations, oven and fermenter once
 * ZNetScene has woken with its prefabs. Registration.Item.Racks feeds both the wooden and iron
 * cooking stations, Ovens feeds the oven, and Fermenters feeds the fermenter. Each pair maps an
 * input prefab to its output, and both are resolved to ItemDrop components by name through the
 * scene.
 */
using System.Collections.Generic;
using HarmonyLib;
using UnityEngine;

namespace MajesticChickens.Patches
{
    [HarmonyPatch]
    public static class MajesticChickensCookingPatch
    {
        [HarmonyPostfix, HarmonyPatch(typeof(ZNetScene), "Awake")]
        public static void ConversionStationsPatch(ZNetScene __instance)
        {
            // Returns early when the scene holds no prefabs, because every lookup below depends on
            // them.
            if (__instance == null || __instance.m_prefabs == null || __instance.m_prefabs.Count == 0)
                return;
                
            // The components are changed on the prefabs themselves, so stations placed after this
            // carry the added conversions.
            var cookingStation = __instance.GetPrefab("piece_cookingstation").GetComponent<CookingStation>();
            var cookingStationIron = __instance.GetPrefab("piece_cookingstation_iron").GetComponent<CookingStation>();
            var oven = __instance.GetPrefab("piece_oven").GetComponent<CookingStation>();
            var fermenter = __instance.GetPrefab("fermenter").GetComponent<Fermenter>();

            // Racks
            foreach (KeyValuePair<GameObject, GameObject> keyValuePair in Registration.Item.Racks)
            {
                // The key is the input and the value the output. Both are looked up again by name,
                // so the ItemDrop comes from the scene's registered prefab. Cooking takes 25
                // seconds on both rack stations.
                cookingStation.m_conversion.Add(new CookingStation.ItemConversion()
                {
                    m_cookTime = 25f,
                    m_from = __instance.GetPrefab(keyValuePair.Key.name).GetComponent<ItemDrop>(),
                    m_to = __instance.GetPrefab(keyValuePair.Value.name).GetComponent<ItemDrop>()
                });

                cookingStationIron.m_conversion.Add(new CookingStation.ItemConversion()
                {
                    m_cookTime = 25f,
                    m_from = __instance.GetPrefab(keyValuePair.Key.name).GetComponent<ItemDrop>(),
                    m_to = __instance.GetPrefab(keyValuePair.Value.name).GetComponent<ItemDrop>()
                });
            }

            // Ovens
            foreach (KeyValuePair<GameObject, GameObject> keyValuePair in Registration.Item.Ovens)
            {
                // Oven conversions also use a 25 second cook time.
                oven.m_conversion.Add(new CookingStation.ItemConversion()
                {
                    m_cookTime = 25f,
                    m_from = __instance.GetPrefab(keyValuePair.Key.name).GetComponent<ItemDrop>(),
                    m_to = __instance.GetPrefab(keyValuePair.Value.name).GetComponent<ItemDrop>()
                });
            }

            // Fermenters
            foreach (KeyValuePair<GameObject, GameObject> keyValuePair in Registration.Item.Fermenters)
            {
                // Each fermenter conversion yields one output item per input.
                fermenter.m_conversion.Add(new Fermenter.ItemConversion()
                {
                    m_producedItems = 1,
                    m_from = __instance.GetPrefab(keyValuePair.Key.name).GetComponent<ItemDrop>(),
                    m_to = __instance.GetPrefab(keyValuePair.Value.name).GetComponent<ItemDrop>()
                });
            }
        }
    }
}
