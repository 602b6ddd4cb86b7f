/*
 * Achievement counters: totals over all games and the counts of the current game. AchievementManager
 * saves the totals and the achievement points in PlayerPrefs.
 */
public class AchievementData
{
    public int totalScore;
    public int totalCollectCoin;
    public int totalDistance;
    public int totalPlayGameCount;
    public int totalOwnRoleCount;
    public int totalKickCount;
    public int totalUseItemCount;
    public int totalKillBossCount;

    public int curScore;
    public int curCollectCoin;
    public int curDistance;
    public int curPlayGameCount;
    public int curOwnRoleCount;
    public int curKickCount;
    public int curUseItemCount;
    public int curKillBossCount;

    public int achievementPoint;
}
