/*
 * Binds per-creature settings and pushes them onto the creature prefabs. Each setup method takes
 * the creature's localized display name as its config section and creates its entries through
 * Config.SyncConfig. It copies their current values onto the prefab's Humanoid component and, for
 * the adult chickens and NeckCosmic, the Tameable component too. It then subscribes to
 * SettingChanged so that later edits are copied over as well. Each method must run after the
 * plugin context exists, because SyncConfig returns null otherwise and the first Value read would
 * throw.
 */
using JetBrains.Annotations;
using UnityEngine;
using MajesticChickens.Registration;

namespace MajesticChickens.Utils
{
    public static class ConfigGeneration
    {
        // Creature config

        internal static void SetUpChickenYellow(CreatureManager.Creature creature)
        {
            // The section name depends on the current language, so the same creature gets a
            // different section when its name localizes to a different string. Inside each section
            // the keys are Health, Fed duration, Taming time and Run speed.
            string localized = Functions.GetLocalized(creature);

            // The defaults for every adult chicken variant are 10 health, 600 fed duration, 1800
            // taming time and 7.0 run speed; only NeckCosmic uses different numbers.
            Config.CreatureHealthChickenYellow = Config.SyncConfig(localized, "Health", 10, "Health");
            Config.CreatureFeedingTimeChickenYellow = Config.SyncConfig(localized, "Fed duration", 600, "Fed duration");
            Config.CreatureTamingTimeChickenYellow = Config.SyncConfig(localized, "Taming time", 1800, "Taming time");
            Config.CreatureRunSpeedChickenYellow = Config.SyncConfig(localized, "Run speed", 7.0f, "Run speed");

            // The values are applied once here because the handlers below only fire on a later
            // change. Writing to the prefab affects creatures instantiated from it afterward; ones
            // already spawned keep the values they were cloned with. The prefab needs both
            // Humanoid and Tameable, otherwise GetComponent returns null and the assignment
            // throws.
            creature.Prefab.GetComponent<Humanoid>().m_health = Config.CreatureHealthChickenYellow.Value;
            creature.Prefab.GetComponent<Humanoid>().m_runSpeed = Config.CreatureRunSpeedChickenYellow.Value;
            creature.Prefab.GetComponent<Tameable>().m_fedDuration = Config.CreatureFeedingTimeChickenYellow.Value;
            creature.Prefab.GetComponent<Tameable>().m_tamingTime = Config.CreatureTamingTimeChickenYellow.Value;

            // Each handler captures the creature and reads the static entry when it fires, so it
            // applies whatever value the entry holds at that moment. Calling this method again
            // would reassign the property and add a second set of handlers without removing the
            // first.
            Config.CreatureHealthChickenYellow.SettingChanged += (sender, args) =>
            {
                creature.Prefab.GetComponent<Humanoid>().m_health = Config.CreatureHealthChickenYellow.Value;
            };
            Config.CreatureRunSpeedChickenYellow.SettingChanged += (sender, args) =>
            {
                creature.Prefab.GetComponent<Humanoid>().m_runSpeed = Config.CreatureRunSpeedChickenYellow.Value;
            };
            Config.CreatureFeedingTimeChickenYellow.SettingChanged += (sender, args) =>
            {
                creature.Prefab.GetComponent<Tameable>().m_fedDuration = Config.CreatureFeedingTimeChickenYellow.Value;
            };
            Config.CreatureTamingTimeChickenYellow.SettingChanged += (sender, args) =>
            {
                creature.Prefab.GetComponent<Tameable>().m_tamingTime = Config.CreatureTamingTimeChickenYellow.Value;
            };
        }
        /// <summary>
        /// Same steps as SetUpChickenYellow, using the White entries and the same defaults; only
        /// the section name, taken from this creature's localized name, separates the two in the
        /// config file.
        /// </summary>
        internal static void SetUpChickenWhite(CreatureManager.Creature creature)
        {
            string localized = Functions.GetLocalized(creature);

            Config.CreatureHealthChickenWhite = Config.SyncConfig(localized, "Health", 10, "Health");
            Config.CreatureFeedingTimeChickenWhite = Config.SyncConfig(localized, "Fed duration", 600, "Fed duration");
            Config.CreatureTamingTimeChickenWhite = Config.SyncConfig(localized, "Taming time", 1800, "Taming time");
            Config.CreatureRunSpeedChickenWhite = Config.SyncConfig(localized, "Run speed", 7.0f, "Run speed");

            // Health is bound as an int and run speed as a float, so only run speed accepts
            // fractional values such as 7.5.
            creature.Prefab.GetComponent<Humanoid>().m_health = Config.CreatureHealthChickenWhite.Value;
            creature.Prefab.GetComponent<Humanoid>().m_runSpeed = Config.CreatureRunSpeedChickenWhite.Value;
            creature.Prefab.GetComponent<Tameable>().m_fedDuration = Config.CreatureFeedingTimeChickenWhite.Value;
            creature.Prefab.GetComponent<Tameable>().m_tamingTime = Config.CreatureTamingTimeChickenWhite.Value;

            // Handlers stay subscribed for the life of the entry; none of these methods ever
            // unsubscribes.
            Config.CreatureHealthChickenWhite.SettingChanged += (sender, args) =>
            {
                creature.Prefab.GetComponent<Humanoid>().m_health = Config.CreatureHealthChickenWhite.Value;
            };
            Config.CreatureRunSpeedChickenWhite.SettingChanged += (sender, args) =>
            {
                creature.Prefab.GetComponent<Humanoid>().m_runSpeed = Config.CreatureRunSpeedChickenWhite.Value;
            };
            Config.CreatureFeedingTimeChickenWhite.SettingChanged += (sender, args) =>
            {
                creature.Prefab.GetComponent<Tameable>().m_fedDuration = Config.CreatureFeedingTimeChickenWhite.Value;
            };
            Config.CreatureTamingTimeChickenWhite.SettingChanged += (sender, args) =>
            {
                creature.Prefab.GetComponent<Tameable>().m_tamingTime = Config.CreatureTamingTimeChickenWhite.Value;
            };
        }
        /// <summary>
        /// The Black variant, handled exactly like the Yellow and White ones, with its own four
        /// entries.
        /// </summary>
        internal static void SetUpChickenBlack(CreatureManager.Creature creature)
        {
            string localized = Functions.GetLocalized(creature);

            Config.CreatureHealthChickenBlack = Config.SyncConfig(localized, "Health", 10, "Health");
            Config.CreatureFeedingTimeChickenBlack = Config.SyncConfig(localized, "Fed duration", 600, "Fed duration");
            Config.CreatureTamingTimeChickenBlack = Config.SyncConfig(localized, "Taming time", 1800, "Taming time");
            Config.CreatureRunSpeedChickenBlack = Config.SyncConfig(localized, "Run speed", 7.0f, "Run speed");

            // These four writes run before any handler is attached, so the prefab already matches
            // the config when the method returns.
            creature.Prefab.GetComponent<Humanoid>().m_health = Config.CreatureHealthChickenBlack.Value;
            creature.Prefab.GetComponent<Humanoid>().m_runSpeed = Config.CreatureRunSpeedChickenBlack.Value;
            creature.Prefab.GetComponent<Tameable>().m_fedDuration = Config.CreatureFeedingTimeChickenBlack.Value;
            creature.Prefab.GetComponent<Tameable>().m_tamingTime = Config.CreatureTamingTimeChickenBlack.Value;

            Config.CreatureHealthChickenBlack.SettingChanged += (sender, args) =>
            {
                creature.Prefab.GetComponent<Humanoid>().m_health = Config.CreatureHealthChickenBlack.Value;
            };
            Config.CreatureRunSpeedChickenBlack.SettingChanged += (sender, args) =>
            {
                creature.Prefab.GetComponent<Humanoid>().m_runSpeed = Config.CreatureRunSpeedChickenBlack.Value;
            };
            Config.CreatureFeedingTimeChickenBlack.SettingChanged += (sender, args) =>
            {
                creature.Prefab.GetComponent<Tameable>().m_fedDuration = Config.CreatureFeedingTimeChickenBlack.Value;
            };
            Config.CreatureTamingTimeChickenBlack.SettingChanged += (sender, args) =>
            {
                creature.Prefab.GetComponent<Tameable>().m_tamingTime = Config.CreatureTamingTimeChickenBlack.Value;
            };
        }
        /// <summary>
        /// The Cosmic chicken variant uses the same defaults and keys as the other adult chickens,
        /// stored in the ChickenCosmic entries, which are separate from the NeckCosmic ones.
        /// </summary>
        internal static void SetUpChickenCosmic(CreatureManager.Creature creature)
        {
            string localized = Functions.GetLocalized(creature);

            Config.CreatureHealthChickenCosmic = Config.SyncConfig(localized, "Health", 10, "Health");
            Config.CreatureFeedingTimeChickenCosmic = Config.SyncConfig(localized, "Fed duration", 600, "Fed duration");
            Config.CreatureTamingTimeChickenCosmic = Config.SyncConfig(localized, "Taming time", 1800, "Taming time");
            Config.CreatureRunSpeedChickenCosmic = Config.SyncConfig(localized, "Run speed", 7.0f, "Run speed");

            creature.Prefab.GetComponent<Humanoid>().m_health = Config.CreatureHealthChickenCosmic.Value;
            creature.Prefab.GetComponent<Humanoid>().m_runSpeed = Config.CreatureRunSpeedChickenCosmic.Value;
            creature.Prefab.GetComponent<Tameable>().m_fedDuration = Config.CreatureFeedingTimeChickenCosmic.Value;
            creature.Prefab.GetComponent<Tameable>().m_tamingTime = Config.CreatureTamingTimeChickenCosmic.Value;

            Config.CreatureHealthChickenCosmic.SettingChanged += (sender, args) =>
            {
                creature.Prefab.GetComponent<Humanoid>().m_health = Config.CreatureHealthChickenCosmic.Value;
            };
            Config.CreatureRunSpeedChickenCosmic.SettingChanged += (sender, args) =>
            {
                creature.Prefab.GetComponent<Humanoid>().m_runSpeed = Config.CreatureRunSpeedChickenCosmic.Value;
            };
            Config.CreatureFeedingTimeChickenCosmic.SettingChanged += (sender, args) =>
            {
                creature.Prefab.GetComponent<Tameable>().m_fedDuration = Config.CreatureFeedingTimeChickenCosmic.Value;
            };
            // Taming time goes to Tameable.m_tamingTime; with a fresh config file this is 1800.
            Config.CreatureTamingTimeChickenCosmic.SettingChanged += (sender, args) =>
            {
                creature.Prefab.GetComponent<Tameable>().m_tamingTime = Config.CreatureTamingTimeChickenCosmic.Value;
            };
        }

