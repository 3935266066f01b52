/*
 * Creates each custom item of the mod through ItemManager from one asset bundle and keeps each as
 * a static property. RegisterAll runs the category registrars in a fixed order and then
 * SetupConversions. SetupConversions reads the prefabs those registrars loaded and fills the rack
 * and oven maps from raw input to cooked output. Recipes name their ingredients by prefab name
 * string, mixing vanilla items with this mod's own mc_ items, so one item's recipe can name
 * another item registered here. The properties hold null until RegisterAll has run.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;

namespace MajesticChickens.Registration;

public static class Item
{
    /// <summary>
    /// Each property is set once by its category registrar; the null! initializer only silences
    /// nullable warnings, so reading a property before RegisterAll yields null.
    /// </summary>
    public static ItemManager.Item BoiledEgg { get; private set; } = null!;
    public static ItemManager.Item GrilledChicken { get; private set; } = null!;
    public static ItemManager.Item GrilledChickenDrums { get; private set; } = null!;
    public static ItemManager.Item GrilledChickenwings { get; private set; } = null!;
    public static ItemManager.Item GrilledChickenNugget { get; private set; } = null!;
    public static ItemManager.Item GrilledChickenBurger { get; private set; } = null!;
    public static ItemManager.Item ChickenCreamy { get; private set; } = null!;
    public static ItemManager.Item ChickenMushroom { get; private set; } = null!;
    public static ItemManager.Item ChickenTurnip { get; private set; } = null!;
    public static ItemManager.Item ChickenChili { get; private set; } = null!;
    public static ItemManager.Item ChickenOnion { get; private set; } = null!;
    public static ItemManager.Item ChickenPotPie { get; private set; } = null!;
    public static ItemManager.Item UncookedChickenNugget { get; private set; } = null!;
    public static ItemManager.Item UncookedChickenPotPie { get; private set; } = null!;
    public static ItemManager.Item RawChickenMeat { get; private set; } = null!;
    public static ItemManager.Item RawEgg { get; private set; } = null!;
    public static ItemManager.Item ChickenBronzeHat { get; private set; } = null!;
    public static ItemManager.Item ChickenFishingHat { get; private set; } = null!;
    public static ItemManager.Item ChickenDvergerHat { get; private set; } = null!;
    public static ItemManager.Item ChickenIronHat { get; private set; } = null!;
    public static ItemManager.Item ChickenYuleHat { get; private set; } = null!;
    public static ItemManager.Item ChickenYulecHat { get; private set; } = null!;
    public static ItemManager.Item FertilizedEggYellow { get; private set; } = null!;
    public static ItemManager.Item FertilizedEggWhite { get; private set; } = null!;
    public static ItemManager.Item FertilizedEggBlack { get; private set; } = null!;
    public static ItemManager.Item FertilizedEggCosmic { get; private set; } = null!;

    public static ItemManager.Item EggFire { get; private set; } = null!;
    public static ItemManager.Item EggFrost { get; private set; } = null!;
    public static ItemManager.Item EggLightning { get; private set; } = null!;
    public static ItemManager.Item EggPoison { get; private set; } = null!;
    public static ItemManager.Item Seed { get; private set; } = null!;
    public static ItemManager.Item CosmicSeed { get; private set; } = null!;
    public static ItemManager.Item ChickenSeedBag { get; private set; } = null!;


    /// <summary>
    /// Maps an input prefab to the prefab it becomes on a cooking rack; SetupConversions fills it
    /// with the raw chicken to grilled chicken pair.
    /// </summary>
    internal static Dictionary<GameObject, GameObject> Racks = new();
    /// <summary>
    /// Same input-to-output shape as Racks, holding the uncooked nugget and uncooked pot pie pairs
    /// for oven cooking.
    /// </summary>
    internal static Dictionary<GameObject, GameObject> Ovens = new();
    /// <summary>
    /// Fermenter map with the same input-to-output shape as Racks and Ovens.
    /// </summary>
    internal static Dictionary<GameObject, GameObject> Fermenters = new();

    /// <summary>
    /// bundleName is passed through to every ItemManager.Item constructor. SetupConversions must
    /// come last because it reads Prefab from items created by the earlier calls. A second call
    /// would make Dictionary.Add throw on rack and oven keys that are already present.
    /// </summary>
    public static void RegisterAll(string bundleName)
    {
        RegisterRawFood(bundleName);
        RegisterCookedFood(bundleName);
        RegisterChickenHats(bundleName);
        RegisterFertilizedEggs(bundleName);
        RegisterEggBombs(bundleName);
        RegisterSeeds(bundleName);
        
        SetupConversions();
    }

    /// <summary>
    /// Registers the base ingredients. Raw chicken and raw egg get only names and descriptions,
    /// with no crafting recipe here, while the two uncooked dishes are crafted from them.
    /// </summary>
    private static void RegisterRawFood(string bundleName)
    {
        // The third constructor argument is the folder inside the bundle; every item in this class
        // uses "assets".
        RawChickenMeat = new ItemManager.Item(bundleName, "mc_rawchickenmeat", "assets");
        RawChickenMeat.Name.English("Raw Chicken");
        RawChickenMeat.Description.English("A whole raw chicken");

        RawEgg = new ItemManager.Item(bundleName, "mc_rawegg", "assets");
        RawEgg.Name.English("Raw Egg");
        RawEgg.Description.English("A raw egg.");

        // Raw processed foods
        UncookedChickenNugget = new ItemManager.Item(bundleName, "mc_uncookedchickennugget", "assets");
        UncookedChickenNugget.Name.English("Uncooked Chicken Nugget");
        UncookedChickenNugget.Description.English("Uncooked chicken nugget");
        // A level-1 workbench yields 2 per craft: 1 raw chicken, 1 raw egg and 1 barley flour
        // become 2 uncooked nuggets, which the Ovens entry later maps to grilled nuggets.
        UncookedChickenNugget.Crafting.Add(ItemManager.CraftingTable.Workbench, 1);
        UncookedChickenNugget.RequiredItems.Add("mc_rawchickenmeat", 1);
        UncookedChickenNugget.RequiredItems.Add("mc_rawegg", 1);
        UncookedChickenNugget.RequiredItems.Add("BarleyFlour", 1);
        UncookedChickenNugget.CraftAmount = 2;
        // Only the recipe is offered for configuration, while the cooked foods below use Full.
        UncookedChickenNugget.Configurable = ItemManager.Configurability.Recipe;

        UncookedChickenPotPie = new ItemManager.Item(bundleName, "mc_uncookedchickenpotpie", "assets");
        UncookedChickenPotPie.Name.English("Uncooked Chicken Pot Pie");
        UncookedChickenPotPie.Description.English("A uncooked chicken pot pie");
        // Needs a level-4 cauldron; one craft consumes 2 raw chicken, 2 raw eggs, 4 barley flour
        // and 3 honey for a single uncooked pie.
        UncookedChickenPotPie.Crafting.Add(ItemManager.CraftingTable.Cauldron, 4);
        UncookedChickenPotPie.RequiredItems.Add("mc_rawchickenmeat", 2);
        UncookedChickenPotPie.RequiredItems.Add("mc_rawegg", 2);
        UncookedChickenPotPie.RequiredItems.Add("BarleyFlour", 4);
        UncookedChickenPotPie.RequiredItems.Add("Honey", 3);
        UncookedChickenPotPie.CraftAmount = 1;
        UncookedChickenPotPie.Configurable = ItemManager.Configurability.Recipe;
    }

    /// <summary>
    /// Registers finished foods. Most get a crafting station, but GrilledChicken,
    /// GrilledChickenNugget and ChickenPotPie get none and are reached through the rack and oven
    /// maps built in SetupConversions.
    /// </summary>
    private static void RegisterCookedFood(string bundleName)
    {
        // A level-1 cauldron turns one raw egg into one boiled egg, which the burger recipe below
        // consumes.
        BoiledEgg = new ItemManager.Item(bundleName, "mc_boiledegg", "assets");
        BoiledEgg.Name.English("Boiled Egg");
        BoiledEgg.Description.English("A tasty boiled egg");
        BoiledEgg.Crafting.Add(ItemManager.CraftingTable.Cauldron, 1);
        BoiledEgg.RequiredItems.Add("mc_rawegg", 1);
        BoiledEgg.CraftAmount = 1;
        BoiledEgg.Configurable = ItemManager.Configurability.Full;
        
        // Cooked Meat items (including rack-crafted GrilledChicken)
        GrilledChicken = new ItemManager.Item(bundleName, "mc_grilledchicken", "assets");
        GrilledChicken.Name.English("Grilled Chicken");
        GrilledChicken.Description.English("A crispy grilled chicken");
        // No crafting station is added for this item; raw chicken reaches it through the Racks
        // entry added in SetupConversions.
        GrilledChicken.RequiredItems.Add("mc_rawchickenmeat", 1);
        GrilledChicken.CraftAmount = 1;
        GrilledChicken.Configurable = ItemManager.Configurability.Full;

        GrilledChickenDrums = new ItemManager.Item(bundleName, "mc_grilledchickendrums", "assets");
        GrilledChickenDrums.Name.English("Grilled Chicken Drums");
        GrilledChickenDrums.Description.English("Grilled chicken drums");
        // A level-2 workbench splits one grilled chicken into 2 drums; the wings below use the
        // same one-to-two ratio.
        GrilledChickenDrums.Crafting.Add(ItemManager.CraftingTable.Workbench, 2);
        GrilledChickenDrums.RequiredItems.Add("mc_grilledchicken", 1);
        GrilledChickenDrums.CraftAmount = 2;
        GrilledChickenDrums.Configurable = ItemManager.Configurability.Full;
        
        GrilledChickenwings = new ItemManager.Item(bundleName, "mc_grilledchickenwings", "assets");
        GrilledChickenwings.Name.English("Grilled Chicken Wings");
        GrilledChickenwings.Description.English("Grilled chicken wings");
        GrilledChickenwings.Crafting.Add(ItemManager.CraftingTable.Workbench, 2);
        GrilledChickenwings.RequiredItems.Add("mc_grilledchicken", 1);
        GrilledChickenwings.CraftAmount = 2;
        GrilledChickenwings.Configurable = ItemManager.Configurability.Full;
        
        // Oven-cooked uncooked items
        GrilledChickenNugget = new ItemManager.Item(bundleName, "mc_grilledchickennugget", "assets");
        GrilledChickenNugget.Name.English("Grilled Chicken Nugget");
        GrilledChickenNugget.Description.English("Grilled chicken nugget");
        // No station is added here; the item is produced through the Ovens entry keyed by the
        // uncooked nugget prefab.
        GrilledChickenNugget.RequiredItems.Add("mc_uncookedchickennugget", 2);
        GrilledChickenNugget.CraftAmount = 2;
        GrilledChickenNugget.Configurable = ItemManager.Configurability.Full;

        GrilledChickenBurger = new ItemManager.Item(bundleName, "mc_grilledchickenburger", "assets");
        GrilledChickenBurger.Name.English("Grilled Chicken Burger");
        GrilledChickenBurger.Description.English("Grilled chicken burger");
        // A level-4 workbench joins two chains, grilled chicken from the rack and boiled egg from
        // the cauldron, with 2 onions and 1 bread for one burger.
        GrilledChickenBurger.Crafting.Add(ItemManager.CraftingTable.Workbench, 4);
        GrilledChickenBurger.RequiredItems.Add("mc_grilledchicken", 1);
        GrilledChickenBurger.RequiredItems.Add("mc_boiledegg", 1);
        GrilledChickenBurger.RequiredItems.Add("Onion", 2);
        GrilledChickenBurger.RequiredItems.Add("Bread", 1);
        GrilledChickenBurger.CraftAmount = 1;
        GrilledChickenBurger.Configurable = ItemManager.Configurability.Full;

        ChickenPotPie = new ItemManager.Item(bundleName, "mc_chickenpotpie", "assets");
        ChickenPotPie.Name.English("Chicken Pot Pie");
        ChickenPotPie.Description.English("A chicken pot pie");
        // No station is added here; the pie is produced through the Ovens entry keyed by the
        // uncooked pot pie prefab.
        ChickenPotPie.RequiredItems.Add("mc_uncookedchickenpotpie", 1);
        ChickenPotPie.CraftAmount = 1;
        ChickenPotPie.Configurable = ItemManager.Configurability.Full;

        // Soups
        ChickenCreamy = new ItemManager.Item(bundleName, "mc_chickencreamy", "assets");
        ChickenCreamy.Name.English("Creamy Chicken Soup");
        ChickenCreamy.Description.English("A warming creamy chicken soup");
        ChickenCreamy.Crafting.Add(ItemManager.CraftingTable.Cauldron, 1);
        ChickenCreamy.RequiredItems.Add("mc_rawchickenmeat", 1);
        ChickenCreamy.RequiredItems.Add("mc_rawegg", 1);
        ChickenCreamy.RequiredItems.Add("Carrot", 2);
        ChickenCreamy.RequiredItems.Add("NeckTail", 1);
        ChickenCreamy.CraftAmount = 1;
        ChickenCreamy.Configurable = ItemManager.Configurability.Full;
        
        ChickenMushroom = new ItemManager.Item(bundleName, "mc_chickenmushroom", "assets");
        ChickenMushroom.Name.English("Chicken & Mushroom Soup");
        ChickenMushroom.Description.English("A warming chicken & mushroom soup");
        ChickenMushroom.Crafting.Add(ItemManager.CraftingTable.Cauldron, 1);
        ChickenMushroom.RequiredItems.Add("mc_rawchickenmeat", 1);
        ChickenMushroom.RequiredItems.Add("mc_rawegg", 1);
        ChickenMushroom.RequiredItems.Add("MushroomYellow", 2);
        ChickenMushroom.RequiredItems.Add("Dandelion", 1);
        ChickenMushroom.CraftAmount = 1;
        ChickenMushroom.Configurable = ItemManager.Configurability.Full;
        
        ChickenTurnip = new ItemManager.Item(bundleName, "mc_chickenturnip", "assets");
        ChickenTurnip.Name.English("Chicken & Turnip Soup");
        ChickenTurnip.Description.English("A warming chicken & turnip soup");
        ChickenTurnip.Crafting.Add(ItemManager.CraftingTable.Cauldron, 2);
        ChickenTurnip.RequiredItems.Add("mc_rawchickenmeat", 1);
        ChickenTurnip.RequiredItems.Add("mc_rawegg", 1);
        ChickenTurnip.RequiredItems.Add("Turnip", 2);
        ChickenTurnip.RequiredItems.Add("Entrails", 1);
        ChickenTurnip.CraftAmount = 1;
        ChickenTurnip.Configurable = ItemManager.Configurability.Full;
        
        ChickenChili = new ItemManager.Item(bundleName, "mc_chickenchili", "assets");
        ChickenChili.Name.English("Chicken & Chili Soup");
        ChickenChili.Description.English("A warming chicken & chili soup");
        ChickenChili.Crafting.Add(ItemManager.CraftingTable.Cauldron, 3);
        ChickenChili.RequiredItems.Add("mc_rawchickenmeat", 1);
        ChickenChili.RequiredItems.Add("mc_rawegg", 1);
        ChickenChili.RequiredItems.Add("Onion", 3);
        ChickenChili.RequiredItems.Add("WolfMeat", 1);
        ChickenChili.CraftAmount = 1;
        ChickenChili.Configurable = ItemManager.Configurability.Full;

        // The prefab name mc_chickenonionsoup differs from the property name ChickenOnion, so any
        // recipe that wants this soup must name the prefab.
        ChickenOnion = new ItemManager.Item(bundleName, "mc_chickenonionsoup", "assets");
        ChickenOnion.Name.English("Chicken & Onion Soup");
        ChickenOnion.Description.English("A warming chicken & onion soup");
        ChickenOnion.Crafting.Add(ItemManager.CraftingTable.Cauldron, 3);
        ChickenOnion.RequiredItems.Add("mc_rawchickenmeat", 1);
        ChickenOnion.RequiredItems.Add("mc_rawegg", 1);
        ChickenOnion.RequiredItems.Add("Onion", 3);
        ChickenOnion.RequiredItems.Add("Mushroom", 1);
        ChickenOnion.CraftAmount = 1;
        ChickenOnion.Configurable = ItemManager.Configurability.Full;
    }

    /// <summary>
    /// Registers cosmetic hats, each a level-1 workbench recipe that includes 10 feathers and
    /// offers only its recipe for configuration.
    /// </summary>
    private static void RegisterChickenHats(string bundleName)
    {
        // Chicken Hats
        ChickenBronzeHat = new ItemManager.Item(bundleName, "mc_chicken_bronze_hat", "assets");
        ChickenBronzeHat.Name.English("Chicken Bronze Hat");
        ChickenBronzeHat.Description.English("A bronze hat for your chickens!");
        ChickenBronzeHat.Crafting.Add(ItemManager.CraftingTable.Workbench, 1);
        ChickenBronzeHat.RequiredItems.Add("Bronze", 1);
        ChickenBronzeHat.RequiredItems.Add("BronzeNails", 5);
        ChickenBronzeHat.RequiredItems.Add("Feathers", 10);
        ChickenBronzeHat.RequiredItems.Add("TrophyGreydwarfBrute", 1);
        ChickenBronzeHat.CraftAmount = 1;
        ChickenBronzeHat.Configurable = ItemManager.Configurability.Recipe;

        ChickenFishingHat = new ItemManager.Item(bundleName, "mc_chicken_fishing_hat", "assets");
        ChickenFishingHat.Name.English("Chicken Fishing Hat");
        ChickenFishingHat.Description.English("A fishing hat for your chickens!");
        ChickenFishingHat.Crafting.Add(ItemManager.CraftingTable.Workbench, 1);
        ChickenFishingHat.RequiredItems.Add("FishingBait", 5);
        ChickenFishingHat.RequiredItems.Add("LeatherScraps", 5);
        ChickenFishingHat.RequiredItems.Add("Feathers", 10);
        ChickenFishingHat.RequiredItems.Add("TrophySerpent", 1);
        ChickenFishingHat.CraftAmount = 1;
        ChickenFishingHat.Configurable = ItemManager.Configurability.Recipe;

        ChickenDvergerHat = new ItemManager.Item(bundleName, "mc_chicken_dverger_hat", "assets");
        ChickenDvergerHat.Name.English("Chicken Dverger Hat");
        ChickenDvergerHat.Description.English("A dverger hat for your chickens!");
        ChickenDvergerHat.Crafting.Add(ItemManager.CraftingTable.Workbench, 1);
        ChickenDvergerHat.RequiredItems.Add("HelmetDverger", 1);
        ChickenDvergerHat.RequiredItems.Add("Feathers", 10);
        ChickenDvergerHat.CraftAmount = 1;
        ChickenDvergerHat.Configurable = ItemManager.Configurability.Recipe;

        ChickenIronHat = new ItemManager.Item(bundleName, "mc_chicken_iron_hat", "assets");
        ChickenIronHat.Name.English("Chicken Iron Hat");
        ChickenIronHat.Description.English("An iron hat for your chickens!");
        ChickenIronHat.Crafting.Add(ItemManager.CraftingTable.Workbench, 1);
        ChickenIronHat.RequiredItems.Add("Iron", 1);
        ChickenIronHat.RequiredItems.Add("IronNails", 5);
        ChickenIronHat.RequiredItems.Add("Feathers", 10);
        ChickenIronHat.RequiredItems.Add("TrophyDraugrElite", 1);
        ChickenIronHat.CraftAmount = 1;
        ChickenIronHat.Configurable = ItemManager.Configurability.Recipe;

        ChickenYuleHat = new ItemManager.Item(bundleName, "mc_chicken_yule_hat", "assets");
        ChickenYuleHat.Name.English("Chicken Yule Hat");
        ChickenYuleHat.Description.English("A yule hat for your chickens!");
        ChickenYuleHat.Crafting.Add(ItemManager.CraftingTable.Workbench, 1);
        ChickenYuleHat.RequiredItems.Add("HelmetYule", 1);
        ChickenYuleHat.RequiredItems.Add("Feathers", 10);
        ChickenYuleHat.CraftAmount = 1;
        ChickenYuleHat.Configurable = ItemManager.Configurability.Recipe;

        // The cosmic variant adds 20 cosmic seeds, the output of exactly one CosmicSeed craft, and
        // an Eikthyr trophy to the yule helmet; it names mc_cosmicseed, which RegisterSeeds
        // creates later in RegisterAll.
        ChickenYulecHat = new ItemManager.Item(bundleName, "mc_chicken_yulec_hat", "assets");
        ChickenYulecHat.Name.English("Chicken Cosmic Yule Hat");
        ChickenYulecHat.Description.English("A cosmic yule hat for your chickens!");
        ChickenYulecHat.Crafting.Add(ItemManager.CraftingTable.Workbench, 1);
        ChickenYulecHat.RequiredItems.Add("HelmetYule", 1);
        ChickenYulecHat.RequiredItems.Add("Feathers", 10);
        ChickenYulecHat.RequiredItems.Add("mc_cosmicseed", 20);
        ChickenYulecHat.RequiredItems.Add("TrophyEikthyr", 1);
        ChickenYulecHat.CraftAmount = 1;
        ChickenYulecHat.Configurable = ItemManager.Configurability.Recipe;
    }

    /// <summary>
    /// Registers the four fertilized egg colours with names and descriptions only; none gets a
    /// recipe or a Configurable setting here.
    /// </summary>
    private static void RegisterFertilizedEggs(string bundleName)
    {
        FertilizedEggYellow = new ItemManager.Item(bundleName, "mc_fertilizedegg_yellow", "assets");
        FertilizedEggYellow.Name.English("Fertilized Yellow Egg");
        FertilizedEggYellow.Description.English("A yellow fertilized egg, keep it warm to see what comes out");
        
        FertilizedEggWhite = new ItemManager.Item(bundleName, "mc_fertilizedegg_white", "assets");
        FertilizedEggWhite.Name.English("Fertilized White Egg");
        FertilizedEggWhite.Description.English("A white fertilized egg, keep it warm to see what comes out");
        
        FertilizedEggBlack = new ItemManager.Item(bundleName, "mc_fertilizedegg_black", "assets");
        FertilizedEggBlack.Name.English("Fertilized Black Egg");
        FertilizedEggBlack.Description.English("A black fertilized egg, keep it warm to see what comes out");
        
        FertilizedEggCosmic = new ItemManager.Item(bundleName, "mc_fertilizedegg_cosmic", "assets");
        FertilizedEggCosmic.Name.English("Fertilized Cosmic Egg");
        FertilizedEggCosmic.Description.English("A cosmic fertilized egg, keep it warm to see what comes out");
    }

    /// <summary>
    /// Registers four elemental egg items. Each is a level-1 workbench recipe of one raw egg plus
    /// an element material, either 5 resin, 2 freeze glands, 2 crystals or 2 guck, and each yields
    /// one egg.
    /// </summary>
    private static void RegisterEggBombs(string bundleName)
    {
        EggFire = new ItemManager.Item(bundleName, "mc_egg_fire", "assets");
        EggFire.Name.English("Fire Egg Bomb");
        EggFire.Description.English("Raw egg infused with fire element");
        EggFire.Crafting.Add(ItemManager.CraftingTable.Workbench, 1);
        EggFire.RequiredItems.Add("mc_rawegg", 1);
        EggFire.RequiredItems.Add("Resin", 5);
        EggFire.CraftAmount = 1;
        EggFire.Configurable = ItemManager.Configurability.Full;

        EggFrost = new ItemManager.Item(bundleName, "mc_egg_frost", "assets");
        EggFrost.Name.English("Frost Egg Bomb");
        EggFrost.Description.English("Raw egg infused with frost element");
        EggFrost.Crafting.Add(ItemManager.CraftingTable.Workbench, 1);
        EggFrost.RequiredItems.Add("mc_rawegg", 1);
        EggFrost.RequiredItems.Add("FreezeGland", 2);
        EggFrost.CraftAmount = 1;
        EggFrost.Configurable = ItemManager.Configurability.Full;

        EggLightning = new ItemManager.Item(bundleName, "mc_egg_lightning", "assets");
        EggLightning.Name.English("Lightning Egg Bomb");
        EggLightning.Description.English("Raw egg infused with lightning element");
        EggLightning.Crafting.Add(ItemManager.CraftingTable.Workbench, 1);
        EggLightning.RequiredItems.Add("mc_rawegg", 1);
        EggLightning.RequiredItems.Add("Crystal", 2);
        EggLightning.CraftAmount = 1;
        EggLightning.Configurable = ItemManager.Configurability.Full;

        EggPoison = new ItemManager.Item(bundleName, "mc_egg_poison", "assets");
        EggPoison.Name.English("Poison Egg Bomb");
        EggPoison.Description.English("Raw egg infused with poison element");
        EggPoison.Crafting.Add(ItemManager.CraftingTable.Workbench, 1);
        EggPoison.RequiredItems.Add("mc_rawegg", 1);
        EggPoison.RequiredItems.Add("Guck", 2);
        EggPoison.CraftAmount = 1;
        EggPoison.Configurable = ItemManager.Configurability.Full;
    }

    /// <summary>
    /// Registers seeds and the seed bag. One beech seed gives 5 seeds, so the bag's 10 seeds cost 2
    /// beech seeds. A cosmic seed batch of 20 costs another 10 seeds plus 25 raspberries and 25
    /// blueberries.
    /// </summary>
    private static void RegisterSeeds(string bundleName)
    {
        ChickenSeedBag = new ItemManager.Item(bundleName, "mc_chicken_seedbag", "assets");
        ChickenSeedBag.Name.English("Chicken Seed Bag");
        ChickenSeedBag.Description.English(
            "Use this to make wild/tame chickens follow you. Get close and press LMB to follow, MMB to stop follow.");
        ChickenSeedBag.Crafting.Add(ItemManager.CraftingTable.Workbench, 1);
        // The bag names mc_seed, which is created only after the bag, further down this method.
        ChickenSeedBag.RequiredItems.Add("mc_seed", 10);
        ChickenSeedBag.RequiredItems.Add("DeerHide", 10);
        ChickenSeedBag.RequiredItems.Add("LeatherScraps", 5);
        ChickenSeedBag.CraftAmount = 1;
        ChickenSeedBag.Configurable = ItemManager.Configurability.Recipe;

        Seed = new ItemManager.Item(bundleName, "mc_seed", "assets");
        Seed.Name.English("Seed");
        Seed.Description.English("Food for chickens");
        Seed.Crafting.Add(ItemManager.CraftingTable.Workbench, 1);
        Seed.RequiredItems.Add("BeechSeeds", 1);
        Seed.CraftAmount = 5;
        Seed.Configurable = ItemManager.Configurability.Recipe;

        CosmicSeed = new ItemManager.Item(bundleName, "mc_cosmicseed", "assets");
        CosmicSeed.Name.English("Cosmic Seed");
        CosmicSeed.Description.English("Food for the cosmic chicken");
        CosmicSeed.Crafting.Add(ItemManager.CraftingTable.Workbench, 1);
        CosmicSeed.RequiredItems.Add("mc_seed", 10);
        CosmicSeed.RequiredItems.Add("Raspberry", 25);
        CosmicSeed.RequiredItems.Add("Blueberries", 25);
        CosmicSeed.CraftAmount = 20;
        CosmicSeed.Configurable = ItemManager.Configurability.Recipe;
    }
    
    /// <summary>
    /// Each pair is added only when both its input and output prefabs are non-null, so a prefab
    /// absent from the bundle drops that conversion rather than putting a null key into the map.
    /// </summary>
    private static void SetupConversions()
    {
        // Rack conversions: Get prefabs at registration time and store in dictionaries
        if (RawChickenMeat?.Prefab != null && GrilledChicken?.Prefab != null)
            Racks.Add(RawChickenMeat.Prefab, GrilledChicken.Prefab);

        // Oven conversions
        if (UncookedChickenNugget?.Prefab != null && GrilledChickenNugget?.Prefab != null)
            Ovens.Add(UncookedChickenNugget.Prefab, GrilledChickenNugget.Prefab);
        // The pot pie pair is checked on its own, so a missing nugget prefab does not stop the pie
        // entry from being added.
        if (UncookedChickenPotPie?.Prefab != null && ChickenPotPie?.Prefab != null)
            Ovens.Add(UncookedChickenPotPie.Prefab, ChickenPotPie.Prefab);
    }
}
