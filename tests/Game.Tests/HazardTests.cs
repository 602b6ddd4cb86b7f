// J9, J12-J14, J26: hazards, death and revive, the end of a run, the boss and the local rank, through the host's scene
// and commands; and the branches they rest on (a helmet, a hurt and a death from one kind of hit, a revive with
// diamonds and one refused by billing, the rank kept to ten and reset on a new day).
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class HazardTests
{
    /// <summary>
    /// This is the prefix that the screen command prints before each UI label's path under the
    /// anchor.
    /// </summary>
    const string A = "UI Root/Camera/Anchor/";

    /// <summary>A saved string's value, unescaped and decoded.</summary>
    static string Decoded(GameRun game, string key)
    {
        // A saved string line reads "s key=text". Skipping key.Length + 3 characters drops "s ",
        // the key and the "=", so for coinReg (7 letters) 10 characters go. The file's escapes for
        // "=" and "\" are then undone before MD5Code decodes the value.
        return game.Decode(game.Saved(key).Substring(key.Length + 3).Replace("\\=", "=").Replace("\\\\", "\\"));
    }

    /// <summary>A player past the guide, with the given saved prefs, who takes the day's reward (1500 coins) and plays
    /// until the run is on.</summary>
    static GameRun Running(params string[] prefs)
    {
        // isGuide=1 is saved with the given prefs before the start, so the run begins without the
        // guide.
        var game = new GameRun(before: g => g.Save(prefs.Append("i isGuide=1").ToArray()));
        game.Run("wait 10", "press sevenDayRewardUI OnSure", "press MainUI OnPlay");
        Assert.True(game.Until(() => game.Static("Master", "gameState") == "Running", 12));
        return game;
    }

    /// <summary>A run steered into the left lane, where the first road's walls end it; returns once the revive panel
    /// is up.</summary>
    static GameRun Dead(params string[] prefs)
    {
        GameRun game = Running(prefs);
        // "key A" moves the runner one lane to the left.
        game.Run("key A");
        Assert.True(game.Until(() => game.Self("UIManager").RescurrectionUI.activeSelf, 20));
        return game;
    }

    /// <summary>The number a label shows (without its "x" before or "M" after).</summary>
    static int Number(string screen, string label) { return int.Parse(screen.Split(A + label + ": ")[1].Split('\n', 'M')[0].TrimStart('x')); }

    /// <summary>A live scene object carrying the script, or null.</summary>
    static dynamic Live(GameRun game, string type)
    {
        // Both the Object type and the script type come from this run's load context, so the
        // lookup sees that run's scene.
        return game.Type("UnityEngine.Object").GetMethod("FindObjectOfType", new[] { typeof(Type) }).Invoke(null, new object[] { game.Type(type) });
    }

    [Fact]
    public void TheTripBringsTheHunterAndAWallEndsTheRun()
    {
        GameRun game = Running();
        dynamic player = game.Self("PlayerControl");
        game.Run("key A");
        // The hunter must show up, come to a local z of -25 or more, and hide again after the
        // death. The run ends with no lives left, plays the head-hit death, and then shows the
        // revive panel in place of the run UI.
        Assert.True(game.Until(() => player.hunter.activeSelf, 10));
        Assert.True(game.Until(() => player.hunter.transform.localPosition.z >= -25f, 2));
        Assert.True(game.Until(() => game.Static("Master", "gameState") == "Die", 5));
        Assert.Equal(0, player.life);
        Assert.True(player.modeCtrl.ani.IsPlaying("DieHithead"));
        Assert.True(game.Until(() => !player.hunter.activeSelf, 3));
        string screen = game.Run("wait 1", "screen");
        Assert.Contains("[RescurrectionUI]", screen);
        Assert.DoesNotContain("[GameRunUI]", screen);
    }

    [Fact]
    public void OneKindOfHitTakesTheHelmetThenALifeThenTheRun()
    {
        // This player has 2 lives and one helmet, saved as an encoded string pref. The helmet
        // takes the first hit: wall60 is switched off and the life count stays at 2.
        GameRun game = Running("i curLife0=2", "helmetNumReg=1");
        dynamic player = game.Self("PlayerControl"), props = game.Self("PropManager"), road = game.Self("MapManager").nextMap.transform;
        dynamic wall = road.Find("wall60").gameObject, wall2 = road.Find("wall100").gameObject, car = road.Find("car");
        float carZ = car.localPosition.z;
        game.Run("key A", "press GameRunUI UseSafeHelmet");
        Assert.True(props.isHelmet);
        Assert.True(game.Until(() => !props.isHelmet, 15));
        Assert.False(wall.activeSelf);
        Assert.Equal(2, player.life);
        // The next hit costs a life and leaves the runner invincible. While invincible, wall100's
        // collider is a trigger and the run goes on.
        Assert.True(game.Until(() => player.life == 1, 6));
        Assert.True(player.invincible);
        game.Run("wait 0.1");
        Assert.True(wall2.collider.isTrigger);
        Assert.Equal("Running", game.Static("Master", "gameState"));
        Assert.True(game.Until(() => game.Static("Master", "gameState") == "Die", 20));
        // The car's local z must have fallen by more than 20 before the run ended.
        Assert.True(car.localPosition.z < carZ - 20);
        Assert.Equal(0, player.life);
    }

    [Fact]
    public void AJumpOverTheMoleAndASlideUnderTheBarCostNoLifeButAMissHurts()
    {
        // Each pass uses a fresh run, one with the jump and one without.
        foreach (bool dodge in new[] { true, false })
        {
            GameRun game = Running("i curLife0=2");
            dynamic player = game.Self("PlayerControl"), maps = game.Self("MapManager");
            // The at() distances below follow the layouts of roads 1_1 and 1_3, so the test waits
            // for one of them.
            Assert.True(game.Until(() => maps.curMap.name == "Road_1_1" || maps.curMap.name == "Road_1_3", 60));
            // Along the left lane, under its first bar and off before its monkeys, then the right lane past the river
            // and the trap: the mole at 120, the bar at 160.
            Action<float, string> at = (z, command) =>
            {
                // This waits in steps of 0.1 seconds, at most 200 of them (20 seconds), until the
                // runner's z in the current road's own space passes the mark, and then sends the
                // command.
                for (int i = 0; i < 200 && maps.curMap.transform.InverseTransformPoint(player.transform.position).z < z; i++) game.Run("wait 0.1");
                game.Run(command);
            };
            at(0, "key A");
            at(54, "swipe down");
            at(68, "key D");
            at(92, "key D");
            // A jump at 106 clears the mole at 120, and the life count is read at 126. Without the
            // jump one of the 2 lives is lost, and the run is then expected to end within 5
            // seconds.
            at(106, dodge ? "key W" : "wait 0");
            at(126, "wait 0");
            Assert.Equal(dodge ? 2 : 1, player.life);
            if (!dodge) { Assert.True(game.Until(() => game.Static("Master", "gameState") == "Die", 5)); continue; }
            // A slide at 150 passes under the bar at 160, and at 166 both lives remain.
            at(150, "swipe down");
            at(166, "wait 0");
            Assert.Equal(2, player.life);
        }
    }

    [Fact]
    public void DeathOpensTheRevivePanelWhereTenDiamondsReviveTheRunner()
    {
        GameRun game = Dead();
        string screen = game.Run("screen");
        // The default 20 diamonds are offered. Since there is no saved rank, the detail text
        // places the runner first.
        Assert.Contains(A + "RescurrectionUI/diamondNum: 20", screen);
        Assert.True(Number(screen, "RescurrectionUI/score") > 0);
        Assert.Contains(A + "RescurrectionUI/detail: 恭喜你成功打败全国[ff0000]所有玩家[-].\\n成为第一名！", screen);
        // OnSave costs 10 diamonds, 20 to 10. The run resumes invincible, with the runner at x 0.
        screen = game.Run("press RescurrectionUI OnSave", "wait 0.5", "screen");
        Assert.DoesNotContain("[RescurrectionUI]", screen);
        Assert.Contains("[GameRunUI]", screen);
        Assert.Equal(10, game.Type("PlayerData").GetProperty("Diamond").GetValue(null));
        dynamic player = game.Self("PlayerControl");
        Assert.Equal("Running", game.Static("Master", "gameState"));
        Assert.True(player.invincible);
        Assert.Equal(0f, player.transform.position.x);
    }

    [Fact]
    public void WithoutDiamondsBillingRefusesTheReviveAndAnOrdinaryScoreGetsTheLocalEstimate()
    {
        // Five diamonds are too few for a revive. A saved day's best of 100000 keeps the runner
        // from first place, so the detail shows an estimated percentage instead.
        GameRun game = Dead("diamondReg=5", "i beat_percent=50", "i beat_leaveScore=100", "s rank1=1_1_100000_" + DateTime.Now.Day);
        string screen = game.Run("screen");
        // The expected percentage is the score halved and held to 1–100. For example, a score of
        // 130 gives 65%.
        int percent = Math.Clamp(Number(screen, "RescurrectionUI/score") / 2, 1, 100);
        Assert.Contains(A + "RescurrectionUI/detail: 恭喜你成功打败全国[ff0000]" + percent + "%的玩家[-].", screen);
        screen = game.Run("press RescurrectionUI OnSave", "wait 1", "screen");
        Assert.Contains("PaymentJoy charge 6 failed", game.Log.ToString());
        Assert.Contains("[RescurrectionUI]", screen);
        Assert.Contains(A + "RescurrectionUI/diamondNum: 5", screen);
        Assert.Equal("Die", game.Static("Master", "gameState"));
    }

    [Fact]
    public void TheEndOfARunAddsCoinsExperienceAndTheChestAndTheEggLeadsToThePetPage()
    {
        // With 95 experience, a run's distance crosses 100. The level goes to 1 and 100 is taken
        // off, so a distance of 30 would save 25.
        GameRun game = Dead("i roleExp0=95");
        string screen = game.Run("press RescurrectionUI OnClose", "wait 4", "screen");
        int score = Number(screen, "ScoreCountUI/score"), distance = Number(screen, "ScoreCountUI/distance"), chest = Number(screen, "ScoreCountUI/reward_1/num");
        Assert.Contains(A + "ScoreCountUI/coin: 0", screen);
        Assert.Contains(A + "ScoreCountUI/level: 1", screen);
        Assert.Equal("i roleExp0=" + (95 + distance - 100), game.Saved("roleExp0"));
        Assert.Equal("i roleLevel0=1", game.Saved("roleLevel0"));
        // No coins were picked up during the run, so the saved coins are the 1500 from the reward
        // plus the chest.
        Assert.Equal((1500 + chest).ToString(), Decoded(game, "coinReg"));
        Assert.False(game.Self("ScoreCountPanel").goldBox.activeSelf);
        // The new rank entry starts with "0_" and ends with the run's score and today's day of the
        // month. The distance is also added to the total-distance achievement.
        Assert.StartsWith("s rank1=0_", game.Saved("rank1"));
        Assert.EndsWith("_" + score + "_" + DateTime.Now.Day, game.Saved("rank1"));
        Assert.Equal(distance.ToString(), Decoded(game, "achievement_totalDistance"));
        Assert.Contains("petTipLabel: 恭喜你获得[ff0000]Pet 1[-]宠物蛋!", screen);
        // Opening the egg leaves the score panel for the main menu, where the new-pet panel opens.
        screen = game.Run("press ScoreCountUI OnOpenEggClick", "screen");
        Assert.Contains("[MainUI]", screen);
        Assert.Contains("[NewPetUI]", screen);
        Assert.DoesNotContain("[ScoreCountUI]", screen);
    }

    [Fact]
    public void AtTheLastLevelARunsExperienceGathersWithoutRaisingTheLevel()
    {
        // At level 99, experience keeps adding the distance and the level does not rise.
        GameRun game = Dead("i roleLevel0=99", "i roleExp0=5050");
        string screen = game.Run("press RescurrectionUI OnClose", "wait 4", "screen");
        Assert.Contains(A + "ScoreCountUI/level: 99", screen);
        Assert.Equal("i roleExp0=" + (5050 + Number(screen, "ScoreCountUI/distance")), game.Saved("roleExp0"));
    }

    [Fact]
    public void ExperienceGoesToTheRoleThatRanAndTheChestAddsToANewPlayersThousandCoins()
    {
        // boughtRole2 lets two NextRole presses, each given 1.5 seconds, reach role 2. No day's
        // reward is taken here, so the wallet starts at 1000 coins.
        var game = new GameRun(before: g => g.Save("i isGuide=1", "i boughtRole2=1", "i roleExp0=50", "i roleExp2=30"));
        game.Run("wait 10", "press MainUI OnRole", "press RoleUI NextRole", "wait 1.5", "press RoleUI NextRole", "wait 1.5",
            "press RoleUI OnClose", "wait 1", "press MainUI OnPlay");
        Assert.Equal(2, game.Self("RoleManager").roleId);
        Assert.True(game.Until(() => game.Static("Master", "gameState") == "Running", 12));
        game.Run("key A");
        Assert.True(game.Until(() => game.Self("UIManager").RescurrectionUI.activeSelf, 20));
        string screen = game.Run("press RescurrectionUI OnClose", "wait 4", "screen");
        // Only the experience of role 2, the role that ran, grows; role 0 keeps its 50.
        Assert.Equal("i roleExp2=" + (30 + Number(screen, "ScoreCountUI/distance")), game.Saved("roleExp2"));
        Assert.Equal("i roleExp0=50", game.Saved("roleExp0"));
        Assert.Contains(A + "ScoreCountUI/coin: 0", screen);
        Assert.Equal((1000 + Number(screen, "ScoreCountUI/reward_1/num")).ToString(), Decoded(game, "coinReg"));
    }

    [Fact]
    public void TheRankKeepsTheDaysTopTenAndTheTopThreeShowAfterARestart()
    {
        int day = DateTime.Now.Day;
        // Ten entries for today hold 1000, 900 … 200 at places 1–9 and 1 at place 10. The run's
        // entry takes place 10, place 9 keeps 200, and no eleventh is written.
        GameRun game = Dead(Enumerable.Range(1, 10).Select(i => "s rank" + i + "=1_1_" + (i < 10 ? 1100 - 100 * i : 1) + "_" + day).ToArray());
        int score = Number(game.Run("screen"), "RescurrectionUI/score");
        string screen = game.Run("press RescurrectionUI OnClose", "wait 4", "press ScoreCountUI OnRestart", "screen");
        // Restarting from the score panel opens RoleUI. The rank list then shows the top scores,
        // with 1000 first and 800 third.
        Assert.Contains("[RoleUI]", screen);
        Assert.DoesNotContain("[ScoreCountUI]", screen);
        Assert.Equal("s rank9=1_1_200_" + day, game.Saved("rank9"));
        Assert.Matches("^s rank10=0_[0-9]+_" + score + "_" + day + "$", game.Saved("rank10"));
        Assert.Null(game.Saved("rank11"));
        screen = game.Run("press MissionUI OnRank", "screen");
        Assert.Contains(A + "RankListUI/rank1/score: 1000", screen);
        Assert.Contains(A + "RankListUI/rank3/score: 800", screen);
        Assert.Contains(A + "RankListUI/rank3/rank: 第3名", screen);
    }

    /// <summary>A run kept to the middle lane over the first roads that takes the left lane of road 33.</summary>
    static GameRun LeftOn33(params string[] prefs)
    {
        GameRun game = Running(prefs);
        dynamic maps = game.Self("MapManager");
        // The runner stays in the middle lane for up to 80 seconds until road 1_33 comes, then
        // moves left.
        Assert.True(game.Until(() => maps.curMap.name == "Road_1_33", 80));
        game.Run("key A");
        return game;
    }

    /// <summary>The live scene objects carrying the script.</summary>
    static dynamic[] All(GameRun game, string type)
    {
        // FindObjectsOfType returns an array of this run's script type, and its elements are cast
        // to dynamic for reading.
        var found = (Array)game.Type("UnityEngine.Object").GetMethod("FindObjectsOfType", new[] { typeof(Type) }).Invoke(null, new object[] { game.Type(type) });
        return found.Cast<dynamic>().ToArray();
    }

    /// <summary>A quarter second of play against BossFly: towards the lane of the nearest weapon lying ahead, out of a
    /// lane where a bomb would reach the runner first; or, to end the run, into the lane of the nearest bomb.</summary>
    static void Steer(GameRun game, bool intoBombs = false)
    {
        dynamic player = game.Self("PlayerControl");
        float z = player.transform.position.z;
        // Lanes are 15 apart in x, so x of -15, 0 and 15 round to lanes -1, 0 and 1.
        Func<dynamic, int> lane = o => (int)Math.Round((float)o.transform.position.x / 15);
        Func<dynamic, float> ahead = o => (float)o.transform.position.z - z;
        // The target weapon is the nearest one no more than 1 behind the runner and lower than 10.
        // Bombs are taken if they are no more than 2 behind, nearest first.
        dynamic weapon = All(game, "WeaponControl").Where(w => ahead(w) > -1 && (float)w.transform.position.y < 10).OrderBy(ahead).FirstOrDefault();
        dynamic[] bombs = All(game, "BossBombControl").Where(b => ahead(b) > -2).OrderBy(ahead).ToArray();
        // A lane is dangerous when a bomb in it is under 40 ahead, unless a weapon in the same
        // lane lies closer than a sixth of that bomb's distance. For a bomb 30 ahead, the weapon
        // must be under 5 ahead.
        Func<int, bool> danger = l => bombs.Any(b => lane(b) == l && ahead(b) < 40 && !(weapon != null && lane(weapon) == l && ahead(weapon) < ahead(b) / 6));
        int now = player.curPath, want = intoBombs ? (bombs.Length > 0 ? lane(bombs[0]) : now) : weapon == null ? now : lane(weapon);
        // Lanes are tried from the wanted one outwards, keeping only lanes -1 to 1 that are not
        // dangerous. If none qualifies, the wanted lane stays.
        if (!intoBombs) want = new[] { want, want - 1, want + 1, want - 2, want + 2 }.Where(l => Math.Abs(l) <= 1 && !danger(l)).DefaultIfEmpty(want).First();
        // One key moves the runner one lane per quarter second, towards the wanted lane.
        if (want != now) game.Run(want < now ? "key A" : "key D");
        game.Run("wait 0.25");
    }

    [Fact]
    public void EachObstacleOfRoad33ComesOnOrPlaysAndHurtsOnceThenTheClampKills()
    {
        // With 11 lives, each obstacle of the left lane must cost exactly one, so the distinct
        // counts seen run 11 down to 0. The final one is the clamp's death animation.
        GameRun game = LeftOn33("i curLife0=11");
        dynamic player = game.Self("PlayerControl"), road = game.Self("MapManager").curMap.transform;
        var lives = new List<int>();
        Assert.True(game.Until(() =>
        {
            if (lives.LastOrDefault(-1) != player.life) lives.Add(player.life);
            return game.Static("Master", "gameState") == "Die";
        }, 40));
        Assert.Equal(Enumerable.Range(0, 12).Reverse(), lives);
        Assert.True(player.modeCtrl.ani.IsPlaying("DieJiazi"));
        string[] movers = { "gunmuLog", "gunshiStone", "cart", "barrel", "tigerA", "tigerB", "dozer", "cart2" };
        // Mover i must have come below a local z of 40 + 25·i − 5. For the cart (i = 2) that is
        // 85.
        for (int i = 0; i < movers.Length; i++) Assert.True(road.Find(movers[i]).localPosition.z < 40 + 25 * i - 5, movers[i]);
        Assert.True(road.Find("swing/ani").animation.IsPlaying("Idle"));
    }

    [Fact]
    public void AfterAJumpTheBarOfRoad33StillHurtsARunnerWhoDoesNotSlide()
    {
        GameRun game = Running("i curLife0=11");
        dynamic player = game.Self("PlayerControl"), maps = game.Self("MapManager");
        // The jump is taken on road 1_2. On road 33 the runner still loses one life between local
        // z 252 and 275 for not sliding under the bar.
        Assert.True(game.Until(() => maps.curMap.name == "Road_1_2", 60));
        game.Run("key W");
        Assert.True(game.Until(() => maps.curMap.name == "Road_1_33", 80));
        game.Run("key A");
        Func<float> z = () => maps.curMap.transform.InverseTransformPoint(player.transform.position).z;
        Assert.True(game.Until(() => z() > 252, 40));
        int life = player.life;
        Assert.True(game.Until(() => z() > 275, 5));
        Assert.Equal(life - 1, player.life);
    }

    [Fact]
    public void ARevivedRunnerPassesRoad33sCartWhileInvincibleAndTheHunterComesAgainAtTheNextDeath()
    {
        // With 2 lives, the first death on road 33 is revived with the default diamonds, and the
        // runner goes back left. Passing local z 85 still leaves 2 lives, because invincibility
        // carries the runner past the cart.
        GameRun game = LeftOn33("i curLife0=2");
        dynamic player = game.Self("PlayerControl"), maps = game.Self("MapManager");
        Assert.True(game.Until(() => game.Self("UIManager").RescurrectionUI.activeSelf, 20));
        game.Run("wait 1.5", "press RescurrectionUI OnSave", "key A");
        Assert.True(game.Until(() => maps.curMap.transform.InverseTransformPoint(player.transform.position).z > 85, 5));
        Assert.Equal(2, player.life);
        Assert.True(game.Until(() => game.Static("Master", "gameState") == "Die", 10));
        // The next death brings the hunter again, to a local z of -25 or more.
        Assert.True(game.Until(() => player.hunter.transform.localPosition.z >= -25f, 2));
    }

    [Fact]
    public void BossFlyIsBeatenByCatchingItsWeaponsBetweenItsBombsAndTheRunsEndCompletesTheAchievement()
    {
        // Thirteen lives give room for bomb hits during the fight. The first bomb lands in the
        // left lane, at x −15 to one decimal place.
        GameRun game = LeftOn33("i curLife0=13");
        dynamic player = game.Self("PlayerControl"), bosses = game.Self("BossManager");
        Assert.True(game.Until(() => game.Static("Master", "gameMode") == "BossFly", 40));
        Assert.NotNull(bosses.boss.GetComponent(game.Type("BossControl")));
        Assert.True(game.Until(() => bosses.audio.isPlaying, 2));
        dynamic bomb = null;
        Assert.True(game.Until(() => (bomb = Live(game, "BossBombControl")) != null, 5));
        Assert.Equal(-15f, (float)bomb.transform.position.x, 1);
        // Steering lasts up to 150 seconds, until the mode goes back to NormalRun. The win is kept
        // as defeatBoss=1 and one boss kill.
        for (float t = 0; t < 150 && game.Static("Master", "gameMode") == "BossFly"; t += 0.25f) Steer(game);
        Assert.Equal("NormalRun", game.Static("Master", "gameMode"));
        Assert.True(player.isDefeatBoss);
        Assert.Equal(1, game.Self("AchievementManager").achieveData.curKillBossCount);
        Assert.Equal("i defeatBoss=1", game.Saved("defeatBoss"));
        // After the win, up to 20 seconds of steering into bombs end the run. Closing the revive
        // panel finishes it and saves achievement 14 as complete.
        for (float t = 0; t < 20 && game.Static("Master", "gameState") == "Running"; t += 0.25f) Steer(game, intoBombs: true);
        Assert.True(game.Until(() => game.Self("UIManager").RescurrectionUI.activeSelf, 5));
        game.Run("press RescurrectionUI OnClose", "wait 1");
        Assert.NotNull(game.Saved("achievement_complete14"));
    }

    [Fact]
    public void BossShanComesInThemeTwoAndLeavesAfterItsBombs()
    {
        GameRun game = Running("i curLife0=2");
        dynamic player = game.Self("PlayerControl"), maps = game.Self("MapManager"), bosses = game.Self("BossManager");
        // The runner waits up to 120 seconds for a theme-2 road, then moves left.
        Assert.True(game.Until(() => maps.themeId == 2 && maps.curMap.name.StartsWith("Road_2_"), 120));
        game.Run("key A");
        Assert.True(game.Until(() => game.Static("Master", "gameMode") == "BossFly", 30));
        Assert.NotNull(bosses.boss.GetComponent(game.Type("BossShanControl")));
        Assert.True(game.Until(() => Live(game, "Bomb2Control") != null, 6));
        // After its Bomb2Control bombs, BossShan gives the run back to NormalRun and is gone
        // within 3 seconds. The run keeps going, and the distance still grows.
        Assert.True(game.Until(() => game.Static("Master", "gameMode") == "NormalRun", 50));
        float distance = player.Distance;
        Assert.True(game.Until(() => Live(game, "BossShanControl") == null, 3));
        Assert.Equal("Running", game.Static("Master", "gameState"));
        Assert.True(player.Distance > distance);
    }

    [Fact]
    public void ANewDayStartsTheRankAfresh()
    {
        // The entries carry yesterday's day of the month. On the new day every row shows 0, and
        // rank1 is rewritten as a zero-score entry for today.
        int yesterday = DateTime.Now.AddDays(-1).Day;
        var game = new GameRun(before: g => g.Save("s rank1=3_2_5000_" + yesterday, "s rank2=1_1_400_" + yesterday));
        string screen = game.Run("wait 10", "press sevenDayRewardUI OnSure", "press MissionUI OnRank", "screen");
        Assert.Contains("RankListUI/rank1/score: 0", screen);
        Assert.Contains("RankListUI/rank2/score: 0", screen);
        Assert.Equal("s rank1=1_1_0_" + DateTime.Now.Day, game.Saved("rank1"));
    }
}