        /// <summary>
        /// Chick setup binds only Health (default 10) and Run speed (default 3.0, against 7.0 for
        /// the adult chickens). It writes only to Humanoid, so a chick prefab needs no Tameable
        /// component.
        /// </summary>
        internal static void SetUpChickYellow(CreatureManager.Creature creature)
        {
            string localized = Functions.GetLocalized(creature);

            Config.CreatureHealthChickYellow = Config.SyncConfig(localized, "Health", 10, "Health");
            Config.CreatureRunSpeedChickYellow = Config.SyncConfig(localized, "Run speed", 3.0f, "Run speed");

            // With a fresh config file the prefab ends up at 10 health and 3.0 run speed.
            creature.Prefab.GetComponent<Humanoid>().m_health = Config.CreatureHealthChickYellow.Value;
            creature.Prefab.GetComponent<Humanoid>().m_runSpeed = Config.CreatureRunSpeedChickYellow.Value;

            Config.CreatureHealthChickYellow.SettingChanged += (sender, args) =>
            {
                creature.Prefab.GetComponent<Humanoid>().m_health = Config.CreatureHealthChickYellow.Value;
            };
            Config.CreatureRunSpeedChickYellow.SettingChanged += (sender, args) =>
            {
                creature.Prefab.GetComponent<Humanoid>().m_runSpeed = Config.CreatureRunSpeedChickYellow.Value;
            };
        }
        /// <summary>
        /// White chick, with the same two settings and defaults as SetUpChickYellow.
        /// </summary>
        internal static void SetUpChickWhite(CreatureManager.Creature creature)
        {
            string localized = Functions.GetLocalized(creature);

            Config.CreatureHealthChickWhite = Config.SyncConfig(localized, "Health", 10, "Health");
            Config.CreatureRunSpeedChickWhite = Config.SyncConfig(localized, "Run speed", 3.0f, "Run speed");

            creature.Prefab.GetComponent<Humanoid>().m_health = Config.CreatureHealthChickWhite.Value;
            creature.Prefab.GetComponent<Humanoid>().m_runSpeed = Config.CreatureRunSpeedChickWhite.Value;

            Config.CreatureHealthChickWhite.SettingChanged += (sender, args) =>
            {
                creature.Prefab.GetComponent<Humanoid>().m_health = Config.CreatureHealthChickWhite.Value;
            };
            Config.CreatureRunSpeedChickWhite.SettingChanged += (sender, args) =>
            {
                creature.Prefab.GetComponent<Humanoid>().m_runSpeed = Config.CreatureRunSpeedChickWhite.Value;
            };
        }
        /// <summary>
        /// Black chick, with the same two settings and defaults as the other chick methods.
        /// </summary>
        internal static void SetUpChickBlack(CreatureManager.Creature creature)
        {
            string localized = Functions.GetLocalized(creature);

            Config.CreatureHealthChickBlack = Config.SyncConfig(localized, "Health", 10, "Health");
            Config.CreatureRunSpeedChickBlack = Config.SyncConfig(localized, "Run speed", 3.0f, "Run speed");

            creature.Prefab.GetComponent<Humanoid>().m_health = Config.CreatureHealthChickBlack.Value;
            creature.Prefab.GetComponent<Humanoid>().m_runSpeed = Config.CreatureRunSpeedChickBlack.Value;

            Config.CreatureHealthChickBlack.SettingChanged += (sender, args) =>
            {
                creature.Prefab.GetComponent<Humanoid>().m_health = Config.CreatureHealthChickBlack.Value;
            };
            Config.CreatureRunSpeedChickBlack.SettingChanged += (sender, args) =>
            {
                creature.Prefab.GetComponent<Humanoid>().m_runSpeed = Config.CreatureRunSpeedChickBlack.Value;
            };
        }

