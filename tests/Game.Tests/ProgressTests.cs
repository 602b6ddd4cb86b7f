// J23-J25: missions, achievements, cards and puzzle, through the host's scene and commands; and the branches they rest
// on (a mission already complete that is met again, an achievement tier claimed twice, the sixteenth card that waits
// for the game center, whose stand-in refuses it).
using System;
using System.Linq;
using Xunit;

public class ProgressTests
{
    /// <summary>
    /// Prefix of screen paths under the UI anchor.
    /// </summary>
    const string A = "UI Root/Camera/Anchor/";

    /// <summary>A player plays a run on the first road: the middle lane's coins, chest and squirrel, then the left
    /// lane's wall ends it. Closing the revive panel opens the score panel and its chest.</summary>
    static GameRun Ended(GameRun game, Action<GameRun> beforeChest = null)
    {
        game.Run("wait 10", "press MainUI OnPlay");
        // Waits up to 12 for the intro to hand over to a running game before the timed steps
        // start.
        Assert.True(game.Until(() => Running(game), 12));
        // Twelve seconds of running on the middle lane, then the A key steers left into the wall.
        game.Run("wait 12", "key A");
        Assert.True(game.Until(() => game.Self("UIManager").RescurrectionUI.activeSelf, 10));
        // The hook runs while the revive panel is up and before the chest opens on close, so a
        // seed or extra boxes set here reach the chest's rolls.
        beforeChest?.Invoke(game);
        game.Run("press RescurrectionUI OnClose");
        return game;
    }

    /// <summary>
    /// gameState is read as a static field of Master.
    /// </summary>
    static bool Running(GameRun game) { return game.Static("Master", "gameState") == "Running"; }

    [Fact]
    public void TheMissionScreenShowsTheStageAndItsAwardLeadsToTheNextStage()
    {
        // Stage 2 with one run already played, so its first row shows 1 of 2.
        var game = new GameRun(before: g => g.Save("i curMissionId=2", "i playtime=1"));
        // The UI camera's clip into the mission screen shows it as it ends.
        string screen = game.Run("wait 10", "press UIManager SwitchToMission", "wait 1.5", "screen");
        Assert.Contains("missionPanel/mission1/detail2: Start 2 runs(1/2)", screen);
        Assert.Contains("missionPanel/mission2/detail2: Slide past 1 obstacle(0/1)", screen);
        Assert.Contains("missionPanel/mission3/detail2: Use 1 helmet(0/1)", screen);
        dynamic panel = game.Self("UIManager").MissionUI.transform.Find("missionPanel");
        // The award icon's sprite name is read straight from the panel's awardBoard.
        Assert.Equal("3001", (string)panel.Find("awardBoard/awardIcon").GetComponent(game.Type("UISprite")).spriteName);
        // Jumping all three rows completes the stage. After three seconds the award is paid and
        // stage 3 shows, with its own award count.
        screen = game.Run("press missionPanel JumpMission mission1/jumpBtn", "press missionPanel JumpMission mission2/jumpBtn",
            "press missionPanel JumpMission mission3/jumpBtn", "wait 3", "screen");
        Assert.Contains("MainUI/BuyCoinPanel/diamond: 25", screen);
        Assert.Contains("missionPanel/mission1/detail2: Pick up 1 glider(0/1)", screen);
        Assert.Contains("missionPanel/awardBoard/awardDetail: x2", screen);
        // Saved returns the pref as a type letter, key and value, so the stage id is checked as
        // saved.
        Assert.Equal("i curMissionId=3", game.Saved("curMissionId"));
        Assert.Contains("[RankListUI]", game.Run("press MissionUI OnRank", "screen"));
        // From the rank list back to the mission screen, then OnBack returns to the menu.
        screen = game.Run("press RankListUI OnMission", "press MissionUI OnBack", "wait 2", "screen");
        Assert.DoesNotContain("[MissionUI]", screen);
        Assert.Contains("[MainUI]", screen);
    }

