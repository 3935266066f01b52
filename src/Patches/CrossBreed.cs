/*
 * Lets creatures of different breeds in one group count toward each other when the game counts
 * nearby creatures for procreation. The postfix finds the group holding the prefab's name, removes
 * that name from a copy of the group, and then walks the live BaseAI instances, adding one to the
 * count for each remaining group member that passes its checks.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using HarmonyLib;

namespace MajesticChickens.Patches
{
    public static class CrossBreed
    {
    /// <summary>
    /// Each inner list is one breed group. FirstOrDefault takes the first group that contains a
    /// name, so a prefab listed in two groups only ever uses the first.
    /// </summary>
    private static List<List<string>> _creatureGroups = new List<List<string>>
    {
        new List<string>
        {
            "mc_chicken_white",
            "mc_chicken_black",
            "mc_chicken_yellow",
        },
    };

    /// <summary>
    /// The type array selects the GetNrOfInstances overload with five parameters in this order.
    /// </summary>
    [HarmonyPatch(typeof(SpawnSystem), nameof(SpawnSystem.GetNrOfInstances), new System.Type[]
    {
        typeof(GameObject),
        typeof(Vector3),
        typeof(float),
        typeof(bool),
        typeof(bool)
    })]
    private static class SpawnSystem_GetNrOfInstances_Patch
    {
        // Runs only for procreation counts. It adds one for each creature of another breed in the
        // same group that is ready to breed within maxRange of center. Example: two ready white
        // and one ready black, checking white: the original counts the whites and this adds 1.
        private static void Postfix(
            SpawnSystem __instance,
            GameObject prefab,
            Vector3 center,
            float maxRange,
            bool procreationOnly,
            ref int __result
        )
        {
            try
            {
                if (!procreationOnly) return;

                if (prefab == null) return;

                string prefabName = prefab.name;

                List<string> groupListContainingPrefab =
                    _creatureGroups.FirstOrDefault(group => group.Contains(prefabName));

                if (groupListContainingPrefab == null) return;

                // Dropping the prefab's own name means creatures of that breed are not added here,
                // because the original result already counts them.
                groupListContainingPrefab =
                    groupListContainingPrefab.Where(x => x != prefabName).ToList();

                if (BaseAI.BaseAIInstances == null) return;

                foreach (var baseai in BaseAI.BaseAIInstances)
                {
                    if (baseai == null) continue;

                    var proc = baseai.GetComponent<Procreation>();

                    if (proc == null || !proc.ReadyForProcreation()) continue;

                    if (baseai.gameObject == null) continue;

                    if (Vector3.Distance(baseai.transform.position, center) > maxRange) continue;

                    // The target is matched by prefab.name, while each creature is matched by
                    // Utils.GetPrefabName, so both must give the same plain name.
                    string currentAiPrefabName = global::Utils.GetPrefabName(baseai.gameObject);

                    if (groupListContainingPrefab.Contains(currentAiPrefabName))
                        __result += 1;
                }
            }
            catch (System.Exception e)
            {
                // The exception is logged and swallowed, so __result keeps whatever was added
                // before the error.
                Debug.LogError("MajesticChickens: Error in CrossBreed Postfix: " + e.Message + "\n" + e.StackTrace);
            }
        }
    }
    }
}
