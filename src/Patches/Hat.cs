/*
 * Lets players dress tamed creatures with cosmetic prefabs in six slots: hat, hands, feet, chest,
 * back and butt. The registration methods fill WearPrefabs with creature names and fill one
 * dictionary per slot, each mapping an item's drop prefab name to a prefab to attach. Using a
 * mapped item on a listed creature sends that slot's RPC to everybody. On each peer, the handler
 * registered in Tameable.Awake lets the owner store the choice in the ZDO, then attaches the
 * prefab under the creature's matching child transform. When a creature wakes, the stored choices
 * are read back from its ZDO, so outfits persist and also show on peers that load the creature
 * later.
 */
using System.Collections.Generic;
using BepInEx.Configuration;
using HarmonyLib;
using UnityEngine;

namespace MajesticChickens.Patches
{
	public static class Hat
	{
		/// <summary>
		/// Creature prefab names that accept wearables. Any other Tameable keeps the game's normal
		/// UseItem behaviour.
		/// </summary>
		private static readonly HashSet<string> WearPrefabs = new HashSet<string>();
		/// <summary>
		/// Each slot dictionary maps an item's drop prefab name to the prefab name to attach. The
		/// value is the string sent in the RPC, stored in the ZDO and checked again before
		/// attaching.
		/// </summary>
		private static readonly Dictionary<string, string> WearHatPrefabsDict = new Dictionary<string, string>();
		private static readonly Dictionary<string, string> WearHandsPrefabsDict = new Dictionary<string, string>();
		private static readonly Dictionary<string, string> WearFeetPrefabsDict = new Dictionary<string, string>();
		private static readonly Dictionary<string, string> WearChestPrefabsDict = new Dictionary<string, string>();
		private static readonly Dictionary<string, string> WearBackPrefabsDict = new Dictionary<string, string>();
		private static readonly Dictionary<string, string> WearButtPrefabsDict = new Dictionary<string, string>();

		/// <summary>
		/// A name added twice is kept once, because WearPrefabs is a set.
		/// </summary>
		public static void AddWearableCreature(string name)
		{
			WearPrefabs.Add(name);
		}

		/// <summary>
		/// Dictionary.Add throws ArgumentException if the same item name is registered twice for
		/// this slot. The same rule applies to every other Add*Item method.
		/// </summary>
		public static void AddHatItem(string itemName, string hatPrefab)
		{
			WearHatPrefabsDict.Add(itemName, hatPrefab);
		}

		public static void AddHandsItem(string itemName, string handsPrefab)
		{
			WearHandsPrefabsDict.Add(itemName, handsPrefab);
		}

		public static void AddFeetItem(string itemName, string feetPrefab)
		{
			WearFeetPrefabsDict.Add(itemName, feetPrefab);
		}

		public static void AddChestItem(string itemName, string chestPrefab)
		{
			WearChestPrefabsDict.Add(itemName, chestPrefab);
		}

		public static void AddBackItem(string itemName, string backPrefab)
		{
			WearBackPrefabsDict.Add(itemName, backPrefab);
		}

		public static void AddButtItem(string itemName, string buttPrefab)
		{
			WearButtPrefabsDict.Add(itemName, buttPrefab);
		}

		[HarmonyPatch(typeof(Tameable), "UseItem")]
		private static class Tameable_UseItem_Patch
		{
			/// <summary>
			/// Slots are tried in a fixed order from hat to butt, so an item registered in several
			/// slots only ever fills the first of them. On a match, __result is set to true and
			/// returning false skips the original UseItem.
			/// </summary>
			private static bool Prefix(Tameable __instance, Humanoid user, ItemDrop.ItemData item, ref bool __result)
			{
				var prefabName = global::Utils.GetPrefabName(__instance.gameObject);
				if (!WearPrefabs.Contains(prefabName))
					return true;


		
				// Each lookup reads item.m_dropPrefab.name, so the used item needs its drop prefab
				// set.
				if (WearHatPrefabsDict.TryGetValue(item.m_dropPrefab.name, out var hatPrefab))
				{
					// ZNetView.Everybody routes the call to every peer, including this one, so the
					// local handler also runs and attaches the prefab here.
					__instance.m_nview.InvokeRPC(ZNetView.Everybody, "Cookie_AddHat", hatPrefab);
					__result = true;
					return false;
				}

			
				if (WearHandsPrefabsDict.TryGetValue(item.m_dropPrefab.name, out var handsPrefab))
				{
					__instance.m_nview.InvokeRPC(ZNetView.Everybody, "Cookie_AddHands", handsPrefab);
					__result = true;
					return false;
				}

			
				if (WearFeetPrefabsDict.TryGetValue(item.m_dropPrefab.name, out var feetPrefab))
				{
					__instance.m_nview.InvokeRPC(ZNetView.Everybody, "Cookie_AddFeet", feetPrefab);
					__result = true;
					return false;
				}

				
				if (WearChestPrefabsDict.TryGetValue(item.m_dropPrefab.name, out var chestPrefab))
				{
					__instance.m_nview.InvokeRPC(ZNetView.Everybody, "Cookie_AddChest", chestPrefab);
					__result = true;
					return false;
				}


				if (WearBackPrefabsDict.TryGetValue(item.m_dropPrefab.name, out var backPrefab))
				{
					__instance.m_nview.InvokeRPC(ZNetView.Everybody, "Cookie_AddBack", backPrefab);
					__result = true;
					return false;
				}

			
				if (WearButtPrefabsDict.TryGetValue(item.m_dropPrefab.name, out var buttPrefab))
				{
					__instance.m_nview.InvokeRPC(ZNetView.Everybody, "Cookie_AddButt", buttPrefab);
					__result = true;
					return false;
				}

				return true;
			}
		}