    [Fact]
    public void AShortRunMeetsTheFirstStageAndTheMissionScreenGivesItsAward()
    {
        var game = new GameRun(before: g => g.Save("i isGuide=1"));
        game.Run("wait 10", "press MainUI OnPlay");
        Assert.True(game.Until(() => Running(game), 12));
        // Thirty seconds of running meets all three first-stage rows. The mission screen is opened
        // from the menu after pausing out of the run.
        string screen = game.Run("wait 30", "press GameRunUI OnPause", "press PauseUI OnMenu", "wait 2", "press UICamera ShowMissionUI", "screen");
        Assert.Contains("missionPanel/mission1/detail2: Run 20 m", screen);
        // Mission ids run three per stage, so stage n row k has id 3(n-1)+k: stage 1 is 1,2,3, and
        // the stage 2 rows below are 4 and 5.
        Assert.Equal("s completeIdsStr=1,2,3", game.Saved("completeIdsStr"));
        // Three seconds later the award has been paid and stage 2 shows, with the finished run
        // counted as 1 of 2.
        screen = game.Run("wait 3", "screen");
        Assert.Contains("MainUI/BuyCoinPanel/coin: 1100", screen);
        Assert.Contains("missionPanel/mission1/detail2: Start 2 runs(1/2)", screen);
        Assert.Equal("i curMissionId=2", game.Saved("curMissionId"));
    }

    [Fact]
    public void TheAwardIsPaidOnceWhenTheMissionScreenClosesAsItIsPaid()
    {
        var game = new GameRun();
        // The mission screen is closed right after the jumps and opened again. The award must
        // still be paid once, and stage 2 shows no runs yet.
        string screen = game.Run("wait 10", "press UIManager SwitchToMission", "wait 1.5", "press missionPanel JumpMission mission1/jumpBtn",
            "press missionPanel JumpMission mission2/jumpBtn", "press missionPanel JumpMission mission3/jumpBtn", "press MissionUI OnBack",
            "wait 3", "press UICamera ShowMissionUI", "wait 3", "screen");
        Assert.Contains("MainUI/BuyCoinPanel/coin: 1100", screen);
        Assert.Contains("missionPanel/mission1/detail2: Start 2 runs(0/2)", screen);
    }

    [Fact]
    public void AMissionMetAsARunStartsIsCompletedWithATip()
    {
        // One run is saved on stage 2, so starting a second meets row 1, whose id is 4.
        var game = new GameRun(before: g => g.Save("i isGuide=1", "i curMissionId=2", "i playtime=1"));
        game.Run("wait 10", "press MainUI OnPlay");
        Assert.True(game.Until(() => Running(game), 12));
        Assert.Equal("s completeIdsStr=4", game.Saved("completeIdsStr"));
        dynamic tips = game.Self("MissionCompleteTipUI").transform;
        // The tip is the first child of the tip holder, and its detail label names the mission.
        Assert.Equal("任务:Start 2 runs 完成", (string)tips.GetChild(0).Find("detail").GetComponent(game.Type("UILabel")).text);
        Assert.Contains("GameRunUI/missionPanel/mission1/detail2: Start 2 runs(2/2)", game.Run("screen"));
        game.Run("wait 4.5");
        // After 4.5 s the tip has been removed from the holder.
        Assert.Equal(0, (int)tips.childCount);
    }

    [Fact]
    public void AMissionAlreadyCompleteThatIsMetAgainIsKeptOnce()
    {
        // Id 4 is already complete and playtime already 2, so showing the screen must not add the
        // id, count a run or raise a tip.
        var game = new GameRun(before: g => g.Save("i curMissionId=2", "s completeIdsStr=4", "i playtime=2"));
        Assert.Contains("mission1/detail2: Start 2 runs(2/2)", game.Run("wait 10", "press UICamera ShowMissionUI", "screen"));
        Assert.Equal("s completeIdsStr=4", game.Saved("completeIdsStr"));
        Assert.Equal("i playtime=2", game.Saved("playtime"));
        Assert.Equal(0, game.Self("MissionCompleteTipUI").transform.childCount);
    }

    [Fact]
    public void AMarkerStageShowsOnTheMissionScreenBeforeAnyRun()
    {
        var game = new GameRun(before: g => g.Save("i curMissionId=3"));
        // Stage 3 row 2 is a marker mission, and it must build its row before any run without
        // logging an exception.
        Assert.Contains("mission2/detail2: Pass marker 1", game.Run("wait 10", "press UICamera ShowMissionUI", "screen"));
        Assert.DoesNotContain("Exception", game.Log.ToString());
    }

    [Fact]
    public void TheLotteryRowCountsSpinsAndTheSlideMissionClearsOnlyItsOwnCount()
    {
        var game = new GameRun(before: g => g.Save("i curMissionId=4"));
        // Stage 4 row 2 counts lottery spins, shown as 0 of 1.
        Assert.Contains("mission2/detail2: Spin the lottery once(0/1)", game.Run("wait 10", "press UICamera ShowMissionUI", "screen"));
        game = new GameRun(before: g => g.Save("i curMissionId=2", "i playtime=1"));
        // A second game: one slide completes id 5 and resets only the slide count. The run count
        // of 1 is left as it was.
        game.Run("wait 10", "press PlayerData AddSlideObstacle", "press UICamera ShowMissionUI");
        Assert.Equal("s completeIdsStr=5", game.Saved("completeIdsStr"));
        Assert.Equal(0, (int)game.Self("PlayerData").GetSlideObstacle());
        Assert.Equal("i playtime=1", game.Saved("playtime"));
    }

