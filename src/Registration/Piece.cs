/*
 * Registers the mod's three build pieces through PieceManager from the given asset bundle: a hen
 * hut, a coop and a trough. Each goes into the Misc category, is built at the workbench, and has
 * its costs marked recoverable by the third Add argument. RegisterAll creates them in that order.
 * The trough also gets the AutoFeeder component on its prefab, so placed troughs feed nearby tamed
 * animals from their container.
 */
using BepInEx.Configuration;
using MajesticChickens.Patches;
using UnityEngine;

namespace MajesticChickens.Registration;

public static class Piece
{
    public static PieceManager.BuildPiece Hen { get; private set; } = null!;
    public static PieceManager.BuildPiece Coop { get; private set; } = null!;
    public static PieceManager.BuildPiece Trough { get; private set; } = null!;
    
    public static void RegisterAll(string bundleName)
    {
        RegisterHen(bundleName);
        RegisterCoop(bundleName);
        RegisterTrough(bundleName);
    }

    private static void RegisterHen(string bundleName)
    {
        // The static ConfigurationEnabled flag is set again in each registrar, so any one of them
        // run alone still turns on piece configuration.
        PieceManager.BuildPiece.ConfigurationEnabled = true;
        
        Hen = new(bundleName, "mc_hen", "assets");
        Hen.Name.English("Hen Hut");
        Hen.Description.English("Hen to produce Raw Eggs");
        Hen.RequiredItems.Add("Wood", 10, true);
        Hen.RequiredItems.Add("Feathers", 5, true);
        Hen.Category.Set(PieceManager.BuildPieceCategory.Misc);
        Hen.Crafting.Set(PieceManager.CraftingTable.Workbench);
        Hen.SpecialProperties = new PieceManager.SpecialProperties { NoConfig = false };
    }

    private static void RegisterCoop(string bundleName)
    {
        PieceManager.BuildPiece.ConfigurationEnabled = true;
        Coop = new(bundleName, "mc_coop", "assets");
        Coop.Name.English("Chicken Coop");
        Coop.Description.English("Coop to incubate your fertilized eggs");
        Coop.RequiredItems.Add("FineWood", 10, true);
        Coop.RequiredItems.Add("Feathers", 5, true);
        Coop.Category.Set(PieceManager.BuildPieceCategory.Misc);
        Coop.Crafting.Set(PieceManager.CraftingTable.Workbench);
        Coop.SpecialProperties = new PieceManager.SpecialProperties { NoConfig = false };
    }

    private static void RegisterTrough(string bundleName)
    {
        PieceManager.BuildPiece.ConfigurationEnabled = true;
        Trough = new(bundleName, "mc_trough", "assets");
        Trough.Name.English("Trough");
        Trough.Description.English("A trough for animals");
        Trough.RequiredItems.Add("FineWood", 10, true);
        Trough.RequiredItems.Add("Stone", 2, true);
        Trough.Category.Set(PieceManager.BuildPieceCategory.Misc);
        Trough.Crafting.Set(PieceManager.CraftingTable.Workbench);
        Trough.SpecialProperties = new PieceManager.SpecialProperties { NoConfig = false };
        // Added to the prefab, so every placed copy carries it; AutoFeeder then looks for a
        // ZNetView and a Container on this same object.
        AutoFeeder.SetAsAutoFeeder(Trough.Prefab);
    }
}