        /// <summary>
        /// NeckCosmic uses the adult layout of four entries but with its own defaults: 100 health
        /// instead of 10 and 5.0 run speed instead of 7.0. Fed duration 600 and taming time 1800
        /// match the chickens.
        /// </summary>
        internal static void SetUpNeckCosmic(CreatureManager.Creature creature)
        {
            string localized = Functions.GetLocalized(creature);

            Config.CreatureHealthNeckCosmic = Config.SyncConfig(localized, "Health", 100, "Health");
            Config.CreatureFeedingTimeNeckCosmic = Config.SyncConfig(localized, "Fed duration", 600, "Fed duration");
            Config.CreatureTamingTimeNeckCosmic = Config.SyncConfig(localized, "Taming time", 1800, "Taming time");
            Config.CreatureRunSpeedNeckCosmic = Config.SyncConfig(localized, "Run speed", 5.0f, "Run speed");

            // Like the adult chickens, this requires both Humanoid and Tameable on the prefab.
            creature.Prefab.GetComponent<Humanoid>().m_health = Config.CreatureHealthNeckCosmic.Value;
            creature.Prefab.GetComponent<Humanoid>().m_runSpeed = Config.CreatureRunSpeedNeckCosmic.Value;
            creature.Prefab.GetComponent<Tameable>().m_fedDuration = Config.CreatureFeedingTimeNeckCosmic.Value;
            creature.Prefab.GetComponent<Tameable>().m_tamingTime = Config.CreatureTamingTimeNeckCosmic.Value;

            Config.CreatureHealthNeckCosmic.SettingChanged += (sender, args) =>
            {
                creature.Prefab.GetComponent<Humanoid>().m_health = Config.CreatureHealthNeckCosmic.Value;
            };
            Config.CreatureRunSpeedNeckCosmic.SettingChanged += (sender, args) =>
            {
                creature.Prefab.GetComponent<Humanoid>().m_runSpeed = Config.CreatureRunSpeedNeckCosmic.Value;
            };
            Config.CreatureFeedingTimeNeckCosmic.SettingChanged += (sender, args) =>
            {
                creature.Prefab.GetComponent<Tameable>().m_fedDuration = Config.CreatureFeedingTimeNeckCosmic.Value;
            };
            // This is the last NeckCosmic handler; like the others it writes only to the prefab,
            // not to creatures already in the world.
            Config.CreatureTamingTimeNeckCosmic.SettingChanged += (sender, args) =>
            {
                creature.Prefab.GetComponent<Tameable>().m_tamingTime = Config.CreatureTamingTimeNeckCosmic.Value;
            };
        }
    }
}