		[HarmonyPatch(typeof(Tameable), "Awake")]
		private static class Tameable_Awake_Patch
		{
			private static void Postfix(Tameable __instance)
			{
				try
				{
					// All six RPCs are registered on each creature instance. Their names must
					// match the strings sent from UseItem exactly, or the call reaches no handler.
					if (__instance == null || __instance.m_nview == null || __instance.m_character == null) return;

					__instance.m_nview.Register<string>("Cookie_AddHat", (_, hat) =>
					{
						try
						{
							// Only the owner writes the ZDO, which then syncs to other peers.
							// Every peer still attaches the model right away from the RPC value.
							if (__instance.m_nview.IsOwner()) __instance.m_nview.m_zdo.Set("Cookie_Hat", hat);
							TryAddHat(__instance.m_character, hat);
						}
						catch (System.NullReferenceException) { }
					});

					__instance.m_nview.Register<string>("Cookie_AddHands", (_, hands) =>
					{
						try
						{
							if (__instance.m_nview.IsOwner()) __instance.m_nview.m_zdo.Set("Cookie_Hands", hands);
							TryAddHands(__instance.m_character, hands);
						}
						catch (System.NullReferenceException) { }
					});

					__instance.m_nview.Register<string>("Cookie_AddFeet", (_, feet) =>
					{
						try
						{
							if (__instance.m_nview.IsOwner()) __instance.m_nview.m_zdo.Set("Cookie_Feet", feet);
							TryAddFeet(__instance.m_character, feet);
						}
						catch (System.NullReferenceException) { }
					});

					__instance.m_nview.Register<string>("Cookie_AddChest", (_, chest) =>
					{
						try
						{
							if (__instance.m_nview.IsOwner()) __instance.m_nview.m_zdo.Set("Cookie_Chest", chest);
							TryAddChest(__instance.m_character, chest);
						}
						catch (System.NullReferenceException) { }
					});

					__instance.m_nview.Register<string>("Cookie_AddBack", (_, back) =>
					{
						try
						{
							if (__instance.m_nview.IsOwner()) __instance.m_nview.m_zdo.Set("Cookie_Back", back);
							TryAddBack(__instance.m_character, back);
						}
						catch (System.NullReferenceException) { }
					});

					__instance.m_nview.Register<string>("Cookie_AddButt", (_, butt) =>
					{
						try
						{
							if (__instance.m_nview.IsOwner()) __instance.m_nview.m_zdo.Set("Cookie_Butt", butt);
							TryAddButt(__instance.m_character, butt);
						}
						catch (System.NullReferenceException) { }
					});


					// Reapplies the stored outfit. An unset key reads as an empty string, which
					// matches no registered prefab unless one was registered under that name, so
					// the slot is left unchanged.
					try
					{
						TryAddHat(__instance.m_character, __instance.m_nview.m_zdo.GetString("Cookie_Hat"));
						TryAddHands(__instance.m_character, __instance.m_nview.m_zdo.GetString("Cookie_Hands"));
						TryAddFeet(__instance.m_character, __instance.m_nview.m_zdo.GetString("Cookie_Feet"));
						TryAddChest(__instance.m_character, __instance.m_nview.m_zdo.GetString("Cookie_Chest"));
						TryAddBack(__instance.m_character, __instance.m_nview.m_zdo.GetString("Cookie_Back"));
						TryAddButt(__instance.m_character, __instance.m_nview.m_zdo.GetString("Cookie_Butt"));
					}
					catch (System.NullReferenceException) { }
				}
				catch (System.NullReferenceException) { }
			}

