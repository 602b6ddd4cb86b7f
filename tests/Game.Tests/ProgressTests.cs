// J23-J25: missions, achievements, cards and puzzle, through the host's scene and commands; and the branches they rest
// on (a mission already complete that is met again, an achievement tier claimed twice, the sixteenth card that waits
// for the game center, whose stand-in refuses it).
using System.IO;
using System.Linq;
using Xunit;

public class ProgressTests
{
    static dynamic Self(GameRun game, string type) { return game.Type(type).GetField("self").GetValue(null); }

    /// <summary>Saved PlayerPrefs for a run that has not started yet: "i key=n" and "s key=text" as written, and
    /// "key=value" strings encoded as the game encodes them.</summary>
    static void Prefs(GameRun game, params string[] entries)
    {
        foreach (string entry in entries)
        {
            string line = entry;
            if (entry[1] != ' ')
            {
                string[] pair = entry.Split('=');
                string code = (string)game.Type("MD5Code").GetMethod("Encode").Invoke(null, new object[] { pair[1] });
                line = "s " + pair[0] + "=" + code.Replace("\\", "\\\\").Replace("=", "\\=");
            }
            File.AppendAllText(Path.Combine(game.Data, "PlayerPrefs.txt"), line + "\n");
        }
    }

    static string Saved(GameRun game, string key)
    {
        return File.ReadAllLines(Path.Combine(game.Data, "PlayerPrefs.txt")).FirstOrDefault(l => l.Substring(2).StartsWith(key + "="));
    }

    [Fact]
    public void TheMissionScreenShowsTheStageAndItsAwardLeadsToTheNextStage()
    {
        var game = new GameRun(before: g => Prefs(g, "i curMissionId=2", "i playtime=1"));
        string screen = game.Run("wait 10", "press UICamera ShowMissionUI", "screen");
        Assert.Contains("missionPanel/mission1/detail2: Start 2 runs(1/2)", screen);
        Assert.Contains("missionPanel/mission2/detail2: Slide past 1 obstacle(0/1)", screen);
        Assert.Contains("missionPanel/mission3/detail2: Use 1 helmet(0/1)", screen);
        dynamic panel = Self(game, "UIManager").MissionUI.transform.Find("missionPanel");
        Assert.Equal("3001", (string)panel.Find("awardBoard/awardIcon").GetComponent(game.Type("UISprite")).spriteName);
        screen = game.Run("press missionPanel JumpMission mission1/jumpBtn", "press missionPanel JumpMission mission2/jumpBtn",
            "press missionPanel JumpMission mission3/jumpBtn", "wait 3", "screen");
        Assert.Contains("MainUI/BuyCoinPanel/diamond: 25", screen);
        Assert.Contains("missionPanel/mission1/detail2: Pick up 1 glider(0/1)", screen);
        Assert.Contains("missionPanel/awardBoard/awardDetail: x2", screen);
        Assert.Equal("i curMissionId=3", Saved(game, "curMissionId"));
        Assert.Contains("[RankListUI]", game.Run("press MissionUI OnRank", "screen"));
        screen = game.Run("press RankListUI OnMission", "press MissionUI OnBack", "wait 2", "screen");
        Assert.DoesNotContain("[MissionUI]", screen);
        Assert.Contains("[MainUI]", screen);
    }

    [Fact]
    public void AMissionAlreadyCompleteThatIsMetAgainIsKeptOnce()
    {
        var game = new GameRun(before: g => Prefs(g, "i curMissionId=2", "s completeIdsStr=4", "i playtime=2"));
        Assert.Contains("mission1/detail2: Start 2 runs(2/2)", game.Run("wait 10", "press UICamera ShowMissionUI", "screen"));
        Assert.Equal("s completeIdsStr=4", Saved(game, "completeIdsStr"));
        Assert.Null(Saved(game, "playtime"));
        Assert.Equal(0, Self(game, "MissionCompleteTipUI").transform.childCount);
    }

    [Fact]
    public void AnAchievementTierIsGrantedOnceAndAFurtherTierWaitsForItsPoints()
    {
        var game = new GameRun(before: g => Prefs(g, "achievement_achievementPoint=50"));
        string screen = game.Run("wait 10", "press MainUI onGameCenterClick", "press gameCenterUI onButtonClick Button_5", "screen");
        Assert.Contains("achievementUI/numTip/numTipLabel: 1", screen);
        screen = game.Run("press achievementUI onGoClick", "press achieveRewardUI onGetReward item_1", "press achieveRewardUI onGetReward item_1",
            "press achieveRewardUI onGetReward item_2", "press achieveRewardUI OnClose", "screen");
        Assert.Contains("AlertTip(Clone): 恭喜你获得金币x3000\\n恭喜你获得安全帽x5", screen);
        Assert.Single(screen.Split('\n').Where(l => l.Contains("AlertTip(Clone)")));
        Assert.Contains("MainUI/BuyCoinPanel/coin: 4000", screen);
        Assert.Equal(5, (int)game.Type("PropManager").GetProperty("HelmetNum").GetValue(null));
        Assert.DoesNotContain("numTipLabel", screen);
    }

    [Fact]
    public void ThePuzzlePanelCountsCardsAndCouponsAndItsButtonsFollowTheCount()
    {
        string[] cards = Enumerable.Range(0, 16).Select(i => "card_key_" + i / 4 + "_" + i % 4 + "=1").ToArray();
        var game = new GameRun(before: g => Prefs(g, cards.Take(5).Append("ticket_key_15=2").ToArray()));
        string screen = game.Run("wait 10", "press MainUI OnMission", "screen");
        Assert.Contains("PuzzleUI/group_1: 4张", screen);
        Assert.Contains("PuzzleUI/group_2: 1张", screen);
        Assert.Contains("PuzzleUI/num15Label: 2", screen);
        dynamic puzzle = Self(game, "PuzzleUI");
        Assert.True(puzzle.goBtn.activeSelf && !puzzle.getBtn.activeSelf);
        Assert.Contains("[activityDesUI]", game.Run("press PuzzleUI onGoClick", "screen"));
        game = new GameRun(before: g => Prefs(g, cards));
        game.Run("wait 10", "press MainUI OnMission");
        puzzle = Self(game, "PuzzleUI");
        Assert.True(!puzzle.goBtn.activeSelf && puzzle.getBtn.activeSelf);
    }

    [Fact]
    public void AnAwardedPuzzlePieceShowsAndItsGotoLeadsToTheMenuAndTheLottery()
    {
        var game = new GameRun();
        game.Run("wait 10", "press PuzzleManager AddPuzzle", "press PuzzleManager ShowAwardPuzzle");
        dynamic manager = Self(game, "PuzzleManager");
        int id = manager.awardPuzzleId;
        Assert.Equal((string)manager.puzzleNames[id], (string)Self(game, "UIManager").GetPuzzleUI.GetComponent(game.Type("GetPuzzleUI")).puzzle.spriteName);
        Assert.Contains("s PuzzleGroup" + id / 4 + "=", Saved(game, "PuzzleGroup" + id / 4));
        string screen = game.Run("screen");
        Assert.Contains("[GetPuzzleUI]", screen);
        screen = game.Run("press GetPuzzleUI OnGoto", "screen");
        Assert.DoesNotContain("[GetPuzzleUI]", screen);
        Assert.Contains("[MainUI]", screen);
        Assert.Contains("[PuzzleUI]", screen);
        Assert.True(Self(game, "UIManager").MainUI.GetComponent(game.Type("MainUI")).moneyPanel.activeSelf);
    }
}
