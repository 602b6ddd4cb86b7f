/*
 * Fills one achievement row from AchievementManager's list entry at a given index: name, a
 * progress text and colour, and the reward points. Awake caches the child labels by name, so
 * refresh works only after Awake has run; refresh stores the index, which getCurTypeQ then uses to
 * pick the running total that matches the entry's type.
 */
using UnityEngine;

public class AchievementListItem : MonoBehaviour {

	private UILabel nameLabel;
	private UILabel progressLabel;
	private UILabel rewardLabel;
    private GameObject completeSp;
    /// <summary>
    /// Index into AchievementManager.self.achievementList; set by refresh and read by getCurTypeQ.
    /// </summary>
    private int id;

	public void refresh(int _id)
	{
        id = _id;

        nameLabel.text = AchievementManager.self.achievementList[id].name;

        // Read before the completion check; -1 means no running count is available, so an
        // unfinished row shows a fixed text instead of a fraction.
        int q = getCurTypeQ ();
        if (AchievementManager.self.achievementList[id].isComplete)
        {
            progressLabel.color = Color.green;
            progressLabel.text = "达成";
        }
        else
        {
            // Orange for unfinished rows; green is used once complete.
            progressLabel.color = new Color(1, 175.0f / 255.0f, 0);

            if (q != -1)
            {
                // For example a total of 1200 against a quantity of 5000 reads "1200/5000".
                progressLabel.text = q + "/" + AchievementManager.self.achievementList[id].quantity;
            }
            else
            {
                progressLabel.text = "未达成";
            }
        }

        rewardLabel.text = AchievementManager.self.achievementList [id].achievePoint + string.Empty;

        // The completion sprite is hidden here whatever the entry's state.
        completeSp.SetActive (false);
	}

	void Awake()
	{
		nameLabel = transform.FindChild("nameLabel").GetComponent<UILabel>();
		progressLabel = transform.FindChild("progressLabel").GetComponent<UILabel>();
		rewardLabel = transform.FindChild("rewardLabel").GetComponent<UILabel>();
        completeSp = transform.FindChild("completeSp").gameObject;
	}

    /// <summary>
    /// Returns the cumulative counter from achieveData for the entry's type only when the entry is
    /// flagged isTotal; a non-total entry of a listed type breaks out of the switch and, like any
    /// type not listed, yields -1.
    /// </summary>
    int getCurTypeQ()
    {
        switch (AchievementManager.self.achievementList[id].type)
        {
            case AchievementType.RUN_SCORE:
                if (AchievementManager.self.achievementList[id].isTotal)
                {
                    return AchievementManager.self.achieveData.totalScore;
                }
                
                break;
            case AchievementType.COLLECT_COIN:
                if (AchievementManager.self.achievementList[id].isTotal)
                {
                    return AchievementManager.self.achieveData.totalCollectCoin;
                }

                break;
            case AchievementType.RUN_DISTANCE:
                if (AchievementManager.self.achievementList[id].isTotal)
                {
                    return AchievementManager.self.achieveData.totalDistance;
                }

                break;
            case AchievementType.START_GAME_COUNT:
                if (AchievementManager.self.achievementList[id].isTotal)
                {
                    return AchievementManager.self.achieveData.totalPlayGameCount;
                }

                break;
            case AchievementType.OWN_ROLE_COUNT:
                if (AchievementManager.self.achievementList[id].isTotal)
                {
                    return AchievementManager.self.achieveData.totalOwnRoleCount;
                }

                break;
            case AchievementType.KICK_ANIMAL_COUNT:
                if (AchievementManager.self.achievementList[id].isTotal)
                {
                    return AchievementManager.self.achieveData.totalKickCount;
                }

                break;
            case AchievementType.USE_ITEM_COUNT:
                if (AchievementManager.self.achievementList[id].isTotal)
                {
                    return AchievementManager.self.achieveData.totalUseItemCount;
                }

                break;
            case AchievementType.DEFEAT_BOSS_COUNT:
                if (AchievementManager.self.achievementList[id].isTotal)
                {
                    return AchievementManager.self.achieveData.totalKillBossCount;
                }
                break;
        }

        return -1;
    }
}
