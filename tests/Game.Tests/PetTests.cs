// J21, J22: the pet carousel and the pet beside the runner; pet eggs paged, hatched on a timer, fed, upgraded, their food
// shop and details, and the egg dropped after a run; and the branches they rest on: no food in stock, a timer that ends
// while the game is closed, a server model not yet downloaded, the drop's first-egg and chance rules.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Xunit;

public class PetTests
{
    /// <summary>
    /// A is the prefix of every screen path under the UI anchor. Eggs is the egg page's slot
    /// parent, whose children are named by egg number.
    /// </summary>
    const string A = "UI Root/Camera/Anchor/";
    const string Eggs = A + "NewPetUI/itemParent/";

    /// <summary>A game on saved data: "key=value" pairs kept as the game keeps them, "i key=n" lines as written.</summary>
    static GameRun Saved(params string[] pairs) { return new GameRun(before: g => g.Save(pairs)); }

    /// <summary>
    /// All seven stage flags, in order from collected to the second hatch done. Stage(n, Hatched)
    /// saves egg n as fully hatched, and Hatched.Take(4) stops after the first hatch.
    /// </summary>
    static readonly string[] Hatched = { "IsCollected", "Is1Hatching", "Is1HatchEnd", "Is1Hatched", "Is2Hatching", "Is2HatchEnd", "Is2Hatched" };

    /// <summary>The saved flags of an egg's stage, e.g. Stage(1, "IsCollected") for egg 1 collected.</summary>
    static string[] Stage(int egg, params string[] flags) { return flags.Select(f => f + egg + "=1").ToArray(); }

    /// <summary>
    /// A carousel parent or egg slot at local x 0 is the one in the centre.
    /// </summary>
    static float LocalX(GameRun game, string path) { return game.Find(path).transform.localPosition.x; }

    /// <summary>Plays from the menu and steers into the wall in the left lane of the first road: the run ends.</summary>
    static void Die(GameRun game)
    {
        game.Run("wait 10", "press MainUI OnPlay");
        dynamic runner = game.Find("Player");
        // Polls in half-second steps, at most 60 times (30 s), until the runner passes z 10. The
        // swipe then lands on the stretch with the wall.
        for (int i = 0; i < 60 && runner.transform.position.z < 10; i++) game.Run("wait 0.5");
        // Eight seconds lets the crash play out, so the run has ended or, with a shield, carried
        // on.
        game.Run("swipe left", "wait 8");
    }

    [Fact]
    public void CarouselTurnsThroughThePetsAndSendsAnUnhatchedOneToItsEggPage()
    {
        var game = new GameRun();
        // With no saved pet index, the carousel opens on Pet 2.
        string screen = game.Run("wait 10", "press MainUI OnRole", "press RoleUI OnFairyClick", "screen");
        Assert.Contains(A + "FairyInfoUI/nameLabel: Pet 2", screen);
        // Two steps forward reach Pet 4. The one-second wait lets the slide finish before
        // positions are read.
        screen = game.Run("press FairyInfoUI next", "press FairyInfoUI next", "wait 1", "screen");
        Assert.Contains(A + "FairyInfoUI/nameLabel: Pet 4", screen);
        Assert.Contains(A + "FairyInfoUI/skillLabel1: 免费复活一次\\n", screen);
        // The parent moves 100 per pet, so Pet n sits at -(n-1)*100: Pet 4 at -300, Pet 3 at -200.
        Assert.Equal(-300, LocalX(game, "petParentTrans"));
        screen = game.Run("press FairyInfoUI onShowClick", "screen");
        // Showing a pet below the level the tip asks for is refused, and only the tip appears.
        Assert.Contains(A + "SDKLinkUI/AlertTip(Clone): 需要宠物升到2级!", screen);
        game.Run("press FairyInfoUI last", "wait 1");
        Assert.Equal(-200, LocalX(game, "petParentTrans"));
        // OnPet on Pet 3, not yet hatched, swaps the carousel for the egg page and centres slot 3.
        screen = game.Run("press FairyInfoUI OnPet", "screen");
        Assert.Contains("[NewPetUI]", screen);
        Assert.DoesNotContain("[FairyInfoUI]", screen);
        Assert.Equal(0, LocalX(game, Eggs + "3"));
    }

