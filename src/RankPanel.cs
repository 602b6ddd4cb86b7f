/*
 * Drives the ranking panel. OnEnable hides both reward buttons and starts a once-per-second
 * countdown. refreshRank, reached through SDKLinkUIManager, fills the list, the player's own row,
 * the countdown, the buttons and the online-count text from aldeniaSdk. The countdown decrements
 * aldeniaSdk.overTime, so the panel and the SDK share that value. The get button leads to
 * RewardPanel through SDKLinkUIManager.showReward.
 */
using UnityEngine;
using System.Collections;

public class RankPanel : MonoBehaviour {
    public ListViewGroup listView;
    public ListViewItem myRank;
    public UILabel overTimeLabel;
    public GameObject getButton;
    public GameObject lastButton;
    public Material[] imageMats;
    public GameObject[] imgs;
    public UILabel curRankLabel;
    private int lastImg = -1;
    private int curImg = -1;
    private bool formRight = true;

    string txt = "实时排行榜 共有<x>玩家在线";

    public RankPanel() {

    }

    public void OnEnable() {
        getButton.SetActive(false);
        lastButton.SetActive(false);
        // Every enable starts another repeat, which is why both close paths call CancelInvoke;
        // without it, a reopened panel would count down twice per second.
        InvokeRepeating("updatePerSecond", 1, 1);
    }

    public void refreshRank() {
        if (!gameObject.activeInHierarchy)
            return;
        listView.refresh();
        myRank.refesh();
        refreshOverTime();
        checkButtonStatus();
        curRankLabel.text = txt.Replace("<x>", PlatformSDKManager.instance.aldeniaSdk.curUserCount);
    }

    void checkButtonStatus() {

        // With no reward record, the buttons keep the hidden state set in OnEnable.
        if (PlatformSDKManager.instance.aldeniaSdk.reward != null) {
            AldeniaReward reward = PlatformSDKManager.instance.aldeniaSdk.reward;
            // Any pending reward, real or in-game, shows the get button; otherwise the last
            // button, which requests rank type 1, is shown.
            if (reward.realReward != null || reward.gameReward != null) {
                getButton.SetActive(true);
                lastButton.SetActive(false);
            } else {
                getButton.SetActive(false);
                lastButton.SetActive(true);
            }

        }
    }

    void loadRewardImages() {
    }

    IEnumerator loadRewardImge(Material mat, string imagePath) {
        WWW www = new WWW(imagePath);
        yield return www;
        mat.mainTexture = www.texture;
    }

    public void onGoClick() {
        UIManager.self.ShowPanel(UIManager.self.activityDesUI.gameObject, true);
    }

    string getTicketStr() {
        string info = string.Empty;
        int paperAirplaneCount = ItemDropMgr.GetTicket(5);
        int pandaCount = ItemDropMgr.GetTicket(15);
        int cowBoyCount = ItemDropMgr.GetTicket(30);
        // Example: counts of 2, 0 and 1 give "5_2,15_0,30_1".
        info = "5_" + paperAirplaneCount + ",15_" + pandaCount + ",30_" + cowBoyCount;
        return info;
    }

    public void OnClose() {
        onCloseClick();
    }

    public void onCloseClick() {
        CancelInvoke();
		UIManager.self.ShowPanel(gameObject, false);
    }

    public void onDetailClick() {
    }

    public void onBackClick() {
        CancelInvoke();
        gameObject.SetActive(false);
    }



    public void onLastClick() {
        PlatformSDKManager.instance.getRealRank(1);
    }

    public void onGetRewardClick() {
        getButton.SetActive(false);
        lastButton.SetActive(true);
        SDKLinkUIManager.instance.showReward(getRewardType());
    }

    private int getRewardType() {

        AldeniaReward reward = PlatformSDKManager.instance.aldeniaSdk.reward;

        // A real reward wins over an in-game one. reward must be non-null here, which
        // checkButtonStatus ensures before the get button appears.
        if (reward.realReward != null)
            return 2;
        if (reward.gameReward != null)
            return 1;

        return 0;
    }

    void refreshOverTime() {
        int overTime = PlatformSDKManager.instance.aldeniaSdk.overTime;
        if (overTime <= 0) {
            overTimeLabel.text = "抽奖倒计时: 00天:00时00分";
            // Stops the per-second repeat once time is up.
            CancelInvoke();
            return;
        }

        // Whole days, hours and minutes come from integer division, and seconds are dropped.
        // Example: 90061 gives 1 day, the remainder 3661 gives 1 hour, and the remainder 61 gives
        // 1 minute.
        int day = Mathf.CeilToInt(overTime / 86400);
        overTime = Mathf.CeilToInt(overTime % 86400);
        int hour = Mathf.CeilToInt(overTime / 3600);
        overTime = Mathf.CeilToInt(overTime % 3600);
        int min = Mathf.CeilToInt(overTime / 60);

        overTimeLabel.text = "大奖倒计时:" + day + "天" + hour + "时" + min + "分";
    }

    void updatePerSecond() {
        // The countdown lives in aldeniaSdk rather than in the panel.
        PlatformSDKManager.instance.aldeniaSdk.overTime--;
        refreshOverTime();
    }

    // Use this for initialization
    void Start() {

    }

    /// <summary>
    /// 用于滚动后的下一个显示
    /// </summary>
    void next() {
        if (!gameObject.activeInHierarchy)
            return;
        lastImg = curImg;
        curImg++;
        if (curImg >= imgs.Length) {
            curImg = 0;
        }
        formRight = true;
        changeImg();
    }
    /// <summary>
    /// 用于滚动前的上一个显示
    /// </summary>
    void last() {
        if (!gameObject.activeInHierarchy)
            return;
        lastImg = curImg;
        curImg--;
        if (curImg < 0) {
            curImg = imgs.Length - 1;
        }
        formRight = false;
        changeImg();
    }

    void changeImg() {
        if (curImg < 0 || curImg > imgs.Length)
            return;
        // Only the forward case has a body; a backward step moves nothing.
        if (formRight) {
            //下一个
            Vector3 itemDistance = new Vector3(200, 0, 0);
            GameObject firstImg = null;
            for (int i = 0; i < imgs.Length; i++) {
                // Slots 0 to 4 tween to x = 200 * (i - 2) * 1.2, that is -480, -240, 0, 240 and
                // 480; later slots are parked two screen widths to the right.
                if (Mathf.Abs(i - 2) <= 2) {
                    TweenPosition.Begin(imgs[i], 0.3f, itemDistance * (i - 2) * 1.2f);
                } else {
                    imgs[i].transform.localPosition = new Vector3(Screen.width * 2, 0, 0);
                }

                // Captures the original first element before the shift overwrites it.
                if (firstImg == null)
                    firstImg = imgs[i];

                // Rotates imgs left by one inside the same loop, e.g. six images become
                // 1,2,3,4,5,0, so the next call moves each image one slot left. At iteration i,
                // imgs[i] is still the original, since only lower indices have been overwritten.
                if (i < imgs.Length - 1) {
                    imgs[i] = imgs[i + 1];
                } else {
                    imgs[i] = firstImg;
                }
            }
        }
    }

    IEnumerator loadImgs() {
        // imgs must not be longer than these six paths.
        string[] imgPath = { "1", "2", "3", "4", "5", "6" };
        for (int i = 0; i < imgs.Length; i++) {
            var texture = Resources.Load("scoreCount/" + imgPath[i]) as Texture;
            yield return 1;
            imgs[i].renderer.material.mainTexture = texture;
        }
    }
}
