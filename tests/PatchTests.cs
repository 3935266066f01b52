using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace MajesticChickens.Tests;

public class PatchTests
{
    public PatchTests() => World.Start();

    /// <summary>
    /// Builds a loose stack whose drop prefab is looked up by name, so it can be put straight into
    /// a container's item list.
    /// </summary>
    private static ItemDrop.ItemData Stack(string name, int amount) =>
        new() { m_dropPrefab = ZNetScene.instance.GetPrefab(name), m_stack = amount };

    /// <summary>
    /// Only the Character flag is set, which is what makes the animal count as tamed here; the
    /// Tameable is returned because the hunger checks live on it.
    /// </summary>
    private static Tameable Tamed(string prefab, float x)
    {
        var animal = World.Spawn(prefab, x);
        animal.GetComponent<Character>().m_tamed = true;
        return animal.GetComponent<Tameable>();
    }

    /// <summary>
    /// Lists the child names under the slot transform, so an empty string means nothing is worn and
    /// two names would mean a hat was not replaced.
    /// </summary>
    private static string Worn(GameObject creature, string slot) =>
        string.Join(",", global::Utils.FindChild(creature.transform, slot).Cast<Transform>().Select(t => t.name));

    [Fact]
    public void StationsCookTheRegisteredPrefabs()
    {
        string Conversions(string station) => string.Join(", ", ZNetScene.instance.GetPrefab(station).GetComponent<CookingStation>()
            .m_conversion.Select(c => $"{c.m_from.name}>{c.m_to.name} {c.m_cookTime}"));

        Assert.Equal("mc_rawchickenmeat>mc_grilledchicken 25", Conversions("piece_cookingstation"));
        Assert.Equal("mc_rawchickenmeat>mc_grilledchicken 25", Conversions("piece_cookingstation_iron"));
        Assert.Equal("mc_uncookedchickennugget>mc_grilledchickennugget 25, mc_uncookedchickenpotpie>mc_chickenpotpie 25",
            Conversions("piece_oven"));
        Assert.Empty(ZNetScene.instance.GetPrefab("fermenter").GetComponent<Fermenter>().m_conversion);
        // Same rather than Equal: the rack must point at the registered prefab itself, not at a
        // copy of it.
        var rack = ZNetScene.instance.GetPrefab("piece_cookingstation").GetComponent<CookingStation>().m_conversion[0];
        Assert.Same(ZNetScene.instance.GetPrefab("mc_grilledchicken"), rack.m_to.gameObject);
    }

    [Fact]
    public void TroughFeedsHungryAnimalsNearbyAtOnceThenEveryTenSeconds()
    {
        // Animals are placed by their distance along x from the trough. 15 m is fed and 16 m is
        // not, so the reach ends between them.
        var x = World.NewPlace();
        var near = Tamed("mc_chicken_white", x + 15f);
        var far = Tamed("mc_chicken_black", x + 16f);
        // The wood must stay at 1 while the seed drops from 3 to 2, so only food is taken and only
        // one item per feeding.
        var (wood, seed) = (Stack("Wood", 1), Stack("mc_seed", 3));
        World.Spawn("mc_trough", x).GetComponent<Container>().GetInventory().GetAllItems().AddRange(new[] { wood, seed });

        // One 0.02 s step is enough for the first feeding, so a new trough feeds before any
        // interval has passed.
        Time.Step(0.02f);
        Assert.False(near.IsHungry());
        Assert.True(far.IsHungry());
        Assert.Equal((1, 2), (wood.m_stack, seed.m_stack));

        // Arrives after the first feeding. It is still hungry at 5 s and fed at 10 s, so the next
        // feeding waits the full ten seconds.
        var late = Tamed("mc_chicken_yellow", x - 5f);
        Time.Step(5f);
        Assert.True(late.IsHungry());
        Time.Step(5f);
        Assert.False(late.IsHungry());
        Assert.Equal(1, seed.m_stack);
    }