    [Fact]
    public void PetsBoughtForDiamondsThatBillingPaysAndForCoinsComeHatchedAtTheNextStartAndTheLastRunsBesideTheRunner()
    {
        // Paid is set on the payment class before start, so each diamond charge goes through.
        // coinReg gives 35000 coins.
        var game = new GameRun(before: g => { g.Set("AndroidStubs.PaymentJoy", "Paid", true); g.Save("coinReg=35000"); });
        string screen = game.Run("wait 10", "press MainUI OnRole", "press RoleUI OnFairyClick", "press FairyInfoUI onBuyClick", "wait 2", "screen");
        Assert.Contains(A + "MainUI/BuyCoinPanel/diamond: 80", screen);
        // Nothing is saved as owned at purchase time; the pets come hatched only at the next
        // start.
        Assert.DoesNotContain("petOwnReg_", game.Prefs);
        // Pet 6 is sold for diamonds, then pet 5 for 40000 coins (the charge brought 5000): the one bought last is shown.
        screen = game.Run(Enumerable.Repeat("press FairyInfoUI next", 4).Concat(new[] { "wait 1", "press FairyInfoUI onBuyClick", "screen" }).ToArray());
        Assert.Contains(A + "FairyInfoUI/nameLabel: 小恶魔", screen);
        // The diamonds fall from 80 to 20, so pet 6 cost 60.
        Assert.Contains(A + "MainUI/BuyCoinPanel/diamond: 20", screen);
        screen = game.Run("press FairyInfoUI last", "press FairyInfoUI onBuyClick", "screen");
        // Going back one step reaches pet 5, and its purchase takes the coins from 35000 + 5000 to
        // 0.
        Assert.Contains(A + "MainUI/BuyCoinPanel/coin: 0", screen);
        // A restart on the same data folder, where the bought pets arrive at their top level.
        var again = new GameRun(game.Data);
        screen = again.Run("wait 10", "press MainUI OnPet", "screen");
        Assert.Contains(Eggs + "6/LV: lv 6", screen);
        Assert.Contains(Eggs + "5/PropertyLabel2: 已满级", screen);
        again.Run("press NewPetUI OnCancel", "press MainUI OnPlay", "wait 2");
        // The pet bought last is the one cloned under the runner's Fairy node.
        Assert.NotNull(again.Find("Player/Fairy/pet5(Clone)"));
    }

    [Fact]
    public void APetOfLevelOneIsShownAndRunsBesideTheRunner()
    {
        // Egg 1 is fully hatched at level 1, with isGuide saved as 1.
        var game = Saved(Stage(1, Hatched).Concat(new[] { "Level1=1", "i isGuide=1" }).ToArray());
        // Stepping back once from Pet 2 reaches Pet 1. Its show flag is saved under index 0, one
        // below the pet number.
        game.Run("wait 10", "press MainUI OnRole", "press RoleUI OnFairyClick", "press FairyInfoUI last", "press FairyInfoUI onShowClick");
        Assert.Contains("i petVisibleReg_0=1", game.Prefs);
        Assert.NotNull(game.Find("petParentTrans/pet1(Clone)"));
        game.Run("press FairyInfoUI onHideClick");
        Assert.Contains("i petVisibleReg_0=0", game.Prefs);
        // The pet is shown again before the run, because hiding it had cleared the saved flag.
        game.Run("press FairyInfoUI onShowClick", "press FairyInfoUI OnClose", "press MainUI OnPlay");
        dynamic runner = game.Find("Player");
        // Polls for up to 30 s until the runner passes z 100, far enough to check that the pet
        // keeps pace.
        for (int i = 0; i < 60 && runner.transform.position.z < 100; i++) game.Run("wait 0.5");
        dynamic pet = game.Find("Player/Fairy/pet1(Clone)");
        Assert.True(runner.transform.position.z >= 100);
        // The pet must stay within 20 units of the runner along z.
        Assert.True(Math.Abs(pet.transform.position.z - runner.transform.position.z) < 20);
        // PetControl plays Run (or Idle) each frame; FairyControl's own Show clips take over at times for a frame.
        Assert.Contains(Enumerable.Range(0, 3), _ => game.Run("wait 0.2") != null && (pet.animation.IsPlaying("Run") || pet.animation.IsPlaying("Idle")));
    }

