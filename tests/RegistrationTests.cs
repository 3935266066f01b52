using System.Linq;
using MajesticChickens.Registration;
using Xunit;

namespace MajesticChickens.Tests;

public class RegistrationTests
{
    /// <summary>
    /// Order matters: only the first seven have spawners, and the spawner check sorts by this list.
    /// </summary>
    private static readonly string[] Creatures =
    {
        "mc_chicken_white", "mc_chicken_black", "mc_chicken_yellow", "mc_chicken_cosmic",
        "mc_chick_white", "mc_chick_black", "mc_chick_yellow", "mc_neck_cosmic"
    };

    public RegistrationTests() => World.Start();

    private static string Recipe(string item)
    {
        // Single fails if an item has no recipe or more than one.
        var recipe = ObjectDB.instance.m_recipes.Single(r => r.m_item.name == item);
        return $"{recipe.m_craftingStation.m_name} {recipe.m_minStationLevel}: {recipe.m_amount} {item} from " +
               string.Join(", ", recipe.m_resources.Select(r => $"{r.m_amount} {r.m_resItem.name}"));
    }

    [Fact]
    public void ItemsAreInObjectDBWithTheirRecipes()
    {
        // Every static property of Item is read by reflection, so adding an item changes the 33.
        var items = typeof(Item).GetProperties().Select(p => ((ItemManager.Item)p.GetValue(null)).Prefab).ToList();
        Assert.Equal(33, items.Count);
        Assert.All(items, i => Assert.Same(i, ObjectDB.instance.GetItemPrefab(i.name)));
        var egg = ObjectDB.instance.GetItemPrefab("mc_boiledegg").GetComponent<ItemDrop>().m_itemData.m_shared;
        Assert.Equal(("Boiled Egg", "A tasty boiled egg"), (egg.m_name, egg.m_description));

        Assert.Equal("$piece_cauldron 1: 1 mc_boiledegg from 1 mc_rawegg", Recipe("mc_boiledegg"));
        Assert.Equal("$piece_workbench 1: 5 mc_seed from 1 BeechSeeds", Recipe("mc_seed"));
        Assert.Equal("$piece_workbench 1: 20 mc_cosmicseed from 10 mc_seed, 25 Raspberry, 25 Blueberries", Recipe("mc_cosmicseed"));
        Assert.Equal("$piece_cauldron 4: 1 mc_uncookedchickenpotpie from 2 mc_rawchickenmeat, 2 mc_rawegg, 4 BarleyFlour, 3 Honey",
            Recipe("mc_uncookedchickenpotpie"));

        // Items that are only cooked or dropped. Every other item must have exactly one recipe, so
        // a new item needs a recipe or an entry here.
        var uncrafted = new[]
        {
            "mc_rawchickenmeat", "mc_rawegg", "mc_grilledchicken", "mc_grilledchickennugget", "mc_chickenpotpie",
            "mc_fertilizedegg_yellow", "mc_fertilizedegg_white", "mc_fertilizedegg_black", "mc_fertilizedegg_cosmic"
        };
        Assert.Equal(items.Select(i => i.name).Except(uncrafted).OrderBy(n => n),
            ObjectDB.instance.m_recipes.Select(r => r.m_item.name).OrderBy(n => n));
    }

    [Fact]
    public void BuildPiecesCanBeBuilt()
    {
        var hammer = ZNetScene.instance.GetPrefab("_HammerPieceTable").GetComponent<PieceTable>().m_pieces;
        Assert.Equal(new[] { "mc_hen", "mc_coop", "mc_trough" }, hammer.Select(p => p.name));
        // Index 2 relies on the order hen, coop, trough checked just above.
        var trough = hammer[2].GetComponent<Piece>();
        Assert.Equal(("Trough", "A trough for animals", Piece.PieceCategory.Misc, "$piece_workbench"),
            (trough.m_name, trough.m_description, trough.m_category, trough.m_craftingStation.m_name));
        Assert.Equal(new[] { "10 FineWood True", "2 Stone True" }, trough.m_resources.Select(r => $"{r.m_amount} {r.m_resItem.name} {r.m_recover}"));
        Assert.Equal("Hen Hut", hammer[0].GetComponent<Piece>().m_name);
    }

