/*
 * Tests that the plugin starts through the shared World without error output, that the Harmony
 * patches owned by "MajesticChickens" are exactly the ten listed, that each prefab held as a
 * static property of Effect and Registration.Object is found in the scene by name, and that the
 * config helpers bind in the plugin's config file or return null while no plugin context is set.
 */
using System;
using System.Linq;
using BepInEx.Configuration;
using HarmonyLib;
using MajesticChickens.Registration;
using UnityEngine;
using Xunit;

namespace MajesticChickens.Tests;

public class StartTests
{
    /// <summary>
    /// Start is empty; calling it runs World's static constructor, so the game starts once per
    /// process and every test shares that scene.
    /// </summary>
    public StartTests() => World.Start();

    [Fact]
    public void PluginStartsWithoutErrorAndAppliesAllItsPatches()
    {
        // StartErrors holds what start wrote to Console.Error.
        Assert.Equal("", World.StartErrors);
        // Ordinal ordering keeps the comparison independent of culture and of the order patches
        // were applied.
        var patched = Harmony.GetAllPatchedMethods()
            .Where(m => Harmony.GetPatchInfo(m).Owners.Contains("MajesticChickens"))
            .Select(m => $"{m.DeclaringType!.Name}.{m.Name}")
            .OrderBy(n => n, StringComparer.Ordinal);
        Assert.Equal(new[]
        {
            "AudioMan.Awake", "Debug.Log", "Humanoid.StartAttack", "Procreation.IsDue", "Procreation.Procreate",
            "SpawnSystem.GetNrOfInstances", "Tameable.Awake", "Tameable.UseItem", "ZNetScene.Awake", "ZNetScene.CreateObject"
        }, patched);
    }

    [Theory]
    [InlineData(typeof(Effect), 47)]
    [InlineData(typeof(Registration.Object), 6)]
    public void EffectsAndHatModelsAreFoundByTheScene(Type holder, int count)
    {
        var prefabs = holder.GetProperties().Select(p => (GameObject)p.GetValue(null)).ToList();
        Assert.Equal(count, prefabs.Count);
        Assert.All(prefabs, p => Assert.Same(p, ZNetScene.instance.GetPrefab(p.name)));
    }

    [Fact]
    public void ConfigHelpersBindInThePluginsConfigFile()
    {
        var file = MajesticChickensPlugin.context.Config;
        var local = Config.LocalConfig("Test", "Local", 1, "a local entry");
        var described = Config.LocalConfig("Test", "Described", 2, new ConfigDescription("a described entry"));
        var synced = Config.SyncConfig("Test", "Synced", 3, "a synced entry");
        // Binding an existing section and key returns the entry already in the file, so Same
        // proves where each helper bound it.
        Assert.Same(local, file.Bind("Test", "Local", 0, ""));
        Assert.Same(described, file.Bind("Test", "Described", 0, ""));
        Assert.Same(synced, file.Bind("Test", "Synced", 0, ""));
        Assert.Equal((1, 2, 3), (local.Value, described.Value, synced.Value));
        Assert.Equal("a synced entry [Synced with Server]", synced.Description.Description);
    }

    [Fact]
    public void ConfigHelpersReturnNullBeforeThePluginExists()
    {
        var plugin = MajesticChickensPlugin.context;
        // finally restores the context so later tests in the same process still see the plugin.
        MajesticChickensPlugin.context = null;
        try
        {
            Assert.Null(Config.LocalConfig("Test", "Early", 1, "too early"));
            Assert.Null(Config.LocalConfig("Test", "Early", 1, new ConfigDescription("too early")));
            Assert.Null(Config.SyncConfig("Test", "Early", 1, "too early"));
        }
        finally
        {
            MajesticChickensPlugin.context = plugin;
        }
    }
}