    [Fact]
    public void TheShownPetsShieldHoldsInARunFromAFreshStart()
    {
        // Pet 1 (it takes one hit) shown, and a new start: the hit that ends a run without it is taken, the run goes on.
        var game = Saved(Stage(1, Hatched).Concat(new[] { "Level1=1", "i isGuide=1", "i petVisibleReg_0=1" }).ToArray());
        Die(game);
        // After Die the static gameState is still Running, because the shield took the hit.
        Assert.Equal("Running", game.Static("Master", "gameState"));
    }

    [Fact]
    public void APetFromTheContentServerShowsInTheCarouselAndBesideTheRunner()
    {
        // Pet 4's model is a server bundle (pet4_0): the content server's stand-in serves it from a plain start.
        var game = Saved(Stage(4, Hatched).Concat(new[] { "Level4=1", "i isGuide=1" }).ToArray());
        // Two steps from Pet 2 reach Pet 4, and the one-second wait lets its bundle arrive.
        game.Run("wait 10", "press MainUI OnRole", "press RoleUI OnFairyClick", "press FairyInfoUI next", "press FairyInfoUI next", "wait 1");
        Assert.NotNull(game.Find("petParentTrans/pet4(Clone)"));
        // A step back and forth centres Pet 4 again before it is shown, so the shown pet is Pet 4.
        game.Run("press FairyInfoUI last", "press FairyInfoUI next", "press FairyInfoUI onShowClick", "press FairyInfoUI OnClose", "press MainUI OnPlay");
        dynamic runner = game.Find("Player");
        // Until polls the condition, giving up after its limit of 30.
        Assert.True(game.Until(() => runner.transform.position.z >= 100, 30));
        Assert.True(Math.Abs(game.Find("Player/Fairy/pet4(Clone)").transform.position.z - runner.transform.position.z) < 20);
        // Loading the bundle during the run must not log any exception.
        Assert.DoesNotContain("Exception", game.Log.ToString());
    }

    [Fact]
    public void TheCarouselWrapsEitherWayOntoAServerPetWhoseModelIsStillLoading()
    {
        // Pet 4's model comes from the content server a frame after the carousel asks for it, and the carousel turns on.
        foreach ((int start, string step) in new[] { (1, "last"), (5, "next") })
        {
            // A saved index is one below the pet number (the carousel opens on Pet 2 by default).
            // From index 1, four steps back go Pet 1, 6, 5, 4; from index 5, four steps forward go
            // Pet 1, 2, 3, 4. Each path wraps past an end.
            var game = Saved(Stage(4, Hatched).Append("i currentPetIndex=" + start).ToArray());
            string screen = game.Run(new[] { "wait 10", "press MainUI OnRole", "press RoleUI OnFairyClick" }
                .Concat(Enumerable.Repeat("press FairyInfoUI " + step, 4)).Concat(new[] { "wait 1", "screen" }).ToArray());
            Assert.Contains(A + "FairyInfoUI/nameLabel: Pet 4", screen);
            // Once loaded, the model stands at the same x as the jianying4 slot marker.
            Assert.Equal(LocalX(game, "petParentTrans/jianying4"), LocalX(game, "petParentTrans/pet4(Clone)"));
        }
    }

    [Fact]
    public void AFailedDownloadOfNewerPetDataKeepsTheLocalCopy()
    {
        // The game center config asks for petConfig version 2. The download fails, and the test
        // checks the local copy is left as it was.
        var game = new GameRun(before: g => File.WriteAllText(Path.Combine(g.Data, "gamecenter.json"), "{\"param\": {\"car\": 0, \"petConfig\": 2}}"));
        game.Run("wait 10");
        Assert.Contains("loadServerConfig.", game.Log.ToString());
        // A petConfig.txt over 100 bytes means the local file was not replaced by an empty or
        // short failed download.
        Assert.True(new FileInfo(Path.Combine(game.Data, "petConfig.txt")).Length > 100);
        Assert.DoesNotContain("Exception", game.Log.ToString());
    }

