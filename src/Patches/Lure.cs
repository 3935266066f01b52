/*
 * Makes the seed bag item act as a lure that tells nearby creatures to follow, or stop following,
 * the local player. A ZNetScene.Awake postfix turns on commanding for the Hen and Boar prefabs. A
 * Tameable.Awake postfix registers a Cookie_ForceFollow RPC on each tameable that has a monster
 * AI. A Humanoid.StartAttack prefix sends that RPC to listed creatures within 5 units when the
 * local player attacks with the bag.
 */
using HarmonyLib;
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

namespace MajesticChickens.Patches
{
    public static class Lure
{
    /// <summary>
    /// Only these prefab names are checked by the lure. Each also needs a Tameable with
    /// m_commandable set, or no RPC is sent to it.
    /// </summary>
    private static readonly HashSet<string> CommandablePrefabs = new HashSet<string>
    {
        "mc_chicken_white",
        "mc_chicken_black",
        "mc_chicken_yellow",
        "mc_chicken_cosmic",
        "mc_neck_cosmic",
        "Hen",
        "Boar",
    };

    [HarmonyPatch(typeof(ZNetScene), nameof(ZNetScene.Awake))]
    private static class CommandablePatch
    {
        private static void Postfix(ZNetScene __instance)
        {
            // Changing the prefabs means every Hen and Boar spawned after this copies
            // m_commandable = true.
            ZNetScene.instance.GetPrefab("Hen").GetComponent<Tameable>().m_commandable = true;
            ZNetScene.instance.GetPrefab("Boar").GetComponent<Tameable>().m_commandable = true;
        }
    }

    [HarmonyPatch(typeof(Tameable), "Awake")]
    private static class TameablePatch
    {
        private static void Postfix(Tameable __instance)
        {
            try
            {
                if (__instance == null || __instance.m_nview == null || __instance.m_monsterAI == null) return;

                __instance.m_nview.Register("Cookie_ForceFollow", (long sender, ZDOID id, bool follow) =>
                {
                    try
                    {
                        // A null player ends the handler, leaving the current follow target as it
                        // was.
                        var player = __instance.GetPlayer(id);
                        if (player == null) return;

                        if (follow)
                        {
                            // Both branches clear the patrol point before setting or clearing the
                            // follow target.
                            __instance.m_monsterAI.ResetPatrolPoint();
                            __instance.m_monsterAI.SetFollowTarget(player.gameObject);
                            if (__instance.m_nview.IsOwner())
                            {
                                // Only the owner writes "follow": the player's name when
                                // following, an empty string when stopping.
                                __instance.m_nview.GetZDO().Set("follow", player.GetPlayerName());
                            }
                        }
                        else
                        {
                            __instance.m_monsterAI.ResetPatrolPoint();
                            __instance.m_monsterAI.SetFollowTarget(null);
                            if (__instance.m_nview.IsOwner())
                            {
                                __instance.m_nview.GetZDO().Set("follow", "");
                            }
                        }
                    }
                    catch (System.NullReferenceException) { }
                });
            }
            catch (System.NullReferenceException) { }
        }
    }

    [HarmonyPatch(typeof(Humanoid), "StartAttack")]
    private static class AttackStartPatch
    {
        private static void Prefix(Humanoid __instance, bool secondaryAttack)
        {
            var item = __instance.GetCurrentWeapon();

            if (item is null) return;

            // Only the local player's own attacks trigger the lure, so each client sends RPCs only
            // on its own behalf.
            if (__instance != Player.m_localPlayer) return;

            if (item.m_dropPrefab?.name != "mc_chicken_seedbag") return; // return if the weapon isn't the chicken lure

            var message = secondaryAttack ? "The creatures stop following you" : "The creatures Follow you"; // chose the right message

            MessageHud.instance.ShowMessage(MessageHud.MessageType.Center, message); // Show message
            
            var characters = Character.GetAllCharacters().Where(x => // find all listed creatures within 5 meters of the player
                CommandablePrefabs.Contains(global::Utils.GetPrefabName(x.gameObject)) && Vector3.Distance(x.transform.position, Player.m_localPlayer.transform.position) <= 5f).ToList();

            foreach (var character in characters) // start if foreach loop
            {
                // The flag check skips listed creatures whose Tameable is not commandable, such as
                // any chicken prefab that leaves m_commandable off.
                if (!character.GetComponent<Tameable>().m_commandable) continue; // check if its commandable if not continue the loop
                // The last argument becomes the handler's follow flag: true for a primary attack,
                // false for a secondary one.
                character.m_nview.InvokeRPC(ZNetView.Everybody, "Cookie_ForceFollow", Player.m_localPlayer.GetZDOID(), !secondaryAttack); // call the RPC to do its job
            }
            // stop following if we clicked secondary attack else follow the player
        }
    }
    }
}
