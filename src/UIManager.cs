/*
 * Central panel controller, reachable through the static self set in Awake. ShowPanel activates or
 * deactivates a panel and keeps showUIList, the panels shown through it, in the order they were
 * first shown; Escape closes the last one in that list, and isShowActivityPanel treats the main
 * screen alone, or under the guide, as idle. Queued pop-up callbacks run one at a time only in
 * that idle state. It also spawns alert tips, shows the achievement-complete banner, and plays the
 * UI camera clips that move between the main, shop and mission views.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIManager : MonoBehaviour
{
    public delegate void PopWinCallMethod ();
    /// <summary>
    /// Pop-ups are queued first in, first out; showPopWindows removes the head before invoking it.
    /// </summary>
    public List<PopWinCallMethod> popWinCallMethods = new List<PopWinCallMethod>();
    
    public void addPopWindow(PopWinCallMethod popWin)
    {
        Debug.Log(popWin);
        popWinCallMethods.Add(popWin);
    }

    public void showPopWindows()
    {
        // Nothing runs unless only the main screen, alone or with the guide beneath it, is shown,
        // and not while isShowingPopWin is set; each call runs at most one callback.
        if (!self.isShowActivityPanel())
        {
            return;
        }


        if (isShowingPopWin)
        {
            return;
        }

        if (popWinCallMethods.Count > 0)
        {
            PopWinCallMethod method = popWinCallMethods[0];
            popWinCallMethods.RemoveAt(0);
            method ();
        }
    }

    public static UIManager self;
    public GameObject PanelAnchor;
    public GameObject House;
    public GameObject MainUI;
    public GameObject MissionUI;
    public GameObject SinglePlankUI;
    public GameObject ScoreCountUI;
    public GameObject GameRunUI;
    public GameObject BuyHelmetUI;
    public GameObject RankListUI;
    public GameObject ShopUI;
    public GameObject PropUI;
    public GameObject SkillUI;
    public GameObject RoleUI;
    public GameObject PauseUI;
    public GameObject RescurrectionUI;
    public GameObject GuideUI;
    public GameObject StartGameUI;
    public GameObject LotteryUI;
    public GameObject PuzzleUI;
    public GameObject GetPuzzleUI;
    public GameObject SkillUI2;
    public GameObject CoinShopUI;
    public GameObject ExitUI;
    public GameObject MonkeyKingUI;
    public GameObject UpgradeUI;
    public GameObject LoadingUI;
    public GameObject DropBoxUI;
    public GameObject RankPanelUI;

    public GameObject FairyUI;
    public GameObject FairyInfoUI;

    public GameObject NewPetUI;

    public PaymentTipUI paymentTipUI;
    public ActivityDesUI activityDesUI;

    public HelpUI helpUI;
    public AboutUI aboutUI;
    public InternetTipUI internetTipUI;
    public ItemTipUI itemTipUI;
    public PaymentConfirmUI paymentConfirm;
    public PaymentLimitTipUI paymentLimitTipUI;
    public paymentFreeTipUI paymentFreeTipUI;
    public SevenDayRewardUI sevenDayRewardUI;
    public GameCenterUI gameCenterUI;
    public InputUI inputUI;
    public ShotLoadingUI shotLoadingUI;
    public AchievementUI achievementUI;
    public AchievementRewardUI achieveRewardUI;
    public GameObject achieveCompleteTip;
    public PetFoodShopUI petFoodShopUI;

    public Object AlertTip;
    
    public GameObject UICamera;

    List<GameObject> showUIList = null;

    public bool isShowingPopWin = false;

    public void onAchieveTipHideOver()
    {
        achieveCompleteTip.SetActive(false);
        // Called when the banner finishes hiding; the manager then drops one completed
        // achievement.
        AchievementManager.self.delectOneCompleteAchieve();
    }

    public void showAchieveCompleteTip()
    {
        achieveCompleteTip.SetActive(true);
        // Shows the first entry of completeAchieveList, so that list must be non-empty.
        achieveCompleteTip.transform.FindChild("explainLabel").GetComponent<UILabel>().text = AchievementManager.self.completeAchieveList[0].name + string.Empty;


        TweenPosition[] tween = achieveCompleteTip.GetComponents<TweenPosition>();
        // Each TweenPosition is reset and re-enabled so the banner slides again from its start.
        foreach (TweenPosition tp in tween)
        {
            tp.Reset();
            tp.enabled = true;
        }
    }


    public void refreshMainUIActIcon()
    {
        if (this.MainUI != null && this.MainUI.activeSelf)
        {
            this.MainUI.SendMessage("refreshIcon");
        }

    }

    public void showAlertTip(string tip)
    {
        GameObject newTip = Instantiate(AlertTip) as GameObject;
        // With DontRequireReceiver, a prefab without a showTip handler raises no error.
        newTip.SendMessage("showTip", tip , SendMessageOptions.DontRequireReceiver);

        // The tip is parented under SDKLinkUIManager's object and scaled 40 by 40 there.
        newTip.transform.parent = SDKLinkUIManager.instance.transform;
        newTip.transform.localScale = new Vector3(40, 40, 1);
    }

    void Awake ()
    {
        self = this;
        showUIList = new List<GameObject> ();
    }

    void OnEnable ()
    {
        ShowPanel (LoadingUI, true);
        if (PlayerData.self.isGuide) {
            ShowPanel (GuideUI, true);
        }
    }

    public void StartGame ()
    {
        House.SetActive (true);
        House.GetComponent<UIHouse> ().Reset ();
    }

    public void ShowPanel (GameObject ui, bool isShow = true)
    {
        if (isShow) {
            // A panel is listed once even if shown repeatedly; hiding removes it whether or not it
            // was listed.
            if (!showUIList.Contains (ui)) {
                showUIList.Add (ui);
            }
        } else {
            showUIList.Remove (ui);
        }
        ui.SetActive (isShow);
    }

    public void SwitchToMission ()
    {
        // Plays the camera clip once from its start to move the view.
        UICamera.animation ["camera3"].wrapMode = WrapMode.Once;
        UICamera.animation ["camera3"].time = 0;
        UICamera.animation.Play ("camera3");
    }

    public void SwitchToShop ()
    {
        UICamera.animation ["camera1"].wrapMode = WrapMode.Once;
        UICamera.animation ["camera1"].time = 0;
        UICamera.animation.Play ("camera1");
    }

    public void ShopBackMain ()
    {
        ShowPanel (MainUI, false);
        StartCoroutine ("ShopBackMain_cor");
    }

    IEnumerator ShopBackMain_cor ()
    {
        House.GetComponent<UIHouse> ().ShowXiongDa ();
        // Starting past the clip's end in PingPong mode samples it backwards, so the camera
        // returns; after one clip length it is stopped and MainUI is shown again.
        UICamera.animation ["camera1"].time = UICamera.animation ["camera1"].length + 0.1f;
        UICamera.animation ["camera1"].wrapMode = WrapMode.PingPong;
        UICamera.animation.Play ("camera1");

        yield return new WaitForSeconds (UICamera.animation ["camera1"].length);
        UICamera.animation.Stop ();
        ShowPanel (MainUI);
    }

    public void MissionBackMain ()
    {
        ShowPanel (RankListUI, false);
        ShowPanel (MissionUI, false);
        StartCoroutine ("MissionBackMain_cor");
    }

    IEnumerator MissionBackMain_cor ()
    {
        UICamera.animation ["camera3"].time = UICamera.animation ["camera3"].length + 0.1f;
        UICamera.animation ["camera3"].wrapMode = WrapMode.PingPong;
        UICamera.animation.Play ("camera3");
        
        yield return new WaitForSeconds (UICamera.animation ["camera3"].length);
        UICamera.animation.Stop ();
        ShowPanel (MainUI);
    }

    public void ShowStartGameUI ()
    {
        if (!PlayerData.self.isGuide) {
            // Activated directly rather than through ShowPanel, so it is not in showUIList and
            // Escape does not reach it.
            StartGameUI.SetActiveRecursively (true);
        }
    }

    public void ShowCoinShop ()
    {
        // The current state is kept in preGameState before pausing.
        Master.preGameState = Master.gameState;
        Master.gameState = GameState.Pause;
        ShowPanel (CoinShopUI, true);
    }

    void Update ()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (showUIList.Count > 0)
            {
                // && binds tighter than ||, so this is true for [MainUI] alone or for exactly
                // [GuideUI, MainUI]; in that case the exit call is made, and OnClose is still sent
                // to the last panel.
                if (showUIList.Count == 1 &&
                    showUIList[0] == self.MainUI || showUIList.Count == 2 &&
                    showUIList[0] == self.GuideUI && showUIList[1] == self.MainUI) 
                {
                    PaymentManagerDemo.instance.paymentSdk.exitGame();
                }


                showUIList[showUIList.Count - 1].SendMessage("OnClose", SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                // With no panel tracked, Escape exits.
                PaymentManagerDemo.instance.paymentSdk.exitGame();
            }
        }
    }

    public bool isShowActivityPanel()
    {
        if (showUIList.Count > 0)
        {
            if (showUIList.Count == 1 &&
                showUIList[0] == self.MainUI || showUIList.Count == 2 &&
                showUIList[0] == self.GuideUI && showUIList[1] == self.MainUI)
            {
                return true;
            }
        }

        return false;
    }

    public bool isCanTouchSelect ()
    {
        // Reads the last tracked panel directly, so at least one panel must be shown.
        if (showUIList [showUIList.Count - 1] == RoleUI) {
            return true;
        } else {
            return false;
        }
    }
}