    [Fact]
    public void FairyInfoDeletesTheFairyForCoinsThenForDiamonds()
    {
        var game = new GameRun();
        // The first delete is paid in coins and takes the balance to 0.
        string screen = game.Run("wait 10", "press MainUI OnRole", "press RoleUI OnFairyClick", "press FairyInfoUI OnDeleteFairy", "wait 1", "screen");
        Assert.DoesNotContain("[FairyInfoUI]", screen);
        Assert.Contains(A + "MainUI/BuyCoinPanel/coin: 0", screen);
        screen = game.Run("press RoleUI OnFairyClick", "press FairyInfoUI OnDeleteFairy", "wait 1", "screen");
        // The second delete costs diamonds. The saved count, like other prefs values here, is
        // stored in its encoded form.
        Assert.Contains(A + "MainUI/BuyCoinPanel/diamond: 10", screen);
        Assert.Contains("deletetimes=" + game.Encode("2"), game.Prefs);
    }

    [Fact]
    public void EggPagesTurnTwoEggsAtATimeAndATapOnAnEggShowsItsDetails()
    {
        // Only egg 5 is collected. Eggs sit two to a page, and both eggs of the centred page rest
        // at x 0.
        var game = Saved(Stage(5, "IsCollected"));
        game.Run("wait 10", "press MainUI OnPet", "swipe left");
        Assert.Equal(0, LocalX(game, Eggs + "3"));
        game.Run("swipe right", "swipe right");
        Assert.Equal(0, LocalX(game, Eggs + "5"));
        Assert.Equal(0, LocalX(game, Eggs + "6"));
        // Tapping the egg's model clone fills in the details group for egg 5: its skill, its
        // bonus, not hatched, and the honey it needs.
        string screen = game.Run("tap biHeDan5(Clone)", "screen");
        Assert.Contains(A + "NewPetUI/jianyingGroup/Name: 小天使", screen);
        Assert.Contains(A + "NewPetUI/jianyingGroup/PropertyLabel: 属性\\n抵挡受伤一次\\n积分加成: 5%\\n未孵化\\n孵化需要2个蜂蜜", screen);
    }

    [Fact]
    public void AnEggHatchesOnItsTimerIsFedHoneyAndHatchesAPet()
    {
        var game = Saved(Stage(1, "IsCollected"));
        // Hatch starts the first timer. Two seconds in it reads 00:00:5x, so it runs about a
        // minute.
        string screen = game.Run("wait 10", "press MainUI OnPet", "press NewPetUI Hatch itemParent/1/Hatch", "wait 2", "screen");
        Assert.Contains(Eggs + "1/TimeShow: 00:00:5", screen);
        // After 60 s more the timer has ended and its readout is removed.
        screen = game.Run("wait 60", "screen");
        Assert.DoesNotContain(Eggs + "1/TimeShow", screen);
        // SureHatch opens the first stage, and one feed brings the feed count to 1 of 2. Honey
        // falls from 5 to 4.
        screen = game.Run("press NewPetUI SureHatch itemParent/1/SureHatch", "wait 4", "press NewPetUI HatchFeed itemParent/1/HatchFeed", "wait 2", "screen");
        Assert.Contains(Eggs + "1/ProportionShow: 1 / 2", screen);
        Assert.Contains(A + "NewPetUI/honeyLabel: 4", screen);
        // The second feed completes the count, and SureHatch hatches the pet. Its done flag is
        // saved encoded.
        screen = game.Run("press NewPetUI HatchFeed itemParent/1/HatchFeed", "wait 3", "press NewPetUI SureHatch itemParent/1/SureHatch", "wait 6", "screen");
        Assert.Contains(Eggs + "1/PropertyLabel1: 当前属性\\n抵挡受伤一次\\n", screen);
        Assert.Contains("Is2Hatched1=" + game.Encode("1"), game.Prefs);
    }