    [Fact]
    public void CreaturesAreTameableEatTheirFoodDropAndSpawnAsSet()
    {
        string Foods(string creature) =>
            string.Join(",", ZNetScene.instance.GetPrefab(creature).GetComponent<MonsterAI>().m_consumeItems.Select(i => i.name));
        string Drops(string creature) => string.Join(", ", ZNetScene.instance.GetPrefab(creature).GetComponent<CharacterDrop>().m_drops
            .Select(d => $"{d.m_amountMin}-{d.m_amountMax} {d.m_prefab.name} {d.m_chance * 100}"));

        foreach (var creature in Creatures)
        {
            var prefab = ZNetScene.instance.GetPrefab(creature);
            Assert.NotNull(prefab.GetComponent<Tameable>());
            Assert.Equal(Character.Faction.ForestMonsters, prefab.GetComponent<Character>().m_faction);
        }
        Assert.Equal("mc_seed,CarrotSeeds,OnionSeeds,TurnipSeeds,Blueberries,Raspberry,Dandelion", Foods("mc_chick_yellow"));
        Assert.Equal("mc_cosmicseed", Foods("mc_neck_cosmic"));
        Assert.Equal("2-2 Feathers 100, 1-1 mc_rawchickenmeat 100", Drops("mc_chicken_cosmic"));
        Assert.Equal("", Drops("mc_chick_white"));

        var spawners = ZNetScene.instance.GetComponent<SpawnSystemList>().m_spawners;
        Assert.Equal(Creatures.Take(7), spawners.Select(s => s.m_name).OrderBy(n => System.Array.IndexOf(Creatures, n)));
        string Spawn(string creature) => spawners.Where(s => s.m_name == creature).Select(s =>
            $"{s.m_biome} {string.Join(",", s.m_requiredEnvironments)} {s.m_minAltitude}-{s.m_maxAltitude} " +
            $"group {s.m_groupSizeMin}-{s.m_groupSizeMax} every {s.m_spawnInterval} chance {s.m_spawnChance} max {s.m_maxSpawned}").Single();
        Assert.Equal("Meadows Clear 5-1000 group 1-2 every 600 chance 15 max 4", Spawn("mc_chicken_white"));
        Assert.Equal("Meadows Clear 5-1000 group 1-1 every 1200 chance 1 max 1", Spawn("mc_chicken_cosmic"));
        Assert.Equal("Meadows Clear 5-1000 group 1-2 every 600 chance 15 max 1", Spawn("mc_chick_black"));
    }

    [Fact]
    public void CreatureSettingsAreSyncedEntriesWrittenOntoTheirPrefabs()
    {
        var file = MajesticChickensPlugin.context.Config;
        string Settings(UnityEngine.GameObject creature)
        {
            var (humanoid, tameable) = (creature.GetComponent<Humanoid>(), creature.GetComponent<Tameable>());
            return $"{humanoid.m_health} {humanoid.m_runSpeed} {tameable.m_fedDuration} {tameable.m_tamingTime}";
        }

        foreach (var creature in Creatures.Select(ZNetScene.instance.GetPrefab))
        {
            var section = creature.GetComponent<Character>().m_name;
            // Binding the same section and key returns the existing entry and ignores the default
            // 0.
            var health = file.Bind(section, "Health", 0, "");
            Assert.Equal(health.Value, creature.GetComponent<Humanoid>().m_health);
            Assert.EndsWith("[Synced with Server]", health.Description.Description);
        }
        Assert.Equal("10 7 600 1800", Settings(ZNetScene.instance.GetPrefab("mc_chicken_yellow")));
        Assert.Equal("100 5 600 1800", Settings(ZNetScene.instance.GetPrefab("mc_neck_cosmic")));
        // The chick has no feeding or taming time.
        Assert.Equal("10 3 0 0", Settings(ZNetScene.instance.GetPrefab("mc_chick_black")));

        Config.CreatureHealthChickenWhite.Value = 20;
        Config.CreatureRunSpeedChickenWhite.Value = 8f;
        Config.CreatureFeedingTimeChickenWhite.Value = 300;
        Config.CreatureTamingTimeChickenWhite.Value = 900;
        // The config is shared by all tests, so the defaults are put back even when the assertion
        // fails.
        try
        {
            // New values reach a freshly spawned creature, not only the prefab.
            Assert.Equal("20 8 300 900", Settings(World.Spawn("mc_chicken_white", World.NewPlace())));
        }
        finally
        {
            Config.CreatureHealthChickenWhite.Value = 10;
            Config.CreatureRunSpeedChickenWhite.Value = 7f;
            Config.CreatureFeedingTimeChickenWhite.Value = 600;
            Config.CreatureTamingTimeChickenWhite.Value = 1800;
        }
    }
}
