/*
 * Shows the tiered reward panel for achievement points and hands out a tier's rewards when its
 * button is pressed. Awake takes the tier thresholds and reward strings from AchievementManager
 * and finds the item_N children; OnEnable then draws the point total, the progress bar and each
 * tier's claimed or claimable marker. Claiming checks the points and the claimed state, records
 * the claim, applies each reward, and swaps the item's markers.
 */
using UnityEngine;

public class AchievementRewardUI : MonoBehaviour {

    /// <summary>
    /// Bar fill reached at each tier in order; progress between tiers is interpolated between
    /// neighbouring entries.
    /// </summary>
    float[] fillAmounts = new float[] { 0.174f, 0.322f, 0.47f, 0.61f, 0.757f, 0.905f };
    public Transform rewardParent;
    public UISprite progressSp;
    public UILabel achievePointLabel;

    Transform[] rewardItems;
    int[] rewardNeed;
    string[] rewardStr;

    void OnClose()
    {
        UIManager.self.ShowPanel(UIManager.self.achieveRewardUI.gameObject, false);
        // Refreshes the achievement panel's badge and rows if it is still open, so a claim made
        // here shows there too.
        if (UIManager.self.achievementUI.gameObject.activeSelf)
        {
            UIManager.self.achievementUI.checkTipsNum();
        }
    }

    void onGetReward(GameObject obj)
    {
        // The tier comes from the sixth character of the button name, so "item_3" gives index 2;
        // only a single digit is read.
        int index = int.Parse(obj.name.Substring(5, 1)) - 1;

        if (AchievementManager.self.achieveData.achievementPoint < rewardNeed[index])
        {
            return;
        }

        if (AchievementManager.self.isGotReward(index))
        {
            return;
        }

        AchievementManager.self.getReward(index);

        giveReward(index);
        
        rewardItems[index].FindChild("shineSp").gameObject.SetActive(false);
        rewardItems[index].FindChild("gotRewardSp").gameObject.SetActive(true);
    }

    void giveReward(int index)
    {
        // A reward string is comma-separated entries, each split on underscores with a category
        // first: "1_type_count" for a prop whose type is 1, 2 or 3, "2_n" coins, "3_n" diamonds,
        // "4_id" a role. For example "2_500,1_2_3" adds 500 coins and 3 Magnet props. Unknown
        // categories add nothing.
        string[] strArr = rewardStr[index].Split(',');
        string showStr = string.Empty;

        for (int a = 0; a < strArr.Length; a++)
        {
            Debug.Log(strArr[a] + string.Empty);
            string s = strArr[a];
            string[] temp = s.Split('_');

            switch (temp[0] + string.Empty)
            {
                case "1":
                    if (temp[1] + string.Empty == "1")
                    {
                        showStr = showStr + "恭喜你获得安全帽x" + temp[2] + '\n';
                        PropManager.self.AddPropNum(PropType.Helmet, int.Parse(temp[2] + string.Empty));
                    }
                    else if (temp[1] + string.Empty == "2")
                    {
                        showStr = showStr + "恭喜你获得吸铁石x" + temp[2] + '\n';
                        PropManager.self.AddPropNum(PropType.Magnet, int.Parse(temp[2] + string.Empty));
                    }
                    else if (temp[1] + string.Empty == "3")
                    {
                        showStr = showStr + "恭喜你获得开场飞行x" + temp[2] + '\n';
                        PropManager.self.AddPropNum(PropType.StartFlyer, int.Parse(temp[2] + string.Empty));
                    }
                    break;
                case "2":
                    showStr = showStr + "恭喜你获得金币x" + temp[1] + '\n';
                    PlayerData.self.AddCoin(int.Parse(temp[1] + string.Empty));
                    break;
                case "3":
                    showStr = showStr + "恭喜你获得钻石x" + temp[1] + '\n';
                    PlayerData.self.AddDiamond(int.Parse(temp[1] + string.Empty));
                    break;
                case "4":
                    showStr = showStr + "恭喜你解锁了新的角色 " + getRoleName(temp[1]) + '\n';
                    PlayerData.self.onBuyRoleSuccess(int.Parse(temp[1] + string.Empty));
                    break;
            }
        }

        // All messages are shown together in one alert after the loop.
        UIManager.self.showAlertTip(showStr);
    }

    void Awake()
    {
        rewardStr = AchievementManager.self.rewardStr;
        rewardNeed = AchievementManager.self.rewardNeed;

        // Children must be named item_1 to item_N with no gaps, in the same tier order as
        // rewardNeed.
        int count = rewardParent.childCount;
        rewardItems = new Transform[rewardParent.childCount];

        for (int i = 0; i < count; i++)
        {
            rewardItems[i] = rewardParent.FindChild("item_" + (i + 1));
        }
    }

    void OnEnable()
    {
        achievePointLabel.text = AchievementManager.self.achieveData.achievementPoint + string.Empty;
        checkRewardPoint();
        checkRewardItem();
    }

    void checkRewardPoint()
    {
        // Finds the first tier whose threshold is at or above the current points; index stays 0 if
        // none is.
        int index = 0;
        for (int a = 0; a < rewardNeed.Length; a++)
        {
            if (rewardNeed[a] >= AchievementManager.self.achieveData.achievementPoint)
            {
                index = a;
                break;
            }
        }

        int needNum = rewardNeed[index];

        if (index == 0)
        {
            // The first tier scales from zero: 50 points against a need of 100 fills 0.5 × 0.174 =
            // 0.087.
            progressSp.fillAmount = Mathf.Floor((float)AchievementManager.self.achieveData.achievementPoint) / Mathf.Floor((float)needNum) * fillAmounts[index];
        }
        else
        {
            // Points exactly at the last threshold fill the bar fully.
            if (AchievementManager.self.achieveData.achievementPoint == rewardNeed[rewardNeed.Length - 1])
            {
                progressSp.fillAmount = 1;
                return;
            }

            // Between tiers the fill interpolates: with thresholds 100 and 200 and 150 points,
            // (150−100)/(200−100) × (0.322−0.174) + 0.174 = 0.248.
            progressSp.fillAmount = Mathf.Floor((float)(AchievementManager.self.achieveData.achievementPoint - rewardNeed[index - 1])) / Mathf.Floor((float)(needNum - rewardNeed[index - 1])) * (fillAmounts[index] - fillAmounts[index - 1]) + fillAmounts[index - 1];
        }
    }

    void checkRewardItem()
    {
        int count = rewardItems.Length;

        for (int i = 0; i < count; i++)
        {
            rewardItems[i].FindChild("shineSp").gameObject.SetActive(false);
            // Claimed tiers show the got marker; a shine is added only for tiers whose threshold
            // is reached but not yet claimed.
            rewardItems[i].FindChild("gotRewardSp").gameObject.SetActive(AchievementManager.self.isGotReward(i));

            if (AchievementManager.self.achieveData.achievementPoint >= rewardNeed[i])
            {
                if (!AchievementManager.self.isGotReward(i))
                {
                    rewardItems[i].FindChild("shineSp").gameObject.SetActive(true);
                }
            }
        }
    }

    string getRoleName(string index)
    {
        // Maps a role id string to its display name; any other id gives an empty name.
        switch (index)
        {
            case "1" :
                return "熊二";

            case "2" :
                return "圣诞熊";

            case "3" :
                return "美熊王";

            case "4" :
                return "功夫熊大";

            case "5" :
                return "李小熊";

            case "6" :
                return "太空熊";

            case "7" :
                return "海盗熊";
        }

        return string.Empty;
    }
}
