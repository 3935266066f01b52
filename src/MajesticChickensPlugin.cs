using System.Reflection;
using BepInEx;
using BepInEx.Configuration;
using HarmonyLib;

namespace MajesticChickens
{
    /// <summary>
    /// The plugin the mod loader creates. Awake registers everything from the bundle, records the
    /// hat wearers and hat items, and applies every Harmony patch of this assembly.
    /// </summary>
    [BepInPlugin(ModGUID, ModName, ModVersion)]
    public class MajesticChickensPlugin : BaseUnityPlugin
    {
        internal const string ModName = "MajesticChickens";
        internal const string ModVersion = "1.0.0";
        internal const string ModGUID = "MajesticChickens";
        private const string BundleName = "mc_bundle";

        public static MajesticChickensPlugin context;

        private void Awake()
        {
            context = this;

            // Items first: Item.SetupConversions and the creatures' food and drops name them.
            Registration.Item.RegisterAll(BundleName);
            Registration.Piece.RegisterAll(BundleName);
            Registration.Creature.RegisterAll(BundleName);
            Registration.Effect.RegisterAll(BundleName);
            Registration.Object.RegisterAll(BundleName);
            Registration.Hat.RegisterAll();

            new Harmony(ModGUID).PatchAll(Assembly.GetExecutingAssembly());
        }

        /// <summary>Binds the entry in this plugin's config file; its description says whether it is synced.</summary>
        public ConfigEntry<T> config<T>(string group, string name, T value, string description, bool synchronizedSetting = true) =>
            Config.Bind(group, name, value,
                new ConfigDescription(description + (synchronizedSetting ? " [Synced with Server]" : " [Not Synced with Server]")));
    }
}