    [Fact]
    public void TroughOfAnotherOwnerFeedsNothing()
    {
        var x = World.NewPlace();
        var chicken = Tamed("mc_chicken_white", x + 1f);
        // Owner 2 is not the local owner, so this trough must neither feed the chicken nor take
        // any seed.
        var zdo = new ZDO("mc_trough", new Vector3(x, 0f, 0f)) { m_owner = 2 };
        var seed = Stack("mc_seed", 3);
        ZNetScene.instance.CreateObject(zdo).GetComponent<Container>().GetInventory().GetAllItems().Add(seed);
        Time.Step(0.02f);
        Assert.True(chicken.IsHungry());
        Assert.Equal(3, seed.m_stack);
    }

    [Fact]
    public void ProcreationCountsTheOtherReadyBreeds()
    {
        var x = World.NewPlace();
        var white = ZNetScene.instance.GetPrefab("mc_chicken_white");
        // Counts within 10 m of the white chicken's position; the yellow one at 11 m lies outside.
        int Count(bool procreationOnly) => SpawnSystem.GetNrOfInstances(white, new Vector3(x, 0f, 0f), 10f, false, procreationOnly);
        void Ready(string breed) => World.Spawn(breed, x).GetComponent<Tameable>().OnConsumedItem(null);

        // Feeding through OnConsumedItem(null) is what makes a chicken ready.
        Ready("mc_chicken_white");
        var before = Count(true);
        Ready("mc_chicken_black");
        Ready("mc_chicken_yellow");
        Ready("mc_chicken_cosmic");
        World.Spawn("mc_chicken_black", x);
        World.Spawn("mc_chicken_yellow", x + 11f).GetComponent<Tameable>().OnConsumedItem(null);
        // Three more ready chickens in range raise the count by only two, so one of those breeds
        // is not counted with the white one. The unfed black one adds nothing.
        Assert.Equal(before + 2, Count(true));
        // Without the procreation flag only the white one is counted.
        Assert.Equal(1, Count(false));
    }

    [Fact]
    public void EggsTakeTheLevelOfTheNearestChickenWithinThreeMeters()
    {
        var x = World.NewPlace();
        // The neck is the nearest creature to x, yet the egg at x takes level 2 from the white
        // chicken, so necks are never used.
        World.Spawn("mc_neck_cosmic", x + 0.5f).GetComponent<Character>().m_level = 5;
        World.Spawn("mc_chicken_white", x + 1f).GetComponent<Character>().m_level = 2;
        World.Spawn("mc_chicken_cosmic", x + 2.5f).GetComponent<Character>().m_level = 3;

        (int quality, int saved) Egg(float at)
        {
            var egg = World.Spawn("mc_egg_fire", at);
            return (egg.GetComponent<ItemDrop>().m_itemData.m_quality, egg.GetComponent<ZNetView>().GetZDO().GetInt("quality"));
        }

        Assert.Equal((2, 2), Egg(x));
        // At x+4 the white chicken is 3 m away and the cosmic one 1.5 m, so the cosmic chicken's
        // level 3 wins.
        Assert.Equal((3, 3), Egg(x + 4f));
        // The nearest chicken is 3.5 m away: the item keeps quality 1 and no quality is written to
        // the ZDO.
        Assert.Equal((1, 0), Egg(x + 6f));

        // An egg recreated from a stored ZDO keeps its saved quality 4, even with a level 2
        // chicken 1 m away.
        var loaded = new ZDO("mc_egg_fire", new Vector3(x, 0f, 0f));
        loaded.Set("quality", 4);
        ZNetScene.instance.CreateObject(loaded);
        Assert.Equal(4, loaded.GetInt("quality"));
    }

    [Fact]
    public void ProcreationWithoutValidNetworkViewIsNeverDue()
    {
        var procreation = World.Spawn("mc_chicken_white", World.NewPlace()).GetComponent<Procreation>();
        var zdo = procreation.m_nview.m_zdo;
        // With the ZDO taken away IsDue must return false rather than fail. With it restored the
        // same chicken is due.
        procreation.m_nview.m_zdo = null;
        Assert.False(procreation.IsDue());
        procreation.m_nview.m_zdo = zdo;
        Assert.True(procreation.IsDue());
    }

