// J6-J8, J10, J11, J15: the run through the host's scene and roads: starting it, steering, the pick-ups, props, pause and
// the guide; and the branches they rest on (a prop used with none in stock, a guide hint that only its own gesture clears).
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class RunTests
{
    /// <summary>
    /// Lines in the screen dump for the HUD and panels begin with this prefix, so A +
    /// "GameRunUI/coin: 0" matches one widget's line in the text that "screen" returns.
    /// </summary>
    const string A = "UI Root/Camera/Anchor/";

    /// <summary>A player past the guide ("isGuide" saved), with props in stock given as saved, encoded counts.</summary>
    static GameRun Veteran(params string[] stock)
    {
        // Each stock key becomes "key=1", with "i isGuide=1" put first, so Veteran("magnetNumReg")
        // saves "i isGuide=1" and "magnetNumReg=1" before boot; with no keys only the guide flag
        // is saved.
        return new GameRun(before: g => g.Save(stock.Select(key => key + "=1").Prepend("i isGuide=1").ToArray()));
    }

    /// <summary>Boots, plays from the menu and waits through the intro until the run is on.</summary>
    static GameRun Running(GameRun game)
    {
        // The ten-second wait lets the menu come up before OnPlay is pressed; the same game is
        // returned so calls chain, as in Running(Veteran()).
        game.Run("wait 10", "press MainUI OnPlay");
        Assert.True(game.Until(() => game.Static("Master", "gameState") == "Running", 12));
        return game;
    }

    [Fact]
    public void PlayChecksTheRoleThenRunsTheIntroIntoTheHudAndTheStartBoosts()
    {
        var game = Veteran("playtimeDoubleCoinNumReg");
        // Asking for the role brings up the payment tip while the state stays "Start", so the role
        // is offered before any run begins.
        string screen = game.Run("wait 10", "press MainUI OnBuyMonkeyking", "screen");
        Assert.Contains("[paymentTipUI]", screen);
        Assert.Equal("Start", game.Static("Master", "gameState"));
        // Cancelling the tip and declining the role lets play go on: the house hides,
        // PlayerControl has a role, and the state reaches "Running".
        game.Run("press paymentTipUI OnCancel", "press MainUI OnNotbuyRole", "wait 2");
        Assert.False(game.Self("UIManager").House.activeSelf);
        Assert.NotNull(game.Self("PlayerControl").role);
        Assert.True(game.Until(() => game.Static("Master", "gameState") == "Running", 10));
        screen = game.Run("screen");
        Assert.Contains("[GameRunUI]", screen);
        Assert.Contains(A + "GameRunUI/coin: 0", screen);
        Assert.True(game.Self("GameRunUI").hearts.fillAmount > 0);

        // StartGameUI appears only after the run is on, so the boosts are pressed once it shows.
        Assert.True(game.Until(() => game.Self("UIManager").StartGameUI.activeSelf, 3));
        game.Run("press StartGameUI OnFly");
        Assert.Equal("Fly", game.Static("Master", "gameMode"));
        Assert.Equal(0, game.Type("PropManager").GetProperty("StartFlyerNum").GetValue(null));
        // A second OnFly with StartFlyerNum at 0 opens the prop shop and pauses the run instead of
        // flying again.
        screen = game.Run("press StartGameUI OnFly", "screen");
        Assert.Contains("[PropUI]", screen);
        Assert.Equal("Pause", game.Static("Master", "gameState"));
        // Closing PropUI resumes the run; OnDouble then spends the single saved playtime double
        // coin, so its flag is set and its count drops to 0.
        game.Run("press PropUI OnClose", "press StartGameUI OnDouble");
        Assert.Equal("Running", game.Static("Master", "gameState"));
        Assert.True(game.Self("PropManager").isPlaytimeDoubleCoin);
        Assert.Equal(0, game.Type("PropManager").GetProperty("PlaytimeDoubleCoinNum").GetValue(null));
        // The score is the text after "GameRunUI/score: " up to the next newline, parsed as an int
        // after two seconds of running.
        int score = int.Parse(game.Run("wait 2", "screen").Split(A + "GameRunUI/score: ")[1].Split('\n')[0]);
        Assert.True(score > 0);
    }

    [Fact]
    public void KeysAndSwipesSteerTheRunnerAsRoadsStreamIntoTheNextTheme()
    {
        var game = Running(Veteran());
        dynamic player = game.Self("PlayerControl");
        // Key A moves one lane left: curPath -1 at x -15, checked to one decimal place, and a
        // right swipe brings the runner back to x 0.
        game.Run("key A", "wait 1");
        Assert.Equal(-1, player.curPath);
        Assert.Equal(-15f, player.transform.position.x, 1);
        game.Run("swipe right", "wait 1");
        Assert.Equal(0f, player.transform.position.x, 1);
        // The runner is above y 1 at 0.3 after W; the further 1.5 lets the jump finish before the
        // down swipe starts a slide.
        game.Run("key W", "wait 0.3");
        Assert.True(player.isJump && player.transform.position.y > 1);
        game.Run("wait 1.5", "swipe down");
        Assert.True(player.isSlide);
        Assert.True(player.Distance > 0);
        dynamic camera = game.Self("CameraFollow").transform.position;
        // The camera position is read once, and the runner must be 5 to 15 ahead of it in z.
        Assert.InRange(player.transform.position.z - camera.z, 5f, 15f);

        dynamic maps = game.Self("MapManager");
        var roads = new List<string>();
        // Each poll adds curMap's name only when it differs from the last entry, so roads lists
        // the distinct roads in order until themeId reaches 2.
        Assert.True(game.Until(() =>
        {
            if (roads.LastOrDefault() != maps.curMap.name) roads.Add(maps.curMap.name);
            return maps.themeId == 2;
        }, 90));
        // Theme 1 runs four roads: Road_1_2, then Road_1_1 or Road_1_3, then Road_1_33, then one
        // starting Road_1_1; Translate_1_1 comes next and Map2's Road_2_23 already exists under
        // AssetManager.
        Assert.Equal(4, roads.Count);
        Assert.Equal("Road_1_2", roads[0]);
        Assert.Contains(roads[1], new[] { "Road_1_1", "Road_1_3" });
        Assert.Equal("Road_1_33", roads[2]);
        Assert.StartsWith("Road_1_1", roads[3]);
        Assert.Equal("Translate_1_1", maps.nextMap.name);
        Assert.Equal(4, game.Self("MapRandom").SceneMapId);
        Assert.NotNull(game.Self("AssetManager").transform.Find("Map2/Road_2_23"));
    }

    [Fact]
    public void EachPickupOnTheFirstRoadsStartsItsModeAndEndsIt()
    {
        GameRun game = Running(Veteran());
        dynamic player = game.Self("PlayerControl"), props = game.Self("PropManager"), camera = game.Self("CameraFollow");
        // Speed and the camera's distance and height are kept from the start, so the last
        // assertion can show a new run restores them after Titan changed them.
        float speed = player.speed, distance = camera.distance, height = camera.height;
        var modes = new List<string> { "NormalRun" };
        // Coin gains are logged per poll only while each prop is on, as PlayCoin minus the
        // previous poll's value.
        var coinsBy = new Dictionary<string, List<int>> { ["double"] = new List<int>(), ["magnet"] = new List<int>() };
        // Each flag is OR-ed across polls, so it stays true once seen even after its mode ends.
        bool kicked = false, puzzleFlew = false, magnet = false, doubled = false, flyer = false;
        int coin = 0;
        float score = 0;
        Assert.True(game.Until(() =>
        {
            string mode = game.Static("Master", "gameMode");
            if (modes.Last() != mode) modes.Add(mode);
            if (props.isDoubleCoin) coinsBy["double"].Add(player.PlayCoin - coin);
            if (props.isMagnet) coinsBy["magnet"].Add(player.PlayCoin - coin);
            magnet |= props.isMagnet;
            doubled |= props.isDoubleCoin;
            flyer |= props.isFlyer;
            // A score jump of at least 100 within a single poll counts as a kick.
            kicked |= player.Score - score >= 100;
            puzzleFlew |= game.Self("GameRunUI").puzzle.activeSelf;
            coin = player.PlayCoin;
            score = player.Score;
            return mode == "Titan";
        }, 75));
        // modes keeps each change of gameMode in order, so this sequence pins which pick-ups the
        // first roads give and that each mode returns to NormalRun, save HighJump going straight
        // into MonkeyJump.
        Assert.Equal("NormalRun Acc NormalRun HighJump NormalRun Fly NormalRun DriveTiger NormalRun HighJump MonkeyJump NormalRun Fly NormalRun Titan",
            string.Join(" ", modes));
        // Each prop was on at some poll and all are off by the end.
        Assert.True(magnet && doubled && flyer && !props.isMagnet && !props.isDoubleCoin && !props.isFlyer);
        Assert.StartsWith("Road_1_1", (string)game.Self("MapManager").nextMap.name);
        // Every per-poll gain under double coin must be even: gains of 0, 2 and 4 pass, a gain of
        // 3 fails.
        Assert.True(coinsBy["double"].Sum() > 0 && coinsBy["double"].All(n => n % 2 == 0));
        Assert.True(coinsBy["magnet"].Sum() > 0);
        Assert.Contains(A + "GameRunUI/coin: " + coin, game.Run("screen"));
        Assert.True(kicked && puzzleFlew);
        // GetBoxCount is static and invoked by reflection with no arguments.
        Assert.True(game.Type("ItemDropMgr").GetMethod("GetBoxCount").Invoke(null, null) is int boxes && boxes >= 2);
        Assert.Contains("i lotteryNum=11", game.Prefs);
        // Titan leaves speed at 80, and the camera reaches distance 90 within 3.
        Assert.Equal(80f, player.speed);
        Assert.True(game.Until(() => camera.distance == 90f, 3));
        game.Run("press GameRunUI OnPause", "press PauseUI OnMenu");
        Running(game);
        Assert.Equal((speed, distance, height), ((float)player.speed, (float)camera.distance, (float)camera.height));
    }

    [Fact]
    public void TheLeftLaneOfRoadOneOrThreeKicksCountsSlidesAndAMarkerBendsAlongASplineAndCrossesAPlankBridgeThatTheTiltLeans()
    {
        GameRun game = Running(Veteran());
        dynamic player = game.Self("PlayerControl"), maps = game.Self("MapManager");
        // Road_1_1 and Road_1_3 carry the bars, the kick, the spline and the plank bridge in their
        // left lane.
        Assert.True(game.Until(() => maps.curMap.name == "Road_1_1" || maps.curMap.name == "Road_1_3", 40));
        dynamic road = maps.curMap.transform, pointer = game.Self("UIManager").SinglePlankUI.transform.Find("pointer");
        game.Run("key A");
        float kick = 0, bend = 0, lean = 0, swing = 0;
        var modes = new List<string> { "NormalRun" };
        // z is the runner's depth into the current road, recomputed after each quarter wait, until
        // it passes 195.
        for (float z = 0; z < 195; z = player.transform.position.z - road.position.z)
        {
            // A slide starts when one of the three markers lies between 0 and 8 ahead and no slide
            // is on; a marker at road z 68 with the runner at 62 gives d 6 and presses S.
            if (!player.isSlide && new[] { "bar60", "twoMonkey", "bar150" }.Any(bar => road.Find(bar).position.z - road.position.z - z is float d && d > 0 && d < 8))
                game.Run("key S");
            // Only while lean is still 0 in SinglePlankBridge is D pressed, and the role's tilt
            // and the pointer offset are recorded.
            if (lean == 0 && game.Static("Master", "gameMode") == "SinglePlankBridge")
            {
                game.Run("key D");
                (lean, swing) = ((float)player.role.transform.localEulerAngles.z, (float)pointer.localPosition.x);
            }
            float score = player.Score;
            game.Run("wait 0.25");
            // kick keeps the largest score rise over one quarter step.
            kick = Math.Max(kick, player.Score - score);
            // On the spline, bend keeps the furthest x right of the lane at -15; x -8 gives 7.
            if (player.isSpline) bend = Math.Max(bend, player.transform.position.x + 15);
            if (modes.Last() != game.Static("Master", "gameMode")) modes.Add(game.Static("Master", "gameMode"));
            // Every step checks the run is still on, so no obstacle ended it.
            Assert.Equal("Running", game.Static("Master", "gameState"));
        }
        Assert.True(kick >= 100);
        // One item reached, one obstacle avoided and three slides counted, matching the three
        // markers.
        Assert.Equal(1, player.GetReachItem(1));
        Assert.Equal(1, player.GetAvoidObstacle(1));
        Assert.Equal(3, game.Self("PlayerData").GetSlideObstacle());
        Assert.InRange(bend, 5f, 10f);
        Assert.False(player.isSpline);
        Assert.Equal(-15f, (float)player.transform.position.x, 1);
        Assert.Equal("NormalRun SinglePlankBridge NormalRun", string.Join(" ", modes));
        // The bridge's start1 sits exactly at startPos1.
        Assert.Equal(road.Find("bridge/startPos1").position, road.Find("bridge/start1").transform.position);
        // D tilts the role to a positive z angle and moves the pointer left of zero; past the
        // bridge the role's angle is 0 again.
        Assert.True(lean > 0 && swing < 0);
        Assert.Equal(0f, (float)player.role.transform.localEulerAngles.z);
    }

    [Fact]
    public void PropsInARunSpendTheStockAndBuyHelmetUIResumes()
    {
        // One each of helmet, magnet and playtime double coin is saved.
        var game = Running(Veteran("helmetNumReg", "magnetNumReg", "playtimeDoubleCoinNumReg"));
        dynamic props = game.Self("PropManager");
        game.Run("key D", "press GameRunUI UseMagnet", "press GameRunUI UseDoubleCoin", "press GameRunUI UseSafeHelmet");
        Assert.True(props.isMagnet && props.isPlaytimeDoubleCoin && props.isHelmet);
        Assert.Contains("GameRunUI/helmetNum: 0", game.Run("screen"));
        Assert.Equal(0, game.Type("PropManager").GetProperty("MagnetNum").GetValue(null));
        // propProgress shows the active prop's icon by sprite name, and helmetProgress shows while
        // the helmet is on.
        Assert.Equal("2043", game.Self("GameRunUI").propProgress.GetComponent(game.Type("PropProgressUI")).icon.spriteName);
        Assert.True(game.Self("GameRunUI").helmetProgress.gameObject.activeSelf);
        // The magnet ends within 12, and its progress bar hides with it.
        Assert.True(game.Until(() => !props.isMagnet, 12));
        Assert.False(game.Self("GameRunUI").propProgress.activeSelf);

        // After the two buys one helmet is in stock and no diamonds remain.
        game.Run("press BuyHelmetUI OnBuy5", "press BuyHelmetUI OnBuy1");
        Assert.Equal(1, game.Type("PropManager").GetProperty("HelmetNum").GetValue(null));
        Assert.Equal(0, game.Type("PlayerData").GetProperty("Diamond").GetValue(null));
        // Cancelling BuyHelmetUI after a pause returns the run to "Running".
        game.Run("press GameRunUI OnPause", "press BuyHelmetUI OnCancel");
        Assert.Equal("Running", game.Static("Master", "gameState"));
    }

    [Fact]
    public void APropUsedWithNoneInStockPausesIntoThePropShopUntilItCloses()
    {
        var game = Running(Veteran());
        // Veteran() saves no stock, so each use opens PropUI paused and closing it resumes.
        foreach (string use in new[] { "UseSafeHelmet", "UseMagnet", "UseDoubleCoin" })
        {
            string screen = game.Run("press GameRunUI " + use, "screen");
            Assert.Contains("[PropUI]", screen);
            Assert.Equal("Pause", game.Static("Master", "gameState"));
            Assert.DoesNotContain("[PropUI]", game.Run("press PropUI OnClose", "screen"));
            Assert.Equal("Running", game.Static("Master", "gameState"));
        }
        Assert.False(game.Self("PropManager").isHelmet || game.Self("PropManager").isMagnet);
    }

    [Fact]
    public void PauseResumesOrGoesBackToTheMenu()
    {
        var game = Running(Veteran());
        // After 5 of running, the pause panel replaces the HUD and shows a distance of at least
        // 1M.
        string screen = game.Run("wait 5", "press GameRunUI OnPause", "screen");
        Assert.Contains("[PauseUI]", screen);
        Assert.DoesNotContain("[GameRunUI]", screen);
        Assert.Matches("PauseUI/distance: [1-9][0-9]*M", screen);
        Assert.Equal("Pause", game.Static("Master", "gameState"));
        float z = game.Self("PlayerControl").transform.position.z;
        game.Run("wait 1");
        // While paused the runner's z holds still.
        Assert.Equal(z, game.Self("PlayerControl").transform.position.z);
        // The first round resumes with OnResume and pauses through the application-pause hook, the
        // second closes the panel and pauses from the HUD, so both paths each way are covered.
        foreach (var (resume, pause) in new[] { ("OnResume", "press GameManager OnApplicationPause"), ("OnClose", "press GameRunUI OnPause") })
        {
            z = game.Self("PlayerControl").transform.position.z;
            // Resuming enters "Resume" with a counter at 3 and the runner held; after 3 more the
            // counter is blank and the run is on.
            Assert.Contains(A + "GameRunUI/counter: 3", game.Run("press PauseUI " + resume, "wait 1", "screen"));
            Assert.Equal("Resume", game.Static("Master", "gameState"));
            Assert.Equal(z, game.Self("PlayerControl").transform.position.z);
            Assert.Contains(A + "GameRunUI/counter: \n", game.Run("wait 3", "screen"));
            Assert.Equal("Running", game.Static("Master", "gameState"));
            Assert.Contains("[PauseUI]", game.Run(pause, "screen"));
            Assert.Equal("Pause", game.Static("Master", "gameState"));
        }
        // OnMenu clears the run: the house shows, no map is loaded, the boss kill count is 0 and
        // defeatBoss is not saved.
        screen = game.Run("press PauseUI OnMenu", "wait 1", "screen");
        Assert.Contains("[MainUI]", screen);
        Assert.DoesNotContain("[PauseUI]", screen);
        Assert.Equal("Start", game.Static("Master", "gameState"));
        Assert.True(game.Self("UIManager").House.activeSelf);
        Assert.Null(game.Self("MapManager").curMap);
        Assert.Equal(0, game.Self("AchievementManager").achieveData.curKillBossCount);
        Assert.Null(game.Saved("defeatBoss"));
    }

    [Fact]
    public void TheFirstRunIsTheGuideWhoseHintsOnlyTheirOwnGestureClears()
    {
        // Nothing is saved, so the first run is the guide.
        var game = new GameRun();
        game.Run("wait 10", "press MainUI OnPlay");
        dynamic guide = game.Self("GuideUI");
        // A hint counts as shown only while it is guide.cur and active.
        Func<string, bool> shown = panel => guide.cur != null && guide.cur.name == panel && guide.cur.activeSelf;
        Assert.True(game.Until(() => shown("leftPanel"), 20));
        // D leaves the left hint up; only A clears it.
        game.Run("key D", "wait 0.5");
        Assert.True(shown("leftPanel"));
        game.Run("key A");
        Assert.False(shown("leftPanel"));
        // Each later hint must appear within 5, and only its own gesture clears it; the helmet
        // hint clears by using a helmet.
        foreach (var (panel, gesture) in new[] { ("rightPanel", "swipe right"), ("upPanel", "key W"), ("downPanel", "swipe down"),
            ("helmetPanel", "press GameRunUI UseSafeHelmet") })
        {
            Assert.True(game.Until(() => shown(panel), 5));
            game.Run(gesture);
            Assert.False(shown(panel));
        }
        // isGuide is not yet saved right after the last hint; it is saved within 5, while
        // PlayerData.isGuide stays false in this run.
        Assert.DoesNotContain("isGuide", game.Prefs);
        Assert.True(game.Until(() => game.Prefs.Contains("i isGuide=1"), 5));
        Assert.False(game.Self("PlayerData").isGuide);
        dynamic player = game.Self("PlayerControl");
        float distance = player.Distance;
        int path = player.curPath;
        // Past the guide, A still moves one lane lower and distance keeps growing.
        game.Run("key A", "wait 1");
        Assert.Equal(path - 1, player.curPath);
        Assert.True(player.Distance > distance);
    }
}
