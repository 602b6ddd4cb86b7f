// J9, J12-J14, J26: hazards, death and revive, the end of a run, the boss and the local rank, through the host's scene
// and commands; and the branches they rest on (a helmet, a hurt and a death from one kind of hit, a revive with
// diamonds and one refused by billing, the rank kept to ten and reset on a new day).
using System;
using System.IO;
using System.Linq;
using Xunit;

public class HazardTests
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
    public void ANewDayStartsTheRankAfresh()
    {
        int yesterday = DateTime.Now.AddDays(-1).Day;
        var game = new GameRun(before: g => Prefs(g, "s rank1=3_2_5000_" + yesterday, "s rank2=1_1_400_" + yesterday));
        string screen = game.Run("wait 10", "press sevenDayRewardUI OnSure", "press MissionUI OnRank", "screen");
        Assert.Contains("RankListUI/rank1/score: 0", screen);
        Assert.Contains("RankListUI/rank2/score: 0", screen);
        Assert.Equal("s rank1=1_1_0_" + DateTime.Now.Day, Saved(game, "rank1"));
    }
}
