/*
 * A singleton set in Awake that routes calls to the rank, reward and exchange-banner panels.
 * showRank opens the rank panel through UIManager and requests rank type 0; the result is drawn
 * later, when refreshRank is called.
 */
using UnityEngine;

public class SDKLinkUIManager : MonoBehaviour {

    public static SDKLinkUIManager instance;
    public RankPanel rankPanel;
    public RewardPanel rewardPanel;
    public ExchangeBannerPanel exchangeBannerPanel;
    public ActivityPanel activityPanel;

    public SDKLinkUIManager() {
    }

    public void showExchangeBanner(int imgId, int count){
        exchangeBannerPanel.show(imgId,count);
    }

    public void refreshExchangeBanner(string key,string des){
        exchangeBannerPanel.refresh(key,des);
    }

    public void showRank(){
        UIManager.self.ShowPanel(UIManager.self.RankPanelUI, true);
        PlatformSDKManager.instance.getRealRank(0);
    }

    public void refreshRank() {
        rankPanel.refreshRank();
    }

    public void showReward(int type){
        rewardPanel.show(type);
    }

    void Awake() {
        instance = this;
    }
}