			/// <summary>
			/// Rejects any prefab name not registered for the hat slot, which also filters values
			/// that arrive through the RPC or the ZDO. The rig is a descendant named "Cookie_Hat"
			/// found by Utils.FindChild; creatures without one get nothing. Old children are
			/// destroyed so the new hat replaces the previous one rather than stacking on it.
			/// </summary>
			private static void TryAddHat(Character c, string prefab)
			{
				try
				{
					if (c == null) return;
					if (!WearHatPrefabsDict.ContainsValue(prefab)) return;
					var prefabObj = ZNetScene.instance.GetPrefab(prefab);
					if (!prefabObj) return;
					var rig = global::Utils.FindChild(c.transform, "Cookie_Hat");
					if (!rig) return;

					// Destroying while iterating the rig works because Object.Destroy only marks
					// objects and removes them at the end of the frame; until then the old and new
					// children exist side by side.
					if (rig.childCount > 0)
					{
						foreach (Transform child in rig)
						{
							Object.Destroy(child.gameObject);
						}
					}

					// Instantiate with a parent places the copy at the prefab's local position
					// relative to the rig.
					Object.Instantiate(prefabObj, rig.transform);
				}
				catch (System.NullReferenceException) { }
			}

			/// <summary>
			/// Same steps as TryAddHat, for the hands dictionary and the "Cookie_Hands" rig.
			/// </summary>
			private static void TryAddHands(Character c, string prefab)
			{
				try
				{
					if (c == null) return;
					if (!WearHandsPrefabsDict.ContainsValue(prefab)) return;
					var prefabObj = ZNetScene.instance.GetPrefab(prefab);
					if (!prefabObj) return;
					var rig = global::Utils.FindChild(c.transform, "Cookie_Hands");
					if (!rig) return;

					if (rig.childCount > 0)
					{
						foreach (Transform child in rig)
						{
							Object.Destroy(child.gameObject);
						}
					}

					Object.Instantiate(prefabObj, rig.transform);
				}
				catch (System.NullReferenceException) { }
			}

			/// <summary>
			/// Same steps as TryAddHat, for the feet dictionary and the "Cookie_Feet" rig.
			/// </summary>
			private static void TryAddFeet(Character c, string prefab)
			{
				try
				{
					if (c == null) return;
					if (!WearFeetPrefabsDict.ContainsValue(prefab)) return;
					var prefabObj = ZNetScene.instance.GetPrefab(prefab);
					if (!prefabObj) return;
					var rig = global::Utils.FindChild(c.transform, "Cookie_Feet");
					if (!rig) return;

					if (rig.childCount > 0)
					{
						foreach (Transform child in rig)
						{
							Object.Destroy(child.gameObject);
						}
					}

					Object.Instantiate(prefabObj, rig.transform);
				}
				catch (System.NullReferenceException) { }
			}

			/// <summary>
			/// Same steps as TryAddHat, for the chest dictionary and the "Cookie_Chest" rig.
			/// </summary>
			private static void TryAddChest(Character c, string prefab)
			{
				try
				{
					if (c == null) return;
					if (!WearChestPrefabsDict.ContainsValue(prefab)) return;
					var prefabObj = ZNetScene.instance.GetPrefab(prefab);
					if (!prefabObj) return;
					var rig = global::Utils.FindChild(c.transform, "Cookie_Chest");
					if (!rig) return;

					if (rig.childCount > 0)
					{
						foreach (Transform child in rig)
						{
							Object.Destroy(child.gameObject);
						}
					}

					Object.Instantiate(prefabObj, rig.transform);
				}
				catch (System.NullReferenceException) { }
			}

			/// <summary>
			/// Same steps as TryAddHat, for the back dictionary and the "Cookie_Back" rig.
			/// </summary>
			private static void TryAddBack(Character c, string prefab)
			{
				try
				{
					if (c == null) return;
					if (!WearBackPrefabsDict.ContainsValue(prefab)) return;
					var prefabObj = ZNetScene.instance.GetPrefab(prefab);
					if (!prefabObj) return;
					var rig = global::Utils.FindChild(c.transform, "Cookie_Back");
					if (!rig) return;

					if (rig.childCount > 0)
					{
						foreach (Transform child in rig)
						{
							Object.Destroy(child.gameObject);
						}
					}

					Object.Instantiate(prefabObj, rig.transform);
				}
				catch (System.NullReferenceException) { }
			}

			/// <summary>
			/// Same steps as TryAddHat, for the butt dictionary and the "Cookie_Butt" rig.
			/// </summary>
			private static void TryAddButt(Character c, string prefab)
			{
				try
				{
					if (c == null) return;
					if (!WearButtPrefabsDict.ContainsValue(prefab)) return;
					var prefabObj = ZNetScene.instance.GetPrefab(prefab);
					if (!prefabObj) return;
					var rig = global::Utils.FindChild(c.transform, "Cookie_Butt");
					if (!rig) return;

					if (rig.childCount > 0)
					{
						foreach (Transform child in rig)
						{
							Object.Destroy(child.gameObject);
						}
					}

					Object.Instantiate(prefabObj, rig.transform);
				}
				catch (System.NullReferenceException) { }
			}
		}
	}
}
