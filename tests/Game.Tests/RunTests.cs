// J6-J8, J10, J11, J15: the run through the host's scene and roads: starting it, steering, the pick-ups, props, pause and
// the guide; and the branches they rest on (a prop used with none in stock, a guide hint that only its own gesture clears).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

public class RunTests
{
    const string A = "UI Root/Camera/Anchor/";

    static dynamic Self(GameRun game, string type) { return game.Type(type).GetField("self").GetValue(null); }

    static string Master(GameRun game, string field) { return game.Type("Master").GetField(field).GetValue(null).ToString(); }

    static string Prefs(GameRun game) { return File.ReadAllText(Path.Combine(game.Data, "PlayerPrefs.txt")); }

    /// <summary>A player past the guide ("isGuide" saved), with props in stock given as saved, encoded counts.</summary>
    static GameRun Veteran(params string[] stock)
    {
        return new GameRun(before: g =>
        {
            string file = Path.Combine(g.Data, "PlayerPrefs.txt");
            File.AppendAllText(file, "i isGuide=1\n");
            foreach (string key in stock)
            {
                string code = (string)g.Type("MD5Code").GetMethod("Encode").Invoke(null, new object[] { "1" });
                File.AppendAllText(file, "s " + key + "=" + code.Replace("\\", "\\\\").Replace("=", "\\=") + "\n");
            }
        });
    }

    /// <summary>Boots, plays from the menu and waits through the intro until the run is on.</summary>
    static GameRun Running(GameRun game)
    {
        game.Run("wait 10", "press MainUI OnPlay");
        Assert.True(Until(game, () => Master(game, "gameState") == "Running", 12));
        return game;
    }

    /// <summary>Runs half seconds until the condition holds, for at most the given seconds.</summary>
    static bool Until(GameRun game, Func<bool> done, float seconds)
    {
        for (float t = 0; t < seconds && !done(); t += 0.5f) game.Run("wait 0.5");
        return done();
    }

    [Fact]
    public void PlayChecksTheRoleThenRunsTheIntroIntoTheHudAndTheStartBoosts()
    {
        var game = Veteran("playtimeDoubleCoinNumReg");
        string screen = game.Run("wait 10", "press MainUI OnBuyMonkeyking", "screen");
        Assert.Contains("[paymentTipUI]", screen);
        Assert.Equal("Start", Master(game, "gameState"));
        game.Run("press paymentTipUI OnCancel", "press MainUI OnNotbuyRole", "wait 2");
        Assert.False(Self(game, "UIManager").House.activeSelf);
        Assert.NotNull(Self(game, "PlayerControl").role);
        Assert.True(Until(game, () => Master(game, "gameState") == "Running", 10));
        screen = game.Run("screen");
        Assert.Contains("[GameRunUI]", screen);
        Assert.Contains(A + "GameRunUI/coin: 0", screen);
        Assert.True(Self(game, "GameRunUI").hearts.fillAmount > 0);

        Assert.True(Until(game, () => Self(game, "UIManager").StartGameUI.activeSelf, 3));
        game.Run("press StartGameUI OnFly");
        Assert.Equal("Fly", Master(game, "gameMode"));
        Assert.Equal(0, game.Type("PropManager").GetProperty("StartFlyerNum").GetValue(null));
        screen = game.Run("press StartGameUI OnFly", "screen");
        Assert.Contains("[PropUI]", screen);
        Assert.Equal("Pause", Master(game, "gameState"));
        game.Run("press PropUI OnClose", "press StartGameUI OnDouble");
        Assert.Equal("Running", Master(game, "gameState"));
        Assert.True(Self(game, "PropManager").isPlaytimeDoubleCoin);
        Assert.Equal(0, game.Type("PropManager").GetProperty("PlaytimeDoubleCoinNum").GetValue(null));
        int score = int.Parse(game.Run("wait 2", "screen").Split(A + "GameRunUI/score: ")[1].Split('\n')[0]);
        Assert.True(score > 0);
    }

