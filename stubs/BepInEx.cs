// Stand-in for the BepInEx mod loader: only the plugin base class, its attribute and the config
// binding that src/ calls. The config file is held in memory; nothing is written to disk.
using System;
using System.Collections.Generic;
using BepInEx.Configuration;

namespace BepInEx
{
    [AttributeUsage(AttributeTargets.Class)]
    public class BepInPluginAttribute : Attribute
    {
        public BepInPluginAttribute(string GUID, string Name, string Version) { }
    }

    public abstract class BaseUnityPlugin : UnityEngine.MonoBehaviour
    {
        public ConfigFile Config { get; } = new();
    }
}

namespace BepInEx.Configuration
{
    public class ConfigDescription
    {
        public ConfigDescription(string description) => Description = description;

        public string Description { get; }
    }

    public class ConfigEntry<T>
    {
        private T _value;

        internal ConfigEntry(T defaultValue, ConfigDescription description)
        {
            _value = defaultValue;
            Description = description;
        }

        public ConfigDescription Description { get; }

        public event EventHandler SettingChanged;

        public T Value
        {
            get => _value;
            set
            {
                if (EqualityComparer<T>.Default.Equals(_value, value)) return;
                _value = value;
                SettingChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    public class ConfigFile
    {
        private readonly Dictionary<(string, string), object> _entries = new();

        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description) =>
            Bind(section, key, defaultValue, new ConfigDescription(description));

        /// <summary>The same section and key give back the entry bound first.</summary>
        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, ConfigDescription configDescription = null)
        {
            if (!_entries.TryGetValue((section, key), out var entry))
                _entries[(section, key)] = entry = new ConfigEntry<T>(defaultValue, configDescription);
            return (ConfigEntry<T>)entry;
        }
    }
}
