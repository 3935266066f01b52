/*
 * Loads the sound and visual effect prefabs from one asset bundle and keeps each returned
 * GameObject in a static property for other code to reference. These cover the chickens, the neck,
 * the harpoon, the egg bombs and wooden building pieces. RegisterAll runs five group methods, each
 * assigning a fixed list of prefab names with the "assets" argument. Chicken, neck and harpoon
 * effects go through ItemManager.PrefabManager, while egg bomb and building effects go through
 * PieceManager.PiecePrefabManager; both return a GameObject. Every property stays null until
 * RegisterAll has run.
 */
using UnityEngine;

namespace MajesticChickens.Registration
{
    /// <summary>
    /// Private setters mean only the Register methods below assign these properties. Names starting
    /// sfx_ are the sound prefabs, and the fx_ or mc_ names are the visual ones.
    /// </summary>
    public static class Effect
    {
        // Sound Effects
        public static GameObject ChickenIdleSFX { get; private set; }
        /// <summary>
        /// Four chicken sounds loaded from sfx_mc_chicken_ prefabs: idle, alerted, hit and death.
        /// </summary>
        public static GameObject ChickenAlertedSFX { get; private set; }
        public static GameObject ChickenHitSFX { get; private set; }
        public static GameObject ChickenDeathSFX { get; private set; }
        /// <summary>
        /// These five VFX properties load fx_mc_chicken_ prefabs for pet, tamed, soothed, love and
        /// birth.
        /// </summary>
        public static GameObject ChickenPetVFX { get; private set; }
        public static GameObject ChickenTamedVFX { get; private set; }
        public static GameObject ChickenSoothedVFX { get; private set; }
        public static GameObject ChickenLoveVFX { get; private set; }
        public static GameObject ChickenBirthVFX { get; private set; }

        /// <summary>
        /// Neck effects are six sounds and seven visuals, all prefixed sfx_mc_chicken_neck_ or
        /// fx_mc_chicken_neck_.
        /// </summary>
        public static GameObject NeckIdleSFX { get; private set; }
        public static GameObject NeckAlertedSFX { get; private set; }
        public static GameObject NeckHitSFX { get; private set; }
        public static GameObject NeckDeathSFX { get; private set; }
        public static GameObject NeckAttackSFX { get; private set; }
        public static GameObject NeckAttackHitSFX { get; private set; }
        public static GameObject NeckHitVFX { get; private set; }
        public static GameObject NeckBackstabVFX { get; private set; }
        public static GameObject NeckCritVFX { get; private set; }
        public static GameObject NeckDeathVFX { get; private set; }
        public static GameObject NeckCorpseDestructionSmallVFX { get; private set; }
        public static GameObject NeckWaterSurfaceVFX { get; private set; }
        public static GameObject NeckHitsparksVFX { get; private set; }

        /// <summary>
        /// Harpoon effects are three sounds and three visuals, two of which are camera shake
        /// prefabs.
        /// </summary>
        public static GameObject HarpoonSpearHitSFX { get; private set; }
        public static GameObject HarpoonSpearThrowSFX { get; private set; }
        public static GameObject HarpoonWoodBlockedSFX { get; private set; }
        public static GameObject HarpoonArrowHitVFX { get; private set; }
        public static GameObject HarpoonBlockCamshakeVFX { get; private set; }
        public static GameObject HarpoonSwingCamshakeVFX { get; private set; }

        // Egg effects
        public static GameObject EggBombThrowSFX { get; private set; }
        public static GameObject EggExplodeSFX { get; private set; }
        public static GameObject EggWoodBlockedSFX { get; private set; }
        public static GameObject EggArrowHitVFX { get; private set; }
        public static GameObject EggBlockedVFX { get; private set; }
        public static GameObject EggBlockCamshakeVFX { get; private set; }

        /// <summary>
        /// Explosion prefabs use the plain mc_egg_ prefix, one for each of fire, frost, lightning
        /// and poison.
        /// </summary>
        public static GameObject EggFireExplosionVFX { get; private set; }
        public static GameObject EggFrostExplosionVFX { get; private set; }
        public static GameObject EggLightningExplosionVFX { get; private set; }
        public static GameObject EggPoisonExplosionVFX { get; private set; }

        /// <summary>
        /// Projectile prefabs follow the same four elements. For example, EggFrostProjectileVFX
        /// loads mc_egg_frost_projectile.
        /// </summary>
        public static GameObject EggFireProjectileVFX { get; private set; }
        public static GameObject EggFrostProjectileVFX { get; private set; }
        public static GameObject EggLightningProjectileVFX { get; private set; }
        public static GameObject EggPoisonProjectileVFX { get; private set; }