    [Fact]
    public void KeysAndSwipesSteerTheRunnerAsRoadsStreamIntoTheNextTheme()
    {
        var game = Running(Veteran());
        dynamic player = Self(game, "PlayerControl");
        game.Run("key A", "wait 1");
        Assert.Equal(-1, player.curPath);
        Assert.Equal(-15f, player.transform.position.x, 1);
        game.Run("swipe right", "wait 1");
        Assert.Equal(0f, player.transform.position.x, 1);
        game.Run("key W", "wait 0.3");
        Assert.True(player.isJump && player.transform.position.y > 1);
        game.Run("wait 1.5", "swipe down");
        Assert.True(player.isSlide);
        Assert.True(player.Distance > 0);
        dynamic camera = Self(game, "CameraFollow").transform.position;
        Assert.InRange(player.transform.position.z - camera.z, 5f, 15f);

        dynamic maps = Self(game, "MapManager");
        var roads = new List<string>();
        Assert.True(Until(game, () =>
        {
            if (roads.LastOrDefault() != maps.curMap.name) roads.Add(maps.curMap.name);
            return maps.themeId == 2;
        }, 90));
        Assert.Equal(4, roads.Count);
        Assert.Equal("Road_1_2", roads[0]);
        Assert.Contains(roads[1], new[] { "Road_1_1", "Road_1_3" });
        Assert.Equal("Road_1_33", roads[2]);
        Assert.StartsWith("Road_1_1", roads[3]);
        Assert.Equal("Translate_1_1", maps.nextMap.name);
        Assert.Equal(4, Self(game, "MapRandom").SceneMapId);
        Assert.NotNull(Self(game, "AssetManager").transform.Find("Map2/Road_2_23"));
    }

    [Fact]
    public void EachPickupOnTheFirstRoadsStartsItsModeAndEndsIt()
    {
        GameRun game = Running(Veteran());
        dynamic player = Self(game, "PlayerControl"), props = Self(game, "PropManager");
        var modes = new List<string> { "NormalRun" };
        var coinsBy = new Dictionary<string, List<int>> { ["double"] = new List<int>(), ["magnet"] = new List<int>() };
        bool kicked = false, puzzleFlew = false, magnet = false, doubled = false, flyer = false;
        int coin = 0;
        float score = 0;
        Assert.True(Until(game, () =>
        {
            string mode = Master(game, "gameMode");
            if (modes.Last() != mode) modes.Add(mode);
            if (props.isDoubleCoin) coinsBy["double"].Add(player.PlayCoin - coin);
            if (props.isMagnet) coinsBy["magnet"].Add(player.PlayCoin - coin);
            magnet |= props.isMagnet;
            doubled |= props.isDoubleCoin;
            flyer |= props.isFlyer;
            kicked |= player.Score - score >= 100;
            puzzleFlew |= Self(game, "GameRunUI").puzzle.activeSelf;
            coin = player.PlayCoin;
            score = player.Score;
            return mode == "Titan";
        }, 75));
        Assert.Equal("NormalRun Acc NormalRun HighJump NormalRun Fly NormalRun DriveTiger NormalRun HighJump MonkeyJump NormalRun Fly NormalRun Titan",
            string.Join(" ", modes));
        Assert.True(magnet && doubled && flyer && !props.isMagnet && !props.isDoubleCoin && !props.isFlyer);
        Assert.StartsWith("Road_1_1", (string)Self(game, "MapManager").nextMap.name);
        Assert.True(coinsBy["double"].Sum() > 0 && coinsBy["double"].All(n => n % 2 == 0));
        Assert.True(coinsBy["magnet"].Sum() > 0);
        Assert.Contains(A + "GameRunUI/coin: " + coin, game.Run("screen"));
        Assert.True(kicked && puzzleFlew);
        Assert.True(game.Type("ItemDropMgr").GetMethod("GetBoxCount").Invoke(null, null) is int boxes && boxes >= 2);
        Assert.Contains("i lotteryNum=11", Prefs(game));
        Assert.Equal(80f, player.speed);
    }

