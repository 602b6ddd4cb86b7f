// J27-J29: the game-center panel and its CD key, the online rank with its rewards, and the callbacks of the Java side;
// the game-center stand-in answers from its data file, which a test may write before the start.
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;
using Xunit;

public class GameCenterTests
{
    static GameRun WithData(string json)
    {
        return new GameRun(before: g => File.WriteAllText(Path.Combine(g.Data, "gamecenter.json"), json));
    }

    [Fact]
    public void GameCenterButtonsClaimThePackageAndOpenTheirPanels()
    {
        // The package has no "data" items. Claiming it gets a status-0 reply and the tip, and no
        // gamePackage_9 pref is saved.
        var game = WithData("{\"package\": {\"id\": \"9\", \"image\": \"\", \"sys\": \"2\"}}");
        string screen = game.Run("wait 10", "press MainUI onGameCenterClick", "press gameCenterUI onButtonClick Button_1", "screen");
        Assert.Contains("onGotPackgeData:{\"status\":0", game.Log.ToString());
        Assert.Contains("AlertTip(Clone): 无效的操作!", screen);
        Assert.Null(game.Saved("gamePackage_9"));
        screen = game.Run("press gameCenterUI onButtonClick Button_2", "press gameCenterUI onButtonClick Button_3",
            "press gameCenterUI onButtonClick Button_5", "press gameCenterUI onButtonClick Button_6", "screen");
        Assert.Contains("[LotteryUI]", screen);
        Assert.Contains("[RankPanelUI]", screen);
        Assert.Contains("[achievementUI]", screen);
        Assert.Contains("SdkAPI page: old rank 5_0,15_0,30_0", game.Log.ToString());
    }

    [Fact]
    public void TheOfferedPackageIsGrantedOnceAndTheDropActivityAndCarComeFromTheGameCenter()
    {
        // Item "2_300" gives 300 coins, so 1000 + 300 = 1300. "dropid" and the "car" param turn on
        // the main menu's activity and car icons.
        var game = WithData("{\"package\": {\"id\": \"9\", \"image\": \"\", \"sys\": \"2\", \"data\": [\"2_300\"]}, \"dropid\": 1, \"param\": {\"car\": 1, \"petConfig\": 1}}");
        string screen = game.Run("wait 10", "press MainUI onGameCenterClick", "press gameCenterUI onButtonClick Button_1", "screen");
        Assert.Contains("AlertTip(Clone): 恭喜你获得金币x300\\n", screen);
        Assert.Contains("MainUI/BuyCoinPanel/coin: 1300", screen);
        Assert.NotNull(game.Saved("gamePackage_9"));
        // MainUI is fetched by the type from this run's load context, because the test assembly's
        // own types are not the ones the game loaded.
        dynamic menu = game.Self("UIManager").MainUI.GetComponent(game.Type("MainUI"));
        Assert.True(menu.actIconBtn.activeSelf && menu.carIconBtn.activeSelf);
        // A second run on the same data directory finds gamePackage_9 already saved. The same
        // claim is then refused and the coins stay at 1300, so the package is granted only once.
        screen = new GameRun(game.Data).Run("wait 10", "press MainUI onGameCenterClick", "press gameCenterUI onButtonClick Button_1", "screen");
        Assert.Contains("AlertTip(Clone): 无效的操作!", screen);
        Assert.Contains("MainUI/BuyCoinPanel/coin: 1300", screen);
    }

    [Fact]
    public void AnEmptyCdKeyIsIgnoredAndATypedOneIsRefused()
    {
        var game = new GameRun();
        // Button_4 opens inputUI. Pressing get with no text sends no request, since no
        // getCDKeyData reaches the log, and the panel stays open.
        string screen = game.Run("wait 10", "press MainUI onGameCenterClick", "press gameCenterUI onButtonClick Button_4", "press inputUI onGetClick", "screen");
        Assert.Contains("[inputUI]", screen);
        Assert.DoesNotContain("getCDKeyData", game.Log.ToString());
        screen = game.Run("type BEAR-2014", "press inputUI onGetClick", "screen");
        Assert.Contains("onGotCDKeyData:{\"status\":0", game.Log.ToString());
        Assert.Contains("AlertTip(Clone): 无效的操作!", screen);
        Assert.Null(game.Saved("gamePackage_"));
        Assert.DoesNotContain("[inputUI]", screen);
        Assert.DoesNotContain("[shotLoadingUI]", screen);
    }

    [Fact]
    public void ACdKeyReplyGivesItsItemsAsAListOrKeyed()
    {
        var game = new GameRun();
        game.Run("wait 10");
        // AldeniaSDK is reached through PlatformSDKManager's static instance. Switching its
        // private isEditor on makes getCDKey parse the getCDKeyStr_editor text instead of calling
        // out; its default reply holds a list whose second item has num 200.
        dynamic sdk = ((dynamic)game.Type("PlatformSDKManager").GetField("instance").GetValue(null)).aldeniaSdk;
        System.Type type = game.Type("AldeniaSDK");
        type.GetField("isEditor", BindingFlags.NonPublic | BindingFlags.Instance).SetValue((object)sdk, true);
        Assert.Equal(200, (int)sdk.getCDKey("BEAR-2014").items[1].num);
        // The replacement reply keys its items by id ("3") instead of listing them. Its single
        // item still comes out at index 0 with num 300.
        type.GetField("getCDKeyStr_editor", BindingFlags.NonPublic | BindingFlags.Instance).SetValue((object)sdk, "{'status':1,'data':{'3':{'type':2,'goodId':1,'num':300}}}");
        Assert.Equal(300, (int)sdk.getCDKey("BEAR-2014").items[0].num);
    }

