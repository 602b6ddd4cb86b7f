/*
 * Builds the scrollable achievement panel: Awake creates one row per achievement under itemParent,
 * Start sizes the scroll collider to cover all rows, and checkTipsNum, run on each enable and
 * after the reward panel closes, updates the claimable-reward badge and refreshes every row.
 */
using UnityEngine;

public class AchievementUI : MonoBehaviour
{
    public AchievementList itemParent;

    public GameObject numTip;

    public UILabel numTipLabel;
	
	private GameObject[] itemList;

	public UnityEngine.Object item;
	public float startY = -478;
	public float itemHeight = 120;

    void onGoClick()
    {
        // Opens the reward panel on top; this panel stays active underneath.
        UIManager.self.ShowPanel(UIManager.self.achieveRewardUI.gameObject, true);
    }

    void OnClose()
    {
 		UIManager.self.ShowPanel (UIManager.self.achievementUI.gameObject, false);
    }

	void Awake(){
		GameObject obj ;
		int itemCount = AchievementManager.self.achievementList.Length;
		itemList = new GameObject[itemCount];
		for(int i = 0;i < itemCount;i ++){
			obj = Instantiate(item) as GameObject;
			obj.transform.parent = itemParent.transform;
			// Rows step down by itemHeight from -startY; with the defaults row 0 sits at 478 and
			// row 1 at 358.
			obj.transform.localPosition = new Vector3(0,-itemHeight*i - startY,0);
			obj.transform.localScale = Vector3.one;
            itemList[i] = obj;

		}
	}

	void Start()
	{
		itemParent.generalCollider(AchievementManager.self.achievementList.Length*itemHeight);
	}

    public void checkTipsNum()
    {
        int needQ = AchievementManager.self.rewardNeed.Length;
        int canget = 0;
        // Counts tiers whose threshold is reached but whose reward is not yet claimed; a count of
        // zero hides the badge.
        for (int a = 0; a < needQ; a++)
        {
            if (AchievementManager.self.achieveData.achievementPoint >= AchievementManager.self.rewardNeed[a])
            {
                if (!AchievementManager.self.isGotReward(a))
                {
                    canget++;
                }
            }
        }

        if (canget == 0)
        {
            numTip.SetActive(false);
        }
        else
        {
            numTip.SetActive(true);
            numTipLabel.text = canget + string.Empty;
        }

        int itemCount = AchievementManager.self.achievementList.Length;
        for (int a = 0; a < itemCount; a++)
        {
            itemList[a].GetComponent<AchievementListItem>().refresh(a);
        }
    }

    void OnEnable()
    {
        checkTipsNum();
    }

    
}