        // Building effects
        public static GameObject BuildWoodSFX { get; private set; }
        /// <summary>
        /// Wood build, hit and destroyed effects, three sounds and two visuals.
        /// </summary>
        public static GameObject WoodHitSFX { get; private set; }
        public static GameObject WoodDestroyedSFX { get; private set; }
        public static GameObject WoodHitVFX { get; private set; }
        public static GameObject WoodDestroyedVFX { get; private set; }

        /// <summary>
        /// Each group method assigns only its own properties, so reordering these five calls does
        /// not change which prefab name any property receives.
        /// </summary>
        public static void RegisterAll(string bundleName)
        {
            RegisterChickenEffects(bundleName);
            RegisterNeckEffects(bundleName);
            RegisterHarpoonEffects(bundleName);
            RegisterEggBombEffects(bundleName);
            RegisterBuildingEffects(bundleName);
        }

        /// <summary>
        /// Every chicken effect uses the same call shape: bundle name, prefab name and the fixed
        /// "assets" argument.
        /// </summary>
        private static void RegisterChickenEffects(string bundleName)
        {
            ChickenIdleSFX = ItemManager.PrefabManager.RegisterPrefab(bundleName, "sfx_mc_chicken_idle", "assets");
            ChickenAlertedSFX = ItemManager.PrefabManager.RegisterPrefab(bundleName, "sfx_mc_chicken_alerted", "assets");
            ChickenHitSFX = ItemManager.PrefabManager.RegisterPrefab(bundleName, "sfx_mc_chicken_hit", "assets");
            ChickenDeathSFX = ItemManager.PrefabManager.RegisterPrefab(bundleName, "sfx_mc_chicken_death", "assets");
            ChickenPetVFX = ItemManager.PrefabManager.RegisterPrefab(bundleName, "fx_mc_chicken_pet", "assets");
            ChickenTamedVFX = ItemManager.PrefabManager.RegisterPrefab(bundleName, "fx_mc_chicken_tamed", "assets");
            ChickenSoothedVFX = ItemManager.PrefabManager.RegisterPrefab(bundleName, "fx_mc_chicken_soothed", "assets");
            ChickenLoveVFX = ItemManager.PrefabManager.RegisterPrefab(bundleName, "fx_mc_chicken_love", "assets");
            ChickenBirthVFX = ItemManager.PrefabManager.RegisterPrefab(bundleName, "fx_mc_chicken_birth", "assets");
        }

        /// <summary>
        /// Neck sounds come first, including attack and attack-hit prefabs that the chickens do not
        /// have.
        /// </summary>
        private static void RegisterNeckEffects(string bundleName)
        {
            NeckIdleSFX = ItemManager.PrefabManager.RegisterPrefab(bundleName, "sfx_mc_chicken_neck_idle", "assets");
            NeckAlertedSFX = ItemManager.PrefabManager.RegisterPrefab(bundleName, "sfx_mc_chicken_neck_alerted", "assets");
            NeckHitSFX = ItemManager.PrefabManager.RegisterPrefab(bundleName, "sfx_mc_chicken_neck_hit", "assets");
            NeckDeathSFX = ItemManager.PrefabManager.RegisterPrefab(bundleName, "sfx_mc_chicken_neck_death", "assets");
            NeckAttackSFX = ItemManager.PrefabManager.RegisterPrefab(bundleName, "sfx_mc_chicken_neck_attack", "assets");
            NeckAttackHitSFX = ItemManager.PrefabManager.RegisterPrefab(bundleName, "sfx_mc_chicken_neck_attack_hit", "assets");

            // The visual half follows, each name mirroring its property, from hit through
            // hitsparks.
            NeckHitVFX = ItemManager.PrefabManager.RegisterPrefab(bundleName, "fx_mc_chicken_neck_hit", "assets");
            NeckBackstabVFX = ItemManager.PrefabManager.RegisterPrefab(bundleName, "fx_mc_chicken_neck_backstab", "assets");
            NeckCritVFX = ItemManager.PrefabManager.RegisterPrefab(bundleName, "fx_mc_chicken_neck_crit", "assets");
            NeckDeathVFX = ItemManager.PrefabManager.RegisterPrefab(bundleName, "fx_mc_chicken_neck_death", "assets");
            NeckCorpseDestructionSmallVFX = ItemManager.PrefabManager.RegisterPrefab(bundleName, "fx_mc_chicken_neck_corpse_destruction_small", "assets");
            NeckWaterSurfaceVFX = ItemManager.PrefabManager.RegisterPrefab(bundleName, "fx_mc_chicken_neck_water_surface", "assets");
            NeckHitsparksVFX = ItemManager.PrefabManager.RegisterPrefab(bundleName, "fx_mc_chicken_neck_hitsparks", "assets");
        }

