/*
 * Loads the six chicken hat prefabs from the asset bundle through PieceManager.PiecePrefabManager
 * and keeps each GameObject in a static property, null until RegisterAll runs. The prefab names
 * are the same strings Hat.RegisterHatItems passes to AddHatItem as wearable names, such as
 * "chickenyulechat" for mc_chicken_yulec_hat.
 */
using UnityEngine;

namespace MajesticChickens.Registration
{
    public static class Object
    {
        public static GameObject ChickenBronzeHat { get; private set; }
        public static GameObject ChickenFishingHat { get; private set; }
        public static GameObject ChickenDvergerHat { get; private set; }
        public static GameObject ChickenIronHat { get; private set; }
        public static GameObject ChickenYuleHat { get; private set; }
        public static GameObject ChickenYulecHat { get; private set; }

        public static void RegisterAll(string bundleName)
        {
            RegisterChickenHats(bundleName);
        }

        private static void RegisterChickenHats(string bundleName)
        {
            // Keep these strings in step with the AddHatItem calls, since both lists name the same
            // six prefabs.
            ChickenBronzeHat = PieceManager.PiecePrefabManager.RegisterPrefab(bundleName, "chickenbronzehat", "assets");
            ChickenFishingHat = PieceManager.PiecePrefabManager.RegisterPrefab(bundleName, "chickenfishinghat", "assets");
            ChickenDvergerHat = PieceManager.PiecePrefabManager.RegisterPrefab(bundleName, "chickendvergerhat", "assets");
            ChickenIronHat = PieceManager.PiecePrefabManager.RegisterPrefab(bundleName, "chickenironhat", "assets");
            ChickenYuleHat = PieceManager.PiecePrefabManager.RegisterPrefab(bundleName, "chickenyulehat", "assets");
            ChickenYulecHat = PieceManager.PiecePrefabManager.RegisterPrefab(bundleName, "chickenyulechat", "assets");
        }
    }
}