    [Fact]
    public void SeedBagMakesCommandableListedCreaturesWithinFiveMetersFollowOrStop()
    {
        var x = World.NewPlace();
        var player = World.Spawn("Player", x).GetComponent<Player>();
        Player.m_localPlayer = player;
        player.m_rightItem = World.Item("mc_chicken_seedbag");
        // 5 m is still inside the reach, while the neck at 6 m is not.
        var chicken = World.Spawn("mc_chicken_white", x + 5f).GetComponent<MonsterAI>();
        // The game's own Hen is a listed creature and follows too.
        var hen = World.Spawn("Hen", x - 2f).GetComponent<MonsterAI>();
        var far = World.Spawn("mc_neck_cosmic", x + 6f).GetComponent<MonsterAI>();
        var chick = World.Spawn("mc_chick_white", x + 1f).GetComponent<MonsterAI>();
        // Commandable but not listed, so the chick must not follow.
        chick.GetComponent<Tameable>().m_commandable = true;

        Assert.Contains("The creatures Follow you", World.Capture(() => player.StartAttack(null, false)).output);
        Assert.Same(player.gameObject, chicken.m_follow);
        Assert.Same(player.gameObject, hen.m_follow);
        Assert.Null(far.m_follow);
        Assert.Null(chick.m_follow);
        // Only the owner writes the follower's name into the ZDO. Stopping writes an empty string.
        Assert.Equal("Stranger", chicken.GetComponent<ZNetView>().GetZDO().GetString("follow"));

        Assert.Contains("The creatures stop following you", World.Capture(() => player.StartAttack(null, true)).output);
        Assert.Null(chicken.m_follow);
        Assert.Equal("", chicken.GetComponent<ZNetView>().GetZDO().GetString("follow"));
        // The setting also reaches the game's own prefabs, such as the boar.
        Assert.True(ZNetScene.instance.GetPrefab("Boar").GetComponent<Tameable>().m_commandable);
    }

    [Fact]
    public void SeedBagIgnoresOtherWeaponsOtherHumanoidsAndUncommandableCreatures()
    {
        var x = World.NewPlace();
        var player = World.Spawn("Player", x).GetComponent<Player>();
        var other = World.Spawn("Player", x + 1f).GetComponent<Player>();
        Player.m_localPlayer = player;
        (player.m_rightItem, other.m_rightItem) = (World.Item("mc_seed"), World.Item("mc_chicken_seedbag"));
        var chicken = World.Spawn("mc_chicken_black", x + 2f).GetComponent<MonsterAI>();
        var uncommandable = World.Spawn("mc_chicken_yellow", x + 2f).GetComponent<MonsterAI>();
        uncommandable.GetComponent<Tameable>().m_commandable = false;

        Assert.Equal("", World.Capture(() =>
        {
            player.StartAttack(null, false);
            // Neither a player holding another item nor a humanoid other than the local player may
            // give an order.
            other.StartAttack(null, false);
        }).output);
        Assert.Null(chicken.m_follow);

        // Under another owner the chicken still follows locally, but its ZDO is left untouched.
        chicken.GetComponent<ZNetView>().GetZDO().m_owner = 2;
        player.m_rightItem = World.Item("mc_chicken_seedbag");
        player.StartAttack(null, false);
        Assert.Same(player.gameObject, chicken.m_follow);
        Assert.Equal("", chicken.GetComponent<ZNetView>().GetZDO().GetString("follow"));
        Assert.Null(uncommandable.m_follow);
    }