    [Fact]
    public void FeedingAndUpgradingWithNoneInStockOpenTheFoodShopWhichSellsForDiamonds()
    {
        // Egg 1 is through its first hatch and waits for feeding, egg 2 is hatched at level 4,
        // there is no honey, and there are 100 diamonds.
        var game = Saved(Stage(1, Hatched.Take(4).ToArray()).Concat(Stage(2, Hatched))
            .Concat(new[] { "Level2=4", "foodHoneyReg=0", "diamondReg=100" }).ToArray());
        // Feeding with no honey opens the food shop instead of feeding.
        string screen = game.Run("wait 10", "press MainUI OnPet", "press NewPetUI HatchFeed itemParent/1/HatchFeed", "screen");
        Assert.Contains(A + "petFoodShopUI/ownCountLabel: x0", screen);
        // The small charge adds 5 honey. The upgrade needs the other food, which is also at 0, so
        // the shop opens again showing x0.
        screen = game.Run("press petFoodShopUI onSmallChargeClick", "press petFoodShopUI OnClose", "press NewPetUI UpGrade itemParent/2/UpGrade", "screen");
        Assert.Contains(A + "NewPetUI/honeyLabel: 5", screen);
        Assert.Contains(A + "petFoodShopUI/ownCountLabel: x0", screen);
        // The big charge buys that food. The two upgrades take egg 2 from level 4 to 6, its top,
        // and all 100 diamonds are spent across the two charges.
        screen = game.Run("press petFoodShopUI onBigChargeClick", "press petFoodShopUI OnClose", "press NewPetUI UpGrade itemParent/2/UpGrade",
            "wait 2", "press NewPetUI UpGrade itemParent/2/UpGrade", "wait 3", "screen");
        Assert.Contains(A + "MainUI/BuyCoinPanel/diamond: 0", screen);
        Assert.Contains(A + "NewPetUI/appleLabel: 38", screen);
        Assert.Contains(Eggs + "2/LV: lv 6", screen);
        Assert.Contains(Eggs + "2/PropertyLabel2: 已满级", screen);
    }

    [Fact]
    public void AHatchTimerEndsWhileTheGameIsClosed()
    {
        var game = Saved(Stage(1, "IsCollected"));
        Assert.Contains(Eggs + "1/TimeShow: 00:0", game.Run("wait 10", "press MainUI OnPet", "press NewPetUI Hatch itemParent/1/Hatch", "screen"));
        // The game stays closed for a minute: the hatch's saved start (in seconds) lies 60 s further back.
        Type prefs = game.Type("UnityEngine.PlayerPrefs");
        // TimeCount1 holds the encoded hatch start. It is decoded, moved 60 s back and saved
        // encoded, and the restart on the same data then reads the moved start.
        string start = game.Decode((string)prefs.GetMethod("GetString").Invoke(null, new object[] { "TimeCount1", "" }));
        prefs.GetMethod("SetString").Invoke(null, new object[] { "TimeCount1", game.Encode((double.Parse(start) - 60).ToString()) });
        var again = new GameRun(game.Data);
        string screen = again.Run("wait 10", "press MainUI OnPet", "wait 1", "screen");
        Assert.DoesNotContain(Eggs + "1/TimeShow", screen);
        // On the restart the timer is already over, and the first-stage end flag is saved without
        // any wait.
        Assert.Contains("Is1HatchEnd1=" + game.Encode("1"), again.Prefs);
    }

    [Fact]
    public void AnEggHatchesOnItsTimerOnAPhoneThatWritesTheDateWithDots()
    {
        var game = Saved(Stage(1, "IsCollected"));
        game.Run("wait 10", "press MainUI OnPet");
        // The phone writes the time as 28.04.2026 14:05:07.
        var dotted = (CultureInfo)CultureInfo.InvariantCulture.Clone();
        dotted.DateTimeFormat.ShortDatePattern = "dd.MM.yyyy";
        // The culture is switched after the egg page is open and before Hatch, so the timer start
        // is written with the dotted date format.
        CultureInfo.CurrentCulture = dotted;
        Assert.Contains(Eggs + "1/TimeShow: 00:00:5", game.Run("press NewPetUI Hatch itemParent/1/Hatch", "wait 2", "screen"));
    }