    [Fact]
    public void WithoutNetworkTheGameCenterShowsTheInternetTip()
    {
        var game = new GameRun(before: g => g.Set("AndroidStubs.PaymentJoy", "HaveInternet", false));
        string screen = game.Run("wait 10", "press MainUI onGameCenterClick", "press gameCenterUI onButtonClick Button_6", "screen");
        Assert.Contains("[internetTipUI]", screen);
        screen = game.Run("press internetTipUI OnClose", "press gameCenterUI onButtonClick Button_4", "type BEAR-2014", "press inputUI onGetClick", "screen");
        Assert.Contains("[internetTipUI]", screen);
        Assert.DoesNotContain("SdkAPI page: old rank", game.Log.ToString());
        Assert.DoesNotContain("onGotCDKeyData", game.Log.ToString());
        // The player id that the Java side gives stays on the activity page, as no server reply replaces it.
        screen = game.Run("press PlatformSDKManager onGotUid 777", "press MainUI onGameCenterClick", "press gameCenterUI onButtonClick Button_3", "press RankPanelUI onGoClick", "screen");
        // onGotUid is the Java side's callback, called here directly with 777.
        Assert.Contains("activityDesUI/gameIdLabel: 游戏ID:777", screen);
    }

    [Fact]
    public void OnlineRankShowsTheKeptScoresAndItsRewardIsClaimed()
    {
        // Bear's 900 comes before the player's own 500, and uid 10000001 is the player's. That
        // makes myRank 2 and the online count 2, and onGoClick later shows 10000001 as the game
        // ID.
        var game = WithData("{\"scores\": [{\"uid\": \"20000002\", \"nickname\": \"Bear\", \"score\": 900}, {\"uid\": \"10000001\", \"nickname\": \"Me\", \"score\": 500}],"
            + " \"reward\": {\"game\": {\"gold\": 300, \"goods\": \"9_5\"}, \"card\": {\"rank\": 1, \"msg\": \"You won\"}}}");
        string screen = game.Run("wait 10", "press MainUI onGameCenterClick", "press gameCenterUI onButtonClick Button_3", "screen");
        Assert.Contains("RankPanelUI/listView/item_1/nameLabel: Bear", screen);
        Assert.Contains("RankPanelUI/listView/item_2/scoreLabel: 500", screen);
        Assert.Contains("RankPanelUI/myRank/rankLabel: 2", screen);
        Assert.Contains("RankPanelUI/curRankLabel: 实时排行榜 共有2玩家在线", screen);
        // The reward card's "msg" becomes the input tip. The typed phone number loses its spaces:
        // "138 0000 0000" becomes "13800000000".
        screen = game.Run("press RankPanelUI onGetRewardClick", "press RewardPanel onPhoneSpClick", "type 138 0000 0000", "screen");
        Assert.Contains("RewardPanel/inputGroup/inputTipsLabel: You won", screen);
        Assert.Contains("RewardPanel/inputGroup/phoneLabel: 13800000000", screen);
        screen = game.Run("press RewardPanel onSubmitClick", "screen");
        // The reward's "gold" of 300 is shown and granted as diamonds, 20 + 300 = 320. Its goods
        // "9_5" are shown as 5 lottery chances, and lotteryNum is saved as 15.
        Assert.Contains("RewardPanel/rewardGroup/rewardTipsLabel: 获得:钻石 x300.抽奖机会 x5.", screen);
        Assert.Contains("MainUI/BuyCoinPanel/diamond: 320", game.Run("press RewardPanel onRecieveClick", "wait 1", "screen"));
        Assert.Equal("i lotteryNum=15", game.Saved("lotteryNum"));
        string data = File.ReadAllText(Path.Combine(game.Data, "gamecenter.json"));
        Assert.Contains("\"phone\": \"13800000000\"", data);
        Assert.Contains("\"gold\": 300", data);
        Assert.DoesNotContain("\"reward\"", data);
        screen = game.Run("press RankPanelUI onGoClick", "screen");
        Assert.Contains("activityDesUI/gameIdLabel: 游戏ID:10000001", screen);
    }

