/*
 * Gives a laid egg the level of the chicken nearest to where it appears, stored as the egg item's
 * quality. A postfix on ZNetScene.CreateObject picks up each new object whose name contains "_egg"
 * and has no stored quality. It looks for the closest listed chicken within 3 units of the spawn
 * point and writes that chicken's level into the egg's ItemDrop. A separate prefix on
 * Procreation.IsDue returns "not due" without running the original when the creature's network
 * view is missing or invalid.
 */
using HarmonyLib;
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MajesticChickens.Patches
{
	public static class Egg
	{
		/// <summary>
		/// Prefab names that count as egg parents. Membership is checked against
		/// Utils.GetPrefabName of a character's object.
		/// </summary>
		private static readonly HashSet<string> CHICKEN_PREFABS = new HashSet<string>
		{
			"mc_chicken_white",
			"mc_chicken_black",
			"mc_chicken_yellow",
			"mc_chicken_cosmic"
		};

		[HarmonyPatch]
		private static class Procreation_Procreate_Patch
		{
			/// <summary>
			/// Harmony calls TargetMethod to find the method to patch, and AccessTools.Method looks
			/// Procreate up by name even if it is not public.
			/// </summary>
			private static System.Reflection.MethodBase TargetMethod()
			{
				return AccessTools.Method(typeof(Procreation), "Procreate");
			}

			private static void AssignLevel(GameObject go, Character character)
			{
				try
				{
					if (go == null || character == null) return;
					
					string prefabName = global::Utils.GetPrefabName(character.gameObject);
					
					if (string.IsNullOrEmpty(prefabName) || !CHICKEN_PREFABS.Contains(prefabName)) return;

					int parentLevel = character.GetLevel();
					ItemDrop itemDrop = go.GetComponent<ItemDrop>();
					
					if (itemDrop == null) return;
					
					itemDrop.SetQuality(parentLevel);
					itemDrop.Save();
				}
				catch (Exception e)
				{
					Debug.LogError($"MajesticChickens: Error in AssignLevel: {e.Message}");
				}
			}

			[HarmonyPostfix]
			private static void Postfix(Procreation __instance)
			{
				try
				{
		
					if (__instance == null) return;
					
		
					Character character = __instance.m_character;
					if (character == null) return;
					
			
					string prefabName = global::Utils.GetPrefabName(character.gameObject);
					
					if (string.IsNullOrEmpty(prefabName) || !CHICKEN_PREFABS.Contains(prefabName)) return;
					
				}
				catch (Exception)
				{
					// Silently ignore errors to prevent cascading failures
				}
			}
		}

		/// <summary>
		/// Levels are assigned when the object is created. Any created object whose name contains
		/// "_egg" takes the level of the closest listed chicken, unless its ZDO already holds a
		/// quality, as an egg loaded again does.
		/// </summary>
		[HarmonyPatch(typeof(ZNetScene), nameof(ZNetScene.CreateObject))]
		private static class ZNetScene_CreateObject_Patch
		{
			[HarmonyPostfix]
			private static void Postfix(ref GameObject __result, ZDO zdo)
			{
				try
				{
					if (__result == null) return;

		
					var prefabName = __result.name;
					if (prefabName == null || !prefabName.Contains("_egg")) return;

					// A quality of 0 is treated as not yet assigned, so only eggs without a stored
					// level go on to the nearest-chicken search.
					if (zdo != null && zdo.GetInt("quality") != 0) return;


					// The ZDO position is used when a zdo is given; the transform position is only
					// the fallback when zdo is null.
					Vector3 spawnPosition = zdo?.GetPosition() ?? __result.transform.position;
					
				
					Character parentChicken = null;
					// Starting at 3 means only chickens strictly closer than 3 units can be
					// chosen. Example: chickens at 2.5 and 1.2 units leave the one at 1.2 as
					// parent, and a chicken at exactly 3 is never picked.
					float closestDistance = 3f;
					
					foreach (Character character in Character.GetAllCharacters())
					{
						if (character == null || character.gameObject == null) continue;
						
						string charPrefabName = global::Utils.GetPrefabName(character.gameObject);
						if (string.IsNullOrEmpty(charPrefabName) || !CHICKEN_PREFABS.Contains(charPrefabName)) continue;
						
						float distance = Vector3.Distance(spawnPosition, character.transform.position);
						if (distance < closestDistance)
						{
							closestDistance = distance;
							parentChicken = character;
						}
					}

					if (parentChicken != null)
					{
						// This calls this class's own AssignLevel, which does not check the
						// chicken list again because the loop already filtered by it.
						AssignLevel(__result, parentChicken);
					}
				}
				catch (Exception e)
				{
					Debug.LogError($"MajesticChickens: Error in ZNetScene_CreateObject_Patch: {e.Message}");
				}
			}

			private static void AssignLevel(GameObject go, Character character)
			{
				try
				{
					if (go == null || character == null) return;
					
					// Example: a level 3 chicken gives the egg quality 3.
					int parentLevel = character.GetLevel();
					ItemDrop itemDrop = go.GetComponent<ItemDrop>();
					
					if (itemDrop == null) return;
					
					itemDrop.SetQuality(parentLevel);
					// Save writes the item data to the object's ZDO, where the quality check above
					// reads it back on later creation.
					itemDrop.Save();
				}
				catch (Exception)
				{
					// Silently ignore errors
				}
			}
		}

		[HarmonyPatch(typeof(Procreation), "IsDue")]
		private static class Procreation_IsDue_Patch
		{
			[HarmonyPrefix]
			private static bool Prefix(Procreation __instance, ref bool __result)
			{
				try
				{
					// Prevent null reference errors by checking if instance is valid
					if (__instance == null || __instance.m_nview == null || !__instance.m_nview.IsValid())
					{
						__result = false;
						return false; // Skip original method
					}
					return true; // Continue with original method
				}
				catch (Exception)
				{
					__result = false;
					return false; // Skip original method on error
				}
			}
		}
	}
}