    [Fact]
    public void TheLastStagePaysItsAwardOnceAndStaysFinishedAfterARestart()
    {
        var game = new GameRun(before: g => g.Save("i curMissionId=5"));
        // The screen is closed after the award and opened again, checking that the last stage pays
        // once.
        game.Run("wait 10", "press UICamera ShowMissionUI", "press missionPanel JumpMission mission1/jumpBtn",
            "press missionPanel JumpMission mission3/jumpBtn", "wait 3", "press MissionUI OnBack", "wait 2", "press UICamera ShowMissionUI", "wait 3");
        Assert.Equal(1, (int)game.Self("PropManager").rescusiveNum);
        // The saved stage moves past the last one, to 6.
        Assert.Equal("i curMissionId=6", game.Saved("curMissionId"));
        var next = new GameRun(game.Data);
        string screen = next.Run("wait 10", "press UICamera ShowMissionUI", "wait 3", "screen");
        // After the restart the last stage shows as finished, and the revive award is not paid
        // again.
        Assert.Contains("missionPanel/mission1/detail2: Defeat 1 boss(1/1)", screen);
        Assert.DoesNotContain("Exception", next.Log.ToString());
        Assert.Equal(0, (int)next.Self("PropManager").rescusiveNum);
    }

    [Fact]
    public void ARunCountsTowardAchievementsWhoseTipsShowInTurnAndThePanelListsThem()
    {
        GameRun game = Ended(new GameRun(before: g => g.Save("i isGuide=1")));
        // The achievement tips queue: the first shows at once, the next a second later, and all
        // are gone four seconds after that.
        Assert.Contains("achieveCompleteTip/explainLabel: Score 100 in a run", game.Run("screen"));
        Assert.Contains("achieveCompleteTip/explainLabel: Collect 5 coins in a run", game.Run("wait 1", "screen"));
        Assert.DoesNotContain("[achieveCompleteTip]", game.Run("wait 4", "screen"));
        // Only achievements 0, 2, 6 and 10 of the sixteen have a completion key saved after this
        // run.
        Assert.Equal(new[] { 0, 2, 6, 10 }, Enumerable.Range(0, 16).Where(i => game.Saved("achievement_complete" + i) != null));
        // Button_5 of the game center opens the achievement list.
        string screen = game.Run("press ScoreCountUI OnMenu", "press MainUI onGameCenterClick", "press gameCenterUI onButtonClick Button_5", "screen");
        string row = A + "achievementUI/itemParent/item(Clone)/";
        // Each row's name and progress labels are adjacent lines of the screen text, so they are
        // matched together with the newline.
        Assert.Contains(row + "nameLabel: Play 1 run\n" + row + "progressLabel: 达成", screen);
        Assert.Contains(row + "nameLabel: Kick 10 in all\n" + row + "progressLabel: 1/10", screen);
        Assert.Contains(row + "nameLabel: Run 20 m in a run\n" + row + "progressLabel: 未达成", screen);
        Assert.Contains("achievementUI/numTip/numTipLabel: 2", screen);
    }