    [Fact]
    public void EachRankReplyShowsItsOwnRowsAndTheCountdownRuns()
    {
        // The player's score is dated now and the other two a week earlier. The current rank
        // therefore lists only "Me", while onLastClick shows the earlier period, Owl at 700 and
        // then Fox at 600.
        string now = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), before = System.DateTime.Now.AddDays(-7).ToString("yyyy-MM-dd HH:mm:ss");
        var game = WithData("{\"scores\": [{\"uid\": \"10000001\", \"nickname\": \"Me\", \"score\": 500, \"time\": \"" + now + "\"},"
            + " {\"uid\": \"20000003\", \"nickname\": \"Owl\", \"score\": 700, \"time\": \"" + before + "\"}, {\"uid\": \"20000004\", \"nickname\": \"Fox\", \"score\": 600, \"time\": \"" + before + "\"}]}");
        string screen = game.Run("wait 10", "press MainUI onGameCenterClick", "press gameCenterUI onButtonClick Button_3", "wait 1", "screen");
        Assert.Contains("RankPanelUI/listView/item_1/nameLabel: Me", screen);
        // The countdown line is captured and must change within 120 seconds, which shows that it
        // ticks.
        string countdown = screen.Split('\n').First(l => l.Contains("overTimeLabel"));
        Assert.DoesNotContain(countdown, game.Run("wait 120", "screen"));
        screen = game.Run("press RankPanelUI onLastClick", "wait 1", "screen");
        Assert.Contains("RankPanelUI/listView/item_2/nameLabel: Fox", screen);
        // Reopening goes back to the current period. Its one row is "Me" and the second row is the
        // "--" placeholder, and no reply fails to parse along the way.
        screen = game.Run("press RankPanelUI onCloseClick", "press gameCenterUI onButtonClick Button_3", "wait 1", "screen");
        Assert.Contains("RankPanelUI/listView/item_1/nameLabel: Me", screen);
        Assert.Contains("RankPanelUI/listView/item_2/nameLabel: --", screen);
        Assert.DoesNotContain("allRankJson error.", game.Log.ToString());
    }

    [Fact]
    public void ARankReplyWithoutThePlayersOwnRankSendsTheirScore()
    {
        var game = new GameRun();
        string screen = game.Run("wait 10", "press MainUI onGameCenterClick", "press gameCenterUI onButtonClick Button_3", "screen");
        Assert.Contains("RankPanelUI/myRank/rankLabel: --", screen);
        screen = game.Run("press RankPanelUI onCloseClick", "press gameCenterUI onButtonClick Button_3", "screen");
        Assert.Contains("RankPanelUI/myRank/nameLabel: 我", screen);
        Assert.Contains("RankPanelUI/myRank/rankLabel: 1", screen);
    }

    [Fact]
    public void JavaCallbacksGrantWhatTheyCarryAndLogsReachTheStandIn()
    {
        var game = new GameRun();
        // giveUserReward grants four items in order: 100 coins, 5 diamonds, item 1 ×2 and the
        // unlock from "7_5". The CostTicket calls add the number after the underscore. Coins come
        // to 1000 + 100 + 50 + 100 = 1250 and diamonds to 20 + 5 + 7 + 3 = 35.
        string screen = game.Run("wait 10", "press PlatformSDKManager giveUserReward {\"data\":[\"2_100\",\"3_5\",\"1_1_2\",\"7_5\"]}",
            "press PlatformSDKManager AddCoin 50", "press PlatformSDKManager AddDidmond 7", "press PlatformSDKManager AddCoinAndCostTicket 5_100",
            "press PlatformSDKManager AddDidmondCostTicket 15_3", "press PlatformSDKManager AddItem 1_2", "screen");
        Assert.Contains("AlertTip(Clone): 恭喜你获得金币x100\\n恭喜你获得钻石x5\\n恭喜你获得安全帽x2\\n恭喜你解锁了小天使\\n", screen);
        Assert.Contains("MainUI/BuyCoinPanel/coin: 1250", screen);
        Assert.Contains("MainUI/BuyCoinPanel/diamond: 35", screen);
        game.Run("press PlatformSDKManager onGotPuzzlePieceData {\"status\":1,\"data\":1}",
            "press PlatformSDKManager share news", "press PlatformSDKManager OpenTaobaoUrl http://t.example/a",
            "press MainUI OnProp", "press PropUI BuyHelmet");
        Assert.Contains("card_key_", game.Prefs);
        Assert.Contains("AddItemForSDK____itemId:1,itemNum:2", game.Log.ToString());
        Assert.Contains("SdkAPI page: share 3 news", game.Log.ToString());
        Assert.Contains("Taobao link http://t.example/a", game.Log.ToString());
        // Log entries are stored in gamecenter.json as JSON strings, so their quotes appear
        // escaped.
        Assert.Contains("{\\\"logid\\\":\\\"2\\\",\\\"itemId\\\":\\\"100\\\"}", File.ReadAllText(Path.Combine(game.Data, "gamecenter.json")));
        dynamic sdk = game.Type("PlatformSDKManager").GetField("instance").GetValue(null);
        // Two uses of item 801 and then a game over make the newest log entry count them as
        // "801_2" in its itemCosts.
        sdk.useItem(801);
        sdk.useItem(801);
        sdk.onGameOver(10, 20, 0);
        JsonArray logs = JsonNode.Parse(File.ReadAllText(Path.Combine(game.Data, "gamecenter.json")))["logs"].AsArray();
        Assert.Equal("[\"801_2\"]", (string)JsonNode.Parse((string)logs[logs.Count - 1])["itemCosts"]);
    }
}
