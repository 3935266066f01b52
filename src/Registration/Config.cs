/*
 * Holds the plugin's configuration entries and the helpers that create them. LocalConfig binds an
 * entry directly on the plugin's ConfigFile. SyncConfig passes the same arguments to the plugin's
 * own config method, with true as an extra last argument. All three helpers return null when the
 * plugin context is missing. The static entry properties start out null and are filled by the
 * setup methods in ConfigGeneration, which also read them back and subscribe to their changes, so
 * nothing should read them before that setup has run.
 */
using System;
using UnityEngine;
using JetBrains.Annotations;
using BepInEx.Configuration;

namespace MajesticChickens.Registration
{
    public static class Config
    {
        //-------GenericConfigs

        public static ConfigEntry<T> LocalConfig<T>(string section, string key, T defaultValue, string description)
        {

            // Unity's overloaded equality makes a destroyed plugin object also count as null. The
            // method then returns null, and callers must check that before reading Value.
            if (MajesticChickensPlugin.context == null)
                return null;
            return MajesticChickensPlugin.context.Config.Bind<T>(section, key, defaultValue, description);
        }
        /// <summary>
        /// Works like the string-description overload, but it also returns null when the plugin
        /// exists and its Config is null. It takes a ConfigDescription, so a caller can attach
        /// acceptable-value ranges or tags.
        /// </summary>
        public static ConfigEntry<T> LocalConfig<T>(string section, string key, T defaultValue, ConfigDescription description)
        {

            if (MajesticChickensPlugin.context == null || MajesticChickensPlugin.context.Config == null )
                return null;
            return MajesticChickensPlugin.context.Config.Bind<T>(section, key, defaultValue, description);
        }


        /// <summary>
        /// Unlike LocalConfig, this does not bind directly: the entry comes from the plugin's
        /// config method, called with true as its last argument. Every creature setup method in
        /// ConfigGeneration creates its entries through here.
        /// </summary>
        public static ConfigEntry<T> SyncConfig<T>(string section, string key, T defaultValue, string description)
        {

            if (MajesticChickensPlugin.context == null)
                return null;
            return MajesticChickensPlugin.context.config<T>(section, key, defaultValue, description, true);
        }


        //-------Creature Configs

        //ChickenYellow
        public static ConfigEntry <int> CreatureHealthChickenYellow { get; set; }
        public static ConfigEntry <float> CreatureRunSpeedChickenYellow { get; set; }
        public static ConfigEntry <int> CreatureFeedingTimeChickenYellow { get; set; }
        public static ConfigEntry <int> CreatureTamingTimeChickenYellow { get; set; }

        //ChickenWhite
        public static ConfigEntry <int> CreatureHealthChickenWhite { get; set; }
        public static ConfigEntry <float> CreatureRunSpeedChickenWhite { get; set; }
        public static ConfigEntry <int> CreatureFeedingTimeChickenWhite { get; set; }
        public static ConfigEntry <int> CreatureTamingTimeChickenWhite { get; set; }


        //ChickenBlack
        public static ConfigEntry <int> CreatureHealthChickenBlack { get; set; }
        public static ConfigEntry <float> CreatureRunSpeedChickenBlack { get; set; }
        public static ConfigEntry <int> CreatureFeedingTimeChickenBlack { get; set; }
        public static ConfigEntry <int> CreatureTamingTimeChickenBlack { get; set; }

        //ChickenCosmic
        public static ConfigEntry <int> CreatureHealthChickenCosmic { get; set; }
        public static ConfigEntry <float> CreatureRunSpeedChickenCosmic { get; set; }
        public static ConfigEntry <int> CreatureFeedingTimeChickenCosmic { get; set; }
        public static ConfigEntry <int> CreatureTamingTimeChickenCosmic { get; set; }

        //NeckCosmic
        public static ConfigEntry <int> CreatureHealthNeckCosmic { get; set; }
        public static ConfigEntry <float> CreatureRunSpeedNeckCosmic { get; set; }
        public static ConfigEntry <int> CreatureFeedingTimeNeckCosmic { get; set; }
        public static ConfigEntry <int> CreatureTamingTimeNeckCosmic { get; set; }

        //ChickYellow
        public static ConfigEntry <int> CreatureHealthChickYellow { get; set; }
        /// <summary>
        /// Chick entries cover only health and run speed; the chick setup methods never bind or
        /// apply feeding or taming time.
        /// </summary>
        public static ConfigEntry <float> CreatureRunSpeedChickYellow { get; set; }

        //ChickWhite
        public static ConfigEntry <int> CreatureHealthChickWhite { get; set; }
        public static ConfigEntry <float> CreatureRunSpeedChickWhite { get; set; }

        //ChickBlack
        public static ConfigEntry <int> CreatureHealthChickBlack { get; set; }
        public static ConfigEntry <float> CreatureRunSpeedChickBlack { get; set; }
    }
}
