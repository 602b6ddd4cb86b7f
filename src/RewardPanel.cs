/*
 * Shows a pending ranking reward. show(1) lists the in-game reward, diamonds and items, in
 * rewardGroup. show(2) opens inputGroup so the player can enter a phone number for a real reward.
 * Submitting or receiving calls getRankReward and clears that part of aldeniaSdk.reward, and
 * submitting then shows whatever reward type remains. Update copies text from the on-screen
 * keyboard into the label chosen by focus.
 */
using System;
using UnityEngine;

public class RewardPanel : MonoBehaviour {

    public UILabel nameLabel;
    public UILabel inputTipsLabel;
    public UILabel rewardTipsLabel;
    public UILabel phoneLabel;
    public UILabel numLabel;
    iPhoneKeyboard keyboard;
    /// <summary>
    /// 0 means no keyboard is open, 1 means the name label and 2 means the phone label.
    /// </summary>
    int focus = 0;

    public GameObject rewardGroup;
    public GameObject inputGroup;
    public GameObject[] itemicons;

    public static RewardPanel instance;

    public RewardPanel() {
    }

    void Start()
    {
        // Set in Start, so other scripts cannot use it during their own Awake.
        instance = this;
    }

    void onCloseInputClick() {
        inputGroup.SetActive(false);
    }

    public void show(int type) {
        if (type == 0)
            return;
        Debug.Log("showRewardType:" + type);
        AldeniaReward reward = PlatformSDKManager.instance.aldeniaSdk.reward;

        if (type == 1) {
            inputTipsLabel.text = string.Empty;
            inputGroup.SetActive(false);
            rewardGroup.SetActive(true);
            String rewardMsg = "获得:";

            if (reward != null) {
                if (reward.gameReward != null) {
                    if (reward.gameReward.gold > 0) {
                        itemicons[0].SetActive(false);
                        itemicons[1].SetActive(true);
                        numLabel.text = reward.gameReward.gold + "";
                        rewardMsg += "钻石 x" + reward.gameReward.gold + ".";
                    }

                    if (reward.gameReward.items != null) {
                        var itemCount = reward.gameReward.items.Length;
                        for (var i = 0; i < itemCount;i++ ) {
                            // Item ID 9 gets its own message text; other items show their id and
                            // count.
                            if (reward.gameReward.items[i].itemID + "" == "9") {
                                rewardMsg += "抽奖机会 x" + reward.gameReward.items[i].itemCount + ".";
                            } else {
                                rewardMsg += "道具" + reward.gameReward.items[i].itemID + " x" + reward.gameReward.items[i].itemCount + ".";
                            }
                        }
                        // numLabel ends up with the first item's count, replacing the gold amount
                        // when both exist; items needs at least one entry here.
                        numLabel.text = reward.gameReward.items[0].itemCount + "";
                    }
                    Debug.Log("rewardMsg:" + rewardMsg);
                    rewardTipsLabel.text = rewardMsg;
                }
            }
        } else if (type == 2) {
            rewardTipsLabel.text = string.Empty;
            // Expects realReward to be set, as it is whenever getRewardType returns 2.
            Debug.Log("rewardMsg:" + reward.realReward.msg);
            inputGroup.SetActive(true);
            rewardGroup.SetActive(false);
            inputTipsLabel.text = reward.realReward.msg + "";
        }
    }

    public void onNameSpClick() {
        focus = 1;
        keyboard = iPhoneKeyboard.Open(nameLabel.text, iPhoneKeyboardType.Default);
    }

    public void onPhoneSpClick() {
        focus = 2;
        keyboard = iPhoneKeyboard.Open(phoneLabel.text, iPhoneKeyboardType.NumberPad);
    }

    public void onSubmitClick() {
        PlatformSDKManager.instance.getRankReward(phoneLabel.text);
        inputGroup.SetActive(false);
        if (PlatformSDKManager.instance.aldeniaSdk.reward != null) {
            // Clearing realReward makes getRewardType fall through to 1 if an in-game reward is
            // still pending, else to 0, which show ignores.
            PlatformSDKManager.instance.aldeniaSdk.reward.realReward = null;
        }

        Debug.Log("SDKLinkUI.instance.showReward:" + getRewardType());
        SDKLinkUIManager.instance.showReward(getRewardType());
    }

    private int getRewardType() {

        AldeniaReward reward = PlatformSDKManager.instance.aldeniaSdk.reward;

        if (reward.realReward != null)
            return 2;
        if (reward.gameReward != null)
            return 1;

        return 0;
    }

    public void onRecieveClick() {
        // An empty phone string is sent for the in-game reward.
        PlatformSDKManager.instance.getRankReward(string.Empty);
        rewardGroup.SetActive(false);
        if (PlatformSDKManager.instance.aldeniaSdk.reward != null)
            PlatformSDKManager.instance.aldeniaSdk.reward.gameReward = null;
    }

    void Update() {
        // The keyboard is polled each frame, and resetting focus makes the text copy only once.
        if (focus != 0 && keyboard.done) {
            if (focus == 1)
                nameLabel.text = keyboard.text;
            else if (focus == 2) {
                phoneLabel.text = keyboard.text;
            }
            focus = 0;
        }
    }
}
