/*
 * Reads back what the mod's registration put into the database, the hammer's build table and the
 * scene once the host objects have woken. Items and creatures need the mc_ name prefix because
 * those lists also hold the game's own prefabs. Recipes and hammer pieces print in full because
 * both lists start empty.
 */
using System;
using System.Linq;
using MajesticChickens;
using UnityEngine;

/// <summary>
/// Plays the host's part on the stand-ins in stubs/: the mod loader creates the plugin, then the
/// game starts its scene, object database and audio. Prints what was registered.
/// </summary>
public static class Host
{
    public static void StartGame()
    {
        new GameObject("BepInEx_Manager").AddComponent<MajesticChickensPlugin>();
        // The scene must wake before ObjectDB, because the prefixes on ObjectDB.Awake find
        // stations, items and the hammer table through ZNetScene.instance.
        new GameObject("_NetScene").AddComponent<ZNetScene>();
        new GameObject("_ObjectDB").AddComponent<ObjectDB>();
        new GameObject("_AudioMan").AddComponent<AudioMan>();
    }

    public static void Main()
    {
        StartGame();

        var items = ObjectDB.instance.m_items.Where(i => i.name.StartsWith("mc_")).ToList();
        Console.WriteLine($"{items.Count} items:");
        foreach (var item in items) Console.WriteLine($"  {item.name}: {item.GetComponent<ItemDrop>().m_itemData.m_shared.m_name}");

        var recipes = ObjectDB.instance.m_recipes;
        Console.WriteLine($"{recipes.Count} recipes:");
        // Station names print untranslated: one of an item X at workbench level 2 from 5 Wood
        // prints as '1 X at $piece_workbench 2 from 5 Wood'.
        foreach (var recipe in recipes)
            Console.WriteLine($"  {recipe.m_amount} {recipe.m_item.name} at {recipe.m_craftingStation.m_name} {recipe.m_minStationLevel} from " +
                              string.Join(", ", recipe.m_resources.Select(r => $"{r.m_amount} {r.m_resItem.name}")));

        var pieces = ZNetScene.instance.GetPrefab("_HammerPieceTable").GetComponent<PieceTable>().m_pieces;
        Console.WriteLine($"{pieces.Count} pieces:");
        foreach (var piece in pieces.Select(p => p.GetComponent<Piece>()))
            Console.WriteLine($"  {piece.name}: {piece.m_name}, " + string.Join(", ", piece.m_resources.Select(r => $"{r.m_amount} {r.m_resItem.name}")));

        var creatures = ZNetScene.instance.m_prefabs.Where(p => p.name.StartsWith("mc_") && p.GetComponent<Character>()).ToList();
        Console.WriteLine($"{creatures.Count} creatures:");
        foreach (var creature in creatures) Console.WriteLine($"  {creature.name}: {creature.GetComponent<Character>().m_name}");

        // Every public property is read with a null target, so each must be static and hold a
        // GameObject. Comparing it with GetPrefab shows that the scene took in that very object,
        // not just its name.
        var effects = typeof(MajesticChickens.Registration.Effect).GetProperties()
            .Select(p => (GameObject)p.GetValue(null)).Where(e => ZNetScene.instance.GetPrefab(e.name) == e).ToList();
        Console.WriteLine($"{effects.Count} effects found by the scene: " + string.Join(", ", effects.Select(e => e.name)));
        var hats = typeof(MajesticChickens.Registration.Object).GetProperties()
            .Select(p => (GameObject)p.GetValue(null)).Where(h => ZNetScene.instance.GetPrefab(h.name) == h).ToList();
        Console.WriteLine($"{hats.Count} hat models found by the scene: " + string.Join(", ", hats.Select(h => h.name)));
    }
}
