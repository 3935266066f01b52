// Replacement for the PieceManager library: loads build pieces and prefabs from an embedded
// bundle (through ItemManager's loader), gives each piece its name, description, requirements,
// category and station when ObjectDB starts, and adds it to the hammer's build list. Only the
// members that src/ calls; ConfigurationEnabled and SpecialProperties are kept as set.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PieceManager
{
    public enum CraftingTable
    {
        Workbench
    }

    public enum BuildPieceCategory
    {
        Misc
    }

    public struct SpecialProperties
    {
        public bool NoConfig;
    }

    public class LocalizeKey
    {
        internal string text = "";

        public void English(string text) => this.text = text;
    }

    public class RequiredItemList
    {
        internal readonly List<(string item, int amount, bool recover)> requirements = new();

        public void Add(string item, int amount, bool recover) => requirements.Add((item, amount, recover));
    }

    public class BuildingPieceCategory
    {
        internal BuildPieceCategory category;

        public void Set(BuildPieceCategory category) => this.category = category;
    }

    public class CraftingStationList
    {
        internal CraftingTable table;

        public void Set(CraftingTable table) => this.table = table;
    }

    public class BuildPiece
    {
        private static readonly List<BuildPiece> registeredPieces = new();

        public static bool ConfigurationEnabled = true;

        public readonly LocalizeKey Name = new();
        public readonly LocalizeKey Description = new();
        public readonly RequiredItemList RequiredItems = new();
        public readonly BuildingPieceCategory Category = new();
        public readonly CraftingStationList Crafting = new();
        public SpecialProperties SpecialProperties;

        static BuildPiece() => ItemManager.PrefabManager.Prefix(typeof(ObjectDB), "Awake", typeof(BuildPiece), nameof(AddToHammer));

        public BuildPiece(string assetBundleFileName, string prefabName, string folderName = "assets")
        {
            Prefab = PiecePrefabManager.RegisterPrefab(assetBundleFileName, prefabName, folderName);
            registeredPieces.Add(this);
        }

        public GameObject Prefab { get; }

        private static void AddToHammer()
        {
            var hammer = ZNetScene.instance.GetPrefab("_HammerPieceTable").GetComponent<PieceTable>();
            foreach (var buildPiece in registeredPieces)
            {
                var piece = buildPiece.Prefab.GetComponent<Piece>();
                piece.m_name = buildPiece.Name.text;
                piece.m_description = buildPiece.Description.text;
                piece.m_category = Enum.Parse<Piece.PieceCategory>(buildPiece.Category.category.ToString());
                piece.m_craftingStation = ItemManager.PrefabManager.Station(buildPiece.Crafting.table.ToString());
                piece.m_resources = buildPiece.RequiredItems.requirements
                    .Select(r => new Piece.Requirement { m_resItem = ItemManager.PrefabManager.FindItem(r.item), m_amount = r.amount, m_recover = r.recover })
                    .ToArray();
                hammer.m_pieces.Add(buildPiece.Prefab);
            }
        }
    }

    public static class PiecePrefabManager
    {
        public static GameObject RegisterPrefab(string assetBundleFileName, string prefabName, string folderName = "assets") =>
            ItemManager.PrefabManager.RegisterPrefab(assetBundleFileName, prefabName, folderName);
    }
}
