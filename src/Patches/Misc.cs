/*
 * Holds two small global patches. One routes the audio of every GameObject in the mod's asset
 * bundle through the game's SFX mixer group when AudioMan wakes. The other drops Debug.Log
 * messages whose text contains "PlatformUserID".
 */
using System;
using BepInEx.Configuration;
using HarmonyLib;
using UnityEngine;
using UnityEngine.Audio;
using JetBrains.Annotations;
using System.Linq;

namespace MajesticChickens.Patches
{
	public static class Misc
	{
		[HarmonyPatch]
		public static class AudioPatches
		{
			[HarmonyPatch(typeof(AudioMan), "Awake")]
			[HarmonyPostfix, UsedImplicitly]
			private static void AudioMan_Awake_Postfix(AudioMan __instance)
			{
				try
				{
					// The first group matching "SFX" is used, so the bundle's sounds follow the
					// game's SFX mixer settings.
					AudioMixerGroup[] mixerGroups = __instance.m_masterMixer.FindMatchingGroups("SFX");
					if (mixerGroups is null || mixerGroups.Length == 0) return;

					AudioMixerGroup audioMixerGroup = mixerGroups[0];
					// Any exception here, including from loading the bundle, is swallowed, so
					// audio setup errors do not leave the postfix.
					AssetBundle assetBundle = ItemManager.PrefabManager.RegisterAssetBundle("mc_bundle", "assets");
					GameObject[] gameObjects = assetBundle.LoadAllAssets<GameObject>();

					foreach (GameObject gameObject in gameObjects)
					{
						// Passing true also reaches AudioSources on inactive children.
						AudioSource[] audioSources = gameObject.GetComponentsInChildren<AudioSource>(true);
						foreach (AudioSource audioSource in audioSources)
							audioSource.outputAudioMixerGroup = audioMixerGroup;
					}
				}
				catch { }
			}
		}

		[HarmonyPatch(typeof(Debug))]
		private static class DebugPatch
		{
			[HarmonyPatch("Log", typeof(object))]
			private static bool Prefix(object message)
			{
				// Returning false skips the original Log call; a null message is passed through.
				if (message?.ToString().Contains("PlatformUserID") ?? false) return false;
				return true;
			}
		}
	}
}