    [Fact]
    public void EachAchievementTierIsGrantedOnceAndTheRoleItGivesCounts()
    {
        // 1000 saved achievement points open six reward tiers, and the counter reads 6.
        var game = new GameRun(before: g => g.Save("achievement_achievementPoint=1000"));
        string screen = game.Run("wait 10", "press sevenDayRewardUI OnSure", "press MainUI onGameCenterClick", "press gameCenterUI onButtonClick Button_5", "screen");
        Assert.Contains("achievementUI/numTip/numTipLabel: 6", screen);
        game.Run("press achievementUI onGoClick");
        // Claims all six tiers in order and counts one congratulation tip per tier.
        screen = game.Run(Enumerable.Range(1, 6).Select(i => "press achieveRewardUI onGetReward item_" + i).Append("screen").ToArray());
        Assert.Equal(6, screen.Split('\n').Count(l => l.Contains("AlertTip(Clone): 恭喜你")));
        Assert.Contains("AlertTip(Clone): 恭喜你获得金币x8000\\n恭喜你获得安全帽x5\\n恭喜你获得吸铁石x5\\n恭喜你获得开场飞行x5", screen);
        Assert.Contains("AlertTip(Clone): 恭喜你解锁了新的角色 海盗熊", screen);
        Assert.Contains("achieveCompleteTip/explainLabel: Own 2 roles", screen);
        // Claiming tier 1 a second time raises no tip. The balances below count each tier once,
        // and the counter is gone.
        screen = game.Run("press achieveRewardUI onGetReward item_1", "press achieveRewardUI OnClose", "screen");
        Assert.Contains("MainUI/BuyCoinPanel/coin: 37500", screen);
        Assert.Contains("MainUI/BuyCoinPanel/diamond: 150", screen);
        // HelmetNum is a static property of PropManager.
        Assert.Equal(15, (int)game.Type("PropManager").GetProperty("HelmetNum").GetValue(null));
        Assert.True((bool)game.Self("RoleManager").IsRoleUnlock(7));
        Assert.DoesNotContain("numTipLabel", screen);
    }

    [Fact]
    public void ThePuzzlePanelCountsCardsAndCouponsAndItsButtonsFollowTheCount()
    {
        // Card i is saved under its group i/4 and place i%4, so card 5 is card_key_1_1. Taking
        // five fills group 0 and one card of group 1, shown as 4 and 1 on the 1-based group
        // labels.
        string[] cards = Enumerable.Range(0, 16).Select(i => "card_key_" + i / 4 + "_" + i % 4 + "=1").ToArray();
        var game = new GameRun(before: g => g.Save(cards.Take(5).Append("ticket_key_15=2").ToArray()));
        string screen = game.Run("wait 10", "press MainUI OnMission", "screen");
        Assert.Contains("PuzzleUI/group_1: 4张", screen);
        Assert.Contains("PuzzleUI/group_2: 1张", screen);
        Assert.Contains("PuzzleUI/num15Label: 2", screen);
        dynamic puzzle = game.Self("PuzzleUI");
        // With cards missing, the go button shows, and it opens the activity description.
        Assert.True(puzzle.goBtn.activeSelf && !puzzle.getBtn.activeSelf);
        Assert.Contains("[activityDesUI]", game.Run("press PuzzleUI onGoClick", "screen"));
        // With all sixteen cards saved, the get button replaces the go button.
        game = new GameRun(before: g => g.Save(cards));
        game.Run("wait 10", "press MainUI OnMission");
        puzzle = game.Self("PuzzleUI");
        Assert.True(!puzzle.goBtn.activeSelf && puzzle.getBtn.activeSelf);
    }

    [Fact]
    public void TheFirstChestGivesACardAndACouponWithTheirTipsAndAnAwardedPieceLeadsToThePuzzlePanel()
    {
        GameRun game = Ended(new GameRun(before: g => g.Save("i isGuide=1")));
        string screen = game.Run("screen");
        Assert.Contains("ScoreCountUI/reward_2/num: x1", screen);
        Assert.Contains("ScoreCountUI/puzzlelabel: 1", screen);
        string prefs = game.Prefs;
        // The first chest saves exactly one of the sixteen card keys and one coupon key, of value
        // 5, 15 or 30.
        Assert.Single(Enumerable.Range(0, 16), i => prefs.Contains("card_key_" + i / 4 + "_" + i % 4 + "="));
        Assert.Single(new[] { 5, 15, 30 }, t => prefs.Contains("ticket_key_" + t + "="));
        // Tapping each reward opens its item tip, which is closed before the next tap.
        Assert.Contains("itemTipUI/itemTipLabel: 实物玩具卡片。", game.Run("press reward_2 onMouseClick", "screen"));
        Assert.Contains("itemTipUI/itemTipLabel: 可以官方淘宝合作店使用", game.Run("press itemTipUI OnClose", "press reward_3 onMouseClick", "screen"));

        // AddPuzzle then ShowAwardPuzzle picks an award piece. The panel's sprite and the saved
        // group key both follow its id, with group id/4.
        game.Run("press itemTipUI OnClose", "press PuzzleManager AddPuzzle", "press PuzzleManager ShowAwardPuzzle");
        dynamic manager = game.Self("PuzzleManager");
        int id = manager.awardPuzzleId;
        Assert.Equal((string)manager.puzzleNames[id], (string)game.Self("UIManager").GetPuzzleUI.GetComponent(game.Type("GetPuzzleUI")).puzzle.spriteName);
        Assert.StartsWith("s PuzzleGroup" + id / 4 + "=", game.Saved("PuzzleGroup" + id / 4));
        screen = game.Run("screen");
        Assert.Contains("[GetPuzzleUI]", screen);
        // OnGoto closes the award panel and the score panel and opens the menu on the puzzle
        // panel, with the money panel showing.
        screen = game.Run("press GetPuzzleUI OnGoto", "screen");
        Assert.DoesNotContain("[GetPuzzleUI]", screen);
        Assert.DoesNotContain("[ScoreCountUI]", screen);
        Assert.Contains("[MainUI]", screen);
        Assert.Contains("PuzzleUI/group_", screen);
        Assert.True(game.Self("UIManager").MainUI.GetComponent(game.Type("MainUI")).moneyPanel.activeSelf);
    }

