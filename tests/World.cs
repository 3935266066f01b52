using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MajesticChickens.Tests;

/// <summary>
/// The plugin registers once per process, so every test shares one start, made as the example
/// makes it. Each test works at a place of its own, far from the other tests' creatures.
/// </summary>
internal static class World
{
    internal static readonly string StartErrors;
    private static float _place;

    static World() => StartErrors = Capture(Host.StartGame).errors;

    internal static void Start() { }

    internal static float NewPlace() => _place += 1000f;

    internal static GameObject Spawn(string prefab, float x) =>
        ZNetScene.instance.CreateObject(new ZDO(prefab, new Vector3(x, 0f, 0f)));

    internal static ItemDrop.ItemData Item(string name) =>
        ObjectDB.instance.GetItemPrefab(name).GetComponent<ItemDrop>().m_itemData;

    internal static (string output, string errors) Capture(Action action)
    {
        var (oldOut, oldError) = (Console.Out, Console.Error);
        var (output, errors) = (new StringWriter(), new StringWriter());
        Console.SetOut(output);
        Console.SetError(errors);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(oldOut);
            Console.SetError(oldError);
        }
        return (output.ToString(), errors.ToString());
    }
}