        /// <summary>
        /// Harpoon effects also go through ItemManager.PrefabManager, like the chicken and neck
        /// groups.
        /// </summary>
        private static void RegisterHarpoonEffects(string bundleName)
        {
            HarpoonSpearHitSFX = ItemManager.PrefabManager.RegisterPrefab(bundleName, "sfx_mc_harpoon_spear_hit", "assets");
            HarpoonSpearThrowSFX = ItemManager.PrefabManager.RegisterPrefab(bundleName, "sfx_mc_harpoon_spear_throw", "assets");
            HarpoonWoodBlockedSFX = ItemManager.PrefabManager.RegisterPrefab(bundleName, "sfx_mc_harpoon_wood_blocked", "assets");
            HarpoonArrowHitVFX = ItemManager.PrefabManager.RegisterPrefab(bundleName, "fx_mc_harpoon_arrowhit", "assets");
            HarpoonBlockCamshakeVFX = ItemManager.PrefabManager.RegisterPrefab(bundleName, "fx_mc_harpoon_block_camshake", "assets");
            HarpoonSwingCamshakeVFX = ItemManager.PrefabManager.RegisterPrefab(bundleName, "fx_mc_harpoon_swing_camshake", "assets");
        }

        /// <summary>
        /// Egg bomb effects switch to PieceManager.PiecePrefabManager, whose RegisterPrefab takes
        /// the same three arguments and also returns a GameObject.
        /// </summary>
        private static void RegisterEggBombEffects(string bundleName)
        {
            EggBombThrowSFX = PieceManager.PiecePrefabManager.RegisterPrefab(bundleName, "sfx_mc_egg_bomb_throw", "assets");
            EggExplodeSFX = PieceManager.PiecePrefabManager.RegisterPrefab(bundleName, "sfx_mc_egg_explode", "assets");
            EggWoodBlockedSFX = PieceManager.PiecePrefabManager.RegisterPrefab(bundleName, "sfx_mc_egg_wood_blocked", "assets");
            EggArrowHitVFX = PieceManager.PiecePrefabManager.RegisterPrefab(bundleName, "fx_mc_egg_arrowhit", "assets");
            EggBlockedVFX = PieceManager.PiecePrefabManager.RegisterPrefab(bundleName, "fx_mc_egg_blocked", "assets");
            EggBlockCamshakeVFX = PieceManager.PiecePrefabManager.RegisterPrefab(bundleName, "fx_mc_egg_block_camshake", "assets");

            // The explosion properties end in VFX although their prefab names lack the fx_ prefix
            // used above.
            EggFireExplosionVFX = PieceManager.PiecePrefabManager.RegisterPrefab(bundleName, "mc_egg_fire_explosion", "assets");
            EggFrostExplosionVFX = PieceManager.PiecePrefabManager.RegisterPrefab(bundleName, "mc_egg_frost_explosion", "assets");
            EggLightningExplosionVFX = PieceManager.PiecePrefabManager.RegisterPrefab(bundleName, "mc_egg_lightning_explosion", "assets");
            EggPoisonExplosionVFX = PieceManager.PiecePrefabManager.RegisterPrefab(bundleName, "mc_egg_poison_explosion", "assets");

            // Each projectile is paired with the explosion of the same element, in the same order:
            // fire, frost, lightning, poison.
            EggFireProjectileVFX = PieceManager.PiecePrefabManager.RegisterPrefab(bundleName, "mc_egg_fire_projectile", "assets");
            EggFrostProjectileVFX = PieceManager.PiecePrefabManager.RegisterPrefab(bundleName, "mc_egg_frost_projectile", "assets");
            EggLightningProjectileVFX = PieceManager.PiecePrefabManager.RegisterPrefab(bundleName, "mc_egg_lightning_projectile", "assets");
            EggPoisonProjectileVFX = PieceManager.PiecePrefabManager.RegisterPrefab(bundleName, "mc_egg_poison_projectile", "assets");
        }

        /// <summary>
        /// Building effects use the piece registrar like the egg bombs, with sfx_mc_wood_ and
        /// fx_mc_wood_ names.
        /// </summary>
        private static void RegisterBuildingEffects(string bundleName)
        {
            BuildWoodSFX = PieceManager.PiecePrefabManager.RegisterPrefab(bundleName, "sfx_mc_wood_build", "assets");
            WoodHitSFX = PieceManager.PiecePrefabManager.RegisterPrefab(bundleName, "sfx_mc_wood_hit", "assets");
            WoodDestroyedSFX = PieceManager.PiecePrefabManager.RegisterPrefab(bundleName, "sfx_mc_wood_destroyed", "assets");
            WoodHitVFX = PieceManager.PiecePrefabManager.RegisterPrefab(bundleName, "fx_mc_wood_hit", "assets");
            WoodDestroyedVFX = PieceManager.PiecePrefabManager.RegisterPrefab(bundleName, "fx_mc_wood_destroyed", "assets");
        }
    }
}