    [Fact]
    public void TheThirteenthChestOfARunGivesFiveHundredCoinsOrMore()
    {
        GameRun game = Ended(new GameRun(before: g => g.Save("i isGuide=1")), g =>
        {
            g.Seed(1);
            // Twelve extra boxes before the chest opens make its box the thirteenth of the run,
            // with rolls from seed 1.
            for (int i = 0; i < 12; i++) g.Type("ItemDropMgr").GetMethod("AddBox").Invoke(null, null);
        });
        // Takes the text after the reward_1 count prefix, up to the end of that line, and checks
        // it as an integer from 500 to 999.
        Assert.InRange(int.Parse(game.Run("screen").Split("ScoreCountUI/reward_1/num: x")[1].Split('\n')[0]), 500, 999);
    }

    [Fact]
    public void TheSixteenthCardWaitsForTheGameCenterWhichRefusesIt()
    {
        // Fifteen cards are saved, leaving only card 15, card_key_3_3.
        string[] cards = Enumerable.Range(0, 15).Select(i => "card_key_" + i / 4 + "_" + i % 4 + "=1").ToArray();
        GameRun game = Ended(new GameRun(before: g => g.Save(cards.Append("i isGuide=1").ToArray())),
            // A seed whose rolls for the first chest reach a card: the goods roll under 10, then the card roll under 50.
            g => g.Seed(7));
        string log = game.Log.ToString();
        // The request for the last piece goes to the game center, and its reply carries status 0.
        Assert.Contains("getPuzzlePieceData.", log);
        Assert.Contains("onGotPuzzlePieceData:{\"status\":0", log);
        // On that reply the card is not saved, the count stays at 15, and the chest gives reward_1
        // instead.
        Assert.Null(game.Saved("card_key_3_3"));
        string screen = game.Run("screen");
        Assert.Contains("ScoreCountUI/puzzlelabel: 15", screen);
        Assert.Contains("ScoreCountUI/reward_1/num: x", screen);
    }

    [Fact]
    public void PuzzleManagerDecidesWhenARoadLaysAPuzzlePiece()
    {
        var game = new GameRun(before: g => g.Save("i isGuide=1"));
        game.Run("wait 10", "press MainUI OnPlay");
        dynamic map = game.Self("MapManager");
        // Waits up to 30 for Road_1_2 to become the current map, and keeps its name for the
        // reruns.
        Assert.True(game.Until(() => map.curMap != null && ((string)map.curMap.name).StartsWith("Road_1_2"), 30));
        string road = map.curMap.name;
        // Pieces laid above the road's start after its set-up has run with each of these seeds.
        Func<int, int> laid = seeds =>
        {
            // Each seed reruns the road's set-up. Pieces from every rerun stay in the scene, so
            // the count covers all forty.
            for (int seed = 0; seed < seeds; seed++)
            {
                game.Seed(seed);
                game.Run("press MapManager InitMapComponent " + road);
            }
            var start = map.curMap.GetComponent(game.Type("MapNode")).StartPoint.position;
            // The scene objects come from the engine host by reflection. A piece counts only if
            // its y is within 0.01 of 10 above the road's start point.
            return ((System.Collections.IEnumerable)game.Type("UnityEngine.EngineHost").GetMethod("SceneObjects").Invoke(null, null))
                .Cast<dynamic>().Count(g => g.name == "puzzle(Clone)" && Math.Abs((float)g.transform.position.y - ((float)start.y + 10)) < 0.01f);
        };
        // At the count the run has reached, no seed lays a piece.
        Assert.Equal(0, laid(40));
        // With the total map count set to 11, the forty set-ups lay between one and ten pieces.
        map.totalMapCount = 11;
        Assert.InRange(laid(40), 1, 10);
    }
}