    [Fact]
    public void AServerModelNotYetDownloadedShowsTheDownloadTipAndHatchesOnceTheNetworkBringsIt()
    {
        // The full server folder holds a small file under u3d for each model name.
        string server = Directory.CreateTempSubdirectory("server").FullName;
        Directory.CreateDirectory(Path.Combine(server, "u3d"));
        foreach (string model in new[] { "biHeDan4", "fenKaiDan4", "pet4" }) File.WriteAllText(Path.Combine(server, "u3d", model + ".unity3d"), model);
        // The server lacks the models at first.
        var game = new GameRun(before: g =>
        {
            g.Save(Stage(4, "IsCollected", "Is1Hatching", "Is1HatchEnd"));
            // At start the game's WWW points to a second, empty temporary folder, so the model
            // request answers 404.
            g.Set("UnityEngine.WWW", "LocalServerFolder", Directory.CreateTempSubdirectory("server").FullName);
        });
        game.Run("wait 10", "press MainUI OnPet", "press NewPetUI SureHatch itemParent/4/SureHatch", "wait 1");
        Assert.Contains("NetLoader: model fenKaiDan4_0 not loaded: 404 Not Found", game.Log.ToString());
        // After the failed load the egg is not hatched.
        Assert.DoesNotContain("Is1Hatched4", game.Prefs);
        // Points the WWW at the full folder for the next presses.
        game.Set("UnityEngine.WWW", "LocalServerFolder", server);
        string screen = game.Run("press NewPetUI SureHatch itemParent/4/SureHatch", "screen");
        dynamic ui = game.Self("UIManager");
        // The next press fetches the model. The tip's label reads fully fetched, yet its panel is
        // not on screen.
        Assert.Equal("正在向萌宠星球获取宠物基因，请保持网络通畅并耐心等候！\n已获取100%", (string)ui.itemTipUI.itemTipLabel.text);
        Assert.DoesNotContain("[itemTipUI]", screen);
        // With the model loaded, the third press opens the egg, and the second stage starts at 0
        // of 2 feeds.
        screen = game.Run("press NewPetUI SureHatch itemParent/4/SureHatch", "wait 4", "screen");
        Assert.Contains(Eggs + "4/ProportionShow: 0 / 2", screen);
    }

    [Fact]
    public void TheFirstRunDropsTheFirstEggWhichOpensOnItsPage()
    {
        // No egg is collected, so the first run's drop is the first egg.
        var game = Saved("i isGuide=1");
        Die(game);
        // Closing the revive panel opens the score panel, where the drop is shown and saved.
        string screen = game.Run("press RescurrectionUI OnClose", "screen");
        Assert.Contains(A + "ScoreCountUI/petEggGroup/petTipLabel: 恭喜你获得[ff0000]Pet 1[-]宠物蛋!", screen);
        Assert.Contains("IsCollected1=" + game.Encode("1"), game.Prefs);
        // Opening the egg from the score panel centres slot 1 on the egg page.
        screen = game.Run("press ScoreCountUI OnOpenEggClick", "wait 1", "screen");
        Assert.Contains("[NewPetUI]", screen);
        Assert.Equal(0, LocalX(game, Eggs + "1"));
    }

    [Fact]
    public void AnEggDropsOnItsChanceOnceThePlayerHasOne()
    {
        // Random is seeded as the run's end opens the chest and rolls the eggs' chances: no roll passes, then egg 3's.
        foreach ((int seed, string drop) in new[] { (1, null), (4, "Pet 3") })
        {
            // Egg 1 is already collected, so the first-egg rule does not apply and each egg rolls
            // its chance.
            var game = Saved(Stage(1, "IsCollected").Append("i isGuide=1").ToArray());
            Die(game);
            // The seed is set after the run ends and before the close that rolls, so only these
            // rolls use it.
            game.Seed(seed);
            string screen = game.Run("press RescurrectionUI OnClose", "screen");
            if (drop == null) Assert.DoesNotContain("petTipLabel", screen);
            else Assert.Contains(A + "ScoreCountUI/petEggGroup/petTipLabel: 恭喜你获得[ff0000]" + drop + "[-]宠物蛋!", screen);
        }
    }
}
