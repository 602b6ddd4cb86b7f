/*
 * One achievement, read by AchievementManager from a JSON line of the achievement config.
 */
public class AchievementInfo
{
    public int id;
    public string name;
    public AchievementType type;
    public int quantity;
    public int achievePoint;
    public string reward;
    public string explain;
    public bool isTotal;
    public bool isComplete;
}