    [Fact]
    public void HatIsWornUnderCookieHatAndAgainWhenRecreatedFromItsZDO()
    {
        var chicken = World.Spawn("mc_chicken_white", World.NewPlace());
        var tameable = chicken.GetComponent<Tameable>();
        Assert.True(tameable.UseItem(null, World.Item("mc_chicken_bronze_hat")));
        // The later hat replaces the earlier one, so only one model hangs under the slot.
        Assert.True(tameable.UseItem(null, World.Item("mc_chicken_yulec_hat")));
        Time.Step(0.02f);
        Assert.Equal("chickenyulechat(Clone)", Worn(chicken, "Cookie_Hat"));

        var zdo = chicken.GetComponent<ZNetView>().GetZDO();
        // The ZDO keeps the prefab name without "(Clone)", and recreating the object from it puts
        // the same model back.
        Assert.Equal("chickenyulechat", zdo.GetString("Cookie_Hat"));
        Assert.Equal("chickenyulechat(Clone)", Worn(ZNetScene.instance.CreateObject(zdo), "Cookie_Hat"));
    }

    [Fact]
    public void OtherCreaturesAndItemsGetTheGamesOwnUseItem()
    {
        var x = World.NewPlace();
        var chick = World.Spawn("mc_chick_white", x);
        var chicken = World.Spawn("mc_chicken_black", x);
        // Chicks cannot wear hats and seed is not wearable, so both calls fall through to the
        // game's UseItem and store nothing.
        Assert.False(chick.GetComponent<Tameable>().UseItem(null, World.Item("mc_chicken_iron_hat")));
        Assert.False(chicken.GetComponent<Tameable>().UseItem(null, World.Item("mc_seed")));
        Assert.Equal("", chick.GetComponent<ZNetView>().GetZDO().GetString("Cookie_Hat"));
        Assert.Equal("", Worn(chicken, "Cookie_Hat"));
    }

    [Fact]
    public void OtherCallersAddWearersAndItemsForTheOtherSlots()
    {
        Patches.Hat.AddWearableCreature("mc_chick_black");
        Patches.Hat.AddFeetItem("mc_egg_frost", "chickenironhat");
        var chick = World.Spawn("mc_chick_black", World.NewPlace());
        // The test adds the feet slot transform to the chick itself.
        new GameObject("Cookie_Feet").transform.parent = chick.transform;
        Assert.True(chick.GetComponent<Tameable>().UseItem(null, World.Item("mc_egg_frost")));
        Assert.Equal("chickenironhat", chick.GetComponent<ZNetView>().GetZDO().GetString("Cookie_Feet"));
        Assert.Equal("chickenironhat(Clone)", Worn(chick, "Cookie_Feet"));
    }

    [Fact]
    public void BundleSoundsPlayThroughTheFirstSfxGroup()
    {
        var sources = ItemManager.PrefabManager.RegisterAssetBundle("mc_bundle").LoadAllAssets<GameObject>()
            .SelectMany(p => p.GetComponentsInChildren<AudioSource>(true)).ToList();
        var audio = new GameObject("_AudioMan").AddComponent<AudioMan>();
        // All 19 bundle sources must already point at the first SFX group of the master mixer.
        var sfx = audio.m_masterMixer.FindMatchingGroups("SFX")[0];
        Assert.Equal(19, sources.Count);
        Assert.All(sources, s => Assert.Same(sfx, s.outputAudioMixerGroup));

        // A new AudioMan whose mixer has no SFX group must leave the routing that was set before
        // unchanged.
        audio.m_masterMixer = new UnityEngine.Audio.AudioMixer("Master", "Music");
        Object.Instantiate(audio.gameObject);
        Assert.All(sources, s => Assert.Same(sfx, s.outputAudioMixerGroup));
    }

    [Fact]
    public void LogDropsPlatformUserIdMessagesAndKeepsTheRest()
    {
        var output = World.Capture(() =>
        {
            Debug.Log("PlatformUserID: 76561198000000000");
            Debug.Log("kept");
            Debug.Log(null);
        }).output;
        // Only the PlatformUserID line is dropped; a null message still prints as "Null".
        Assert.Equal($"kept{Environment.NewLine}Null{Environment.NewLine}", output);
    }
}