    [Fact]
    public void PropsInARunSpendTheStockAndBuyHelmetUIResumes()
    {
        var game = Running(Veteran("helmetNumReg", "magnetNumReg", "playtimeDoubleCoinNumReg"));
        dynamic props = Self(game, "PropManager");
        game.Run("key D", "press GameRunUI UseMagnet", "press GameRunUI UseDoubleCoin", "press GameRunUI UseSafeHelmet");
        Assert.True(props.isMagnet && props.isPlaytimeDoubleCoin && props.isHelmet);
        Assert.Contains("GameRunUI/helmetNum: 0", game.Run("screen"));
        Assert.Equal(0, game.Type("PropManager").GetProperty("MagnetNum").GetValue(null));
        Assert.Equal("2043", Self(game, "GameRunUI").propProgress.GetComponent(game.Type("PropProgressUI")).icon.spriteName);
        Assert.True(Self(game, "GameRunUI").helmetProgress.gameObject.activeSelf);
        Assert.True(Until(game, () => !props.isMagnet, 12));
        Assert.False(Self(game, "GameRunUI").propProgress.activeSelf);

        game.Run("press BuyHelmetUI OnBuy5", "press BuyHelmetUI OnBuy1");
        Assert.Equal(1, game.Type("PropManager").GetProperty("HelmetNum").GetValue(null));
        Assert.Equal(0, game.Type("PlayerData").GetProperty("Diamond").GetValue(null));
        game.Run("press GameRunUI OnPause", "press BuyHelmetUI OnCancel");
        Assert.Equal("Running", Master(game, "gameState"));
    }

    [Fact]
    public void APropUsedWithNoneInStockPausesIntoThePropShopUntilItCloses()
    {
        var game = Running(Veteran());
        foreach (string use in new[] { "UseSafeHelmet", "UseMagnet", "UseDoubleCoin" })
        {
            string screen = game.Run("press GameRunUI " + use, "screen");
            Assert.Contains("[PropUI]", screen);
            Assert.Equal("Pause", Master(game, "gameState"));
            Assert.DoesNotContain("[PropUI]", game.Run("press PropUI OnClose", "screen"));
            Assert.Equal("Running", Master(game, "gameState"));
        }
        Assert.False(Self(game, "PropManager").isHelmet || Self(game, "PropManager").isMagnet);
    }

    [Fact]
    public void PauseResumesOrGoesBackToTheMenu()
    {
        var game = Running(Veteran());
        string screen = game.Run("wait 5", "press GameRunUI OnPause", "screen");
        Assert.Contains("[PauseUI]", screen);
        Assert.DoesNotContain("[GameRunUI]", screen);
        Assert.Matches("PauseUI/distance: [1-9][0-9]*M", screen);
        Assert.Equal("Pause", Master(game, "gameState"));
        float z = Self(game, "PlayerControl").transform.position.z;
        game.Run("wait 1");
        Assert.Equal(z, Self(game, "PlayerControl").transform.position.z);
        Assert.Contains("[GameRunUI]", game.Run("press PauseUI OnResume", "screen"));
        Assert.Equal("Running", Master(game, "gameState"));
        game.Run("press GameRunUI OnPause", "press PauseUI OnClose");
        Assert.Equal("Running", Master(game, "gameState"));
        Assert.Contains("[PauseUI]", game.Run("press GameManager OnApplicationPause", "screen"));
        Assert.Equal("Pause", Master(game, "gameState"));
        screen = game.Run("press PauseUI OnMenu", "wait 1", "screen");
        Assert.Contains("[MainUI]", screen);
        Assert.DoesNotContain("[PauseUI]", screen);
        Assert.Equal("Start", Master(game, "gameState"));
        Assert.True(Self(game, "UIManager").House.activeSelf);
        Assert.Null(Self(game, "MapManager").curMap);
    }

    [Fact]
    public void TheFirstRunIsTheGuideWhoseHintsOnlyTheirOwnGestureClears()
    {
        var game = new GameRun();
        game.Run("wait 10", "press MainUI OnPlay");
        dynamic guide = Self(game, "GuideUI");
        Func<string, bool> shown = panel => guide.cur != null && guide.cur.name == panel && guide.cur.activeSelf;
        Assert.True(Until(game, () => shown("leftPanel"), 20));
        game.Run("key D", "wait 0.5");
        Assert.True(shown("leftPanel"));
        game.Run("key A");
        Assert.False(shown("leftPanel"));
        foreach (var (panel, gesture) in new[] { ("rightPanel", "swipe right"), ("upPanel", "key W"), ("downPanel", "swipe down"),
            ("helmetPanel", "press GameRunUI UseSafeHelmet") })
        {
            Assert.True(Until(game, () => shown(panel), 5));
            game.Run(gesture);
            Assert.False(shown(panel));
        }
        Assert.DoesNotContain("isGuide", Prefs(game));
        Assert.True(Until(game, () => Prefs(game).Contains("i isGuide=1"), 5));
        Assert.False(Self(game, "PlayerData").isGuide);
    }
}
