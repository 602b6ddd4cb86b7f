/*
 * Drives the main menu. Each handler shows or hides a fixed set of buttons and asks UIManager to
 * open or close panels, and the back handlers restore the same set. curShowIcon holds whichever
 * promotion icon is in use: the activity icon when dropActId is non-zero, the purchase icon
 * otherwise. This lets the hide and restore code treat both alike, and when the car icon shows, it
 * takes the lower slot and pushes curShowIcon up. StartGame is the single path into a run and
 * first checks that the chosen role is unlocked.
 */
using UnityEngine;
using System.Collections;


public class MainUI : MonoBehaviour
{
    public GameObject buttons;
    public GameObject missionBtn;
    public GameObject missionPanel;
    public GameObject LotteryBtn;
    public GameObject rewardBtn;

    public GameObject shopBtn;
    public GameObject shopPanel;
    public GameObject playButton;
    public GameObject playButtonSmall;
    public GameObject mainIcon;
    public GameObject moneyPanel;
    public GameObject missionSprite1;
    public GameObject missionSprite2;
    public GameObject rankSprite1;
    public GameObject rankSprite2;
    public GameObject puzzleSprite1;
    public GameObject puzzleSprite2;
    public GameObject roleSprite1;
    public GameObject roleSprite2;
    public GameObject propSprite1;
    public GameObject propSprite2;
    public GameObject skillSprite1;
    public GameObject skillSprite2;
    public GameObject exitBtn;
    public GameObject UICamera;
    /// <summary>
    /// True between the "camera4" clip played by OnShop and the "camera5" clip played by
    /// OnShopBack, so each clip plays once per shop visit.
    /// </summary>
    private bool isCameraIn = false;
    public GameObject setPanel;
    public GameObject mainPanel;
    public UISprite musicSprite;
    public GameObject roles;
    public GameObject moreGameBtn;
    public GameObject kefuBtn;

    public GameObject sellpaymentBtn;
    public GameObject actIconBtn;
    public UISprite actIconSp;
    public GameObject sellPaymentGroup;
    public GameObject carIconBtn;


    /// <summary>
    /// Either actIconBtn or sellpaymentBtn, set only by refreshIcon and OnEnable. It is null until
    /// one of them runs, which is why the hide and restore code tests it first.
    /// </summary>
    private GameObject curShowIcon;


    /// <summary>
    /// Two icon slots that share an x; downSit is the lower one and upSit the upper.
    /// </summary>
    Vector3 downSit = new Vector3(-267.9898f, 310.1193f, 0);
    Vector3 upSit = new Vector3(-267.9898f, 492.8647f, 0);

    private void onCarClick()
    {
        PlatformSDKManager.instance.aldeniaSdk.openGameCenter("car");
    }

    void OnAbout()
    {
        UIManager.self.aboutUI.Show();
    }
    void OnHelp()
    {
        UIManager.self.helpUI.Show();
    }
    void Start()
    {

    }

    private void onEmptyClick()
    {
        sellPaymentGroup.SetActive(false);
    }

    private void onSellPaymentClick()
    {
        // The group and its button both close before purchase 3 is requested, so neither stays on
        // screen during the request.
        sellpaymentBtn.SetActive(false);
        sellPaymentGroup.SetActive(false);
        PaymentManagerDemo.instance.onPayEquips(3);
    }

    private void onSellPaymentIconClick()
    {
        sellPaymentGroup.SetActive(true);
    }

    /// <summary>
    /// Repeats the icon choice OnEnable makes, for callers outside the enable cycle; the two copies
    /// must be changed together.
    /// </summary>
    public void refreshIcon()
    {
        if (PlatformSDKManager.instance.aldeniaSdk.dropActId != 0)
        {
            sellpaymentBtn.SetActive(false);
            curShowIcon = actIconBtn;
            curShowIcon.SetActive(true);
            // dropActId values other than 1 and 2 keep whatever sprite actIconSp already had.
            if (PlatformSDKManager.instance.aldeniaSdk.dropActId == 1)
            {
                actIconSp.spriteName = "111084";
            }
            else if (PlatformSDKManager.instance.aldeniaSdk.dropActId == 2)
            {
                actIconSp.spriteName = "111055";
            }
        }
        else
        {
            actIconBtn.SetActive(false);
            curShowIcon = sellpaymentBtn;
            // The button is deactivated and then set to isSellPayment, so its final state depends
            // only on whether the sell-payment offer applies.
            curShowIcon.SetActive(false);
            sellpaymentBtn.SetActive(PlayerData.self.isSellPayment());
        }


        if (PlatformSDKManager.instance.aldeniaSdk.isShowCar)
        {
            carIconBtn.SetActive(true);
            carIconBtn.transform.localPosition = downSit;
            // The car icon takes the lower slot and the promotion icon moves up; without the car,
            // the promotion icon drops to the lower slot.
            curShowIcon.transform.localPosition = upSit;
        }
        else
        {
            carIconBtn.SetActive(false);
            curShowIcon.transform.localPosition = downSit;
        }
    }

    void OnItemClick()
    {
    }

    void onActIconClick()
    {
        PlatformSDKManager.instance.aldeniaSdk.openActivityDetailPage();
    }

    void onKefuClick()
    {
        PlatformSDKManager.instance.aldeniaSdk.openKefu();
    }

    void OnEnable()
    {
        // Uses the same sprite mapping as OnMute; change both together.
        if (PlayerData.self.isMusic)
        {
            musicSprite.spriteName = "zy-6";
        }
        else
        {
            musicSprite.spriteName = "zy-5";
        }

        setPanel.SetActive(false);

        if (PlatformSDKManager.instance.aldeniaSdk.dropActId != 0)
        {
            sellpaymentBtn.SetActive(false);
            curShowIcon = actIconBtn;
            curShowIcon.SetActive(true);
            if (PlatformSDKManager.instance.aldeniaSdk.dropActId == 1)
            {
                actIconSp.spriteName = "111084";
            }
            else if (PlatformSDKManager.instance.aldeniaSdk.dropActId == 2)
            {
                actIconSp.spriteName = "111055";
            }
        }
        else
        {
            actIconBtn.SetActive(false);
            curShowIcon = sellpaymentBtn;
            curShowIcon.SetActive(false);
            sellpaymentBtn.SetActive(PlayerData.self.isSellPayment());
        }
        if (PlatformSDKManager.instance.aldeniaSdk.isShowCar)
        {
            carIconBtn.SetActive(true);
            carIconBtn.transform.localPosition = downSit;
            curShowIcon.transform.localPosition = upSit;
        }
        else
        {
            carIconBtn.SetActive(false);
            curShowIcon.transform.localPosition = downSit;
        }
        // The more-games button shows only when the payment SDK reports one.
        moreGameBtn.SetActive(PaymentManagerDemo.instance.paymentSdk.haveMoreGame());

        // The support-button check is deferred by a tenth of a second; see delayCheckKefu.
        StartCoroutine("delayCheckKefu");
     
    }

    IEnumerator delayCheckKefu()
    {
        yield return new WaitForSeconds(0.1f);

        // Retries every 0.1 s until PlatformSDKManager.instance exists. It then shows the support
        // button for any channel id other than the three listed.
        if (PlatformSDKManager.instance != null)
        {
            Debug.Log("checkIsShowKefuBtn,channelId is " + PlatformSDKManager.instance.aldeniaSdk.chanelId);
            kefuBtn.SetActive(PlatformSDKManager.instance.aldeniaSdk.chanelId != "1000000" && PlatformSDKManager.instance.aldeniaSdk.chanelId != "2000000" && PlatformSDKManager.instance.aldeniaSdk.chanelId != "3000000");
        }
        else
            StartCoroutine("delayCheckKefu");
    }

    void Update()
    {
    }
    void OnMainPlay()
    {
        OnShop();
    }
    void StartGame()
    {
        // The unlock check uses RoleUI's curRoleId, the role shown in the role panel, when that one is
        // locked, else RoleManager's roleId, the role that runs. A locked role only opens the buy tip.
        RoleUI roleUI = UIManager.self.RoleUI.GetComponent<RoleUI>();
        int roleId = RoleManager.self.IsRoleUnlock(roleUI.curRoleId) ? RoleManager.self.roleId : roleUI.curRoleId;
        if (!RoleManager.self.IsRoleUnlock(roleId))
        {
			PaymentManagerDemo.instance.ShowBuyTip(roleId);
            return;
        }
        // isPlay is true only while PlayAnim runs, so this setup is skipped during that animation.
        if (isPlay == false)
        {
            MapManager.self.Init();
            CameraFollow.self.Init();
            MusicManager.self.PlayOpenDoor();
            PlayerControl.self.StartGame();
            // Closing shop and mission first restores the menu state, and plays camera5 if needed,
            // before MainUI is hidden.
            OnShopBack();
            OnMissionBack();
            if (AssetManager.self.isDebug == false)
            {
                GameObject.Find("3DUIHouse").GetComponent<UIHouse>().StartGameAnim();
            }

            UIManager.self.ShowPanel(UIManager.self.MainUI, false);
            if (!PlayerData.self.isGuide)
            {
                PlayerData.self.AddPlayTime();
            }
        }
        // The achievement count runs even when the isPlay guard skipped the setup above.
        AchievementManager.self.playGame();
        // Outside debug, the run begins through the house animation, so the method stops here. The
        // lines below switch straight to GameRunUI only in debug.
        if (AssetManager.self.isDebug == false)
        {
            return;
        }

        MusicManager.self.PlayBackgroundMusic();
        Master.gameState = GameState.Running;

        UIManager.self.ShowPanel(UIManager.self.MainUI, false);
        UIManager.self.ShowPanel(UIManager.self.House, false);
        UIManager.self.ShowPanel(UIManager.self.GameRunUI, true);
    }
    void OnPlay()
    {
        StartGame();
    }
    bool isPlay = false;
    /// <summary>
    /// Holds isPlay for 1.6 s while the bear scare plays. It then sets GameState.Start, hides House
    /// and MainUI, and starts the intro video.
    /// </summary>
    IEnumerator PlayAnim()
    {
        isPlay = true;
        yield return new WaitForSeconds(0.4f);
        GameObject.Find("3DUIHouse").GetComponent<UIHouse>().PlayBearScare();
        yield return new WaitForSeconds(1.2f);
        Master.gameState = GameState.Start;
        isPlay = false;
        UIManager.self.ShowPanel(UIManager.self.House, false);
        UIManager.self.ShowPanel(UIManager.self.MainUI, false);
        GameObject.Find("startScene").GetComponent<StartScene>().StartVideo();
    }
    void OnMission()
    {
        OnShopBack();

        // Hides the main-menu controls, including the car and promotion icons, swaps to the small
        // play button and opens PuzzleUI; OnMissionBack undoes each step.
        mainIcon.SetActiveRecursively(false);
        exitBtn.SetActive(false);
        LotteryBtn.SetActiveRecursively(false);

        carIconBtn.SetActive(false);
        if (curShowIcon)
        {
            curShowIcon.SetActive(false);
        }

        playButton.SetActiveRecursively(false);
        playButtonSmall.SetActiveRecursively(true);
        mainPanel.SetActive(false);
        UIManager.self.ShowPanel(UIManager.self.PuzzleUI, true);
    }

    void ShowLotteryUI()
    {
        // Like OnMission, but also shows the money panel and hides missionBtn, while leaving
        // exitBtn and mainPanel as they are.
        moneyPanel.SetActiveRecursively(true);
        mainIcon.SetActiveRecursively(false);
        missionBtn.SetActiveRecursively(false);
        LotteryBtn.SetActiveRecursively(false);

        carIconBtn.SetActive(false);
        if (curShowIcon)
        {
            curShowIcon.SetActive(false);
        }

        playButton.SetActiveRecursively(false);
        playButtonSmall.SetActiveRecursively(true);
        UIManager.self.ShowPanel(UIManager.self.PuzzleUI, true);
    }
    void OnMissionBack()
    {

        // Restores everything OnMission and ShowLotteryUI hide. The purchase icon returns only if
        // isSellPayment still holds; the activity icon always returns.
        moneyPanel.SetActiveRecursively(false);
        UIManager.self.ShowPanel(UIManager.self.PuzzleUI, false);
        playButton.SetActiveRecursively(true);
        playButtonSmall.SetActiveRecursively(false);
        missionBtn.SetActiveRecursively(true);
        mainIcon.SetActiveRecursively(true);
        LotteryBtn.SetActiveRecursively(true);
        if (curShowIcon)
        {
            if (curShowIcon == sellpaymentBtn)
            {
                sellpaymentBtn.SetActive(PlayerData.self.isSellPayment());
            }
            else
            {
                curShowIcon.SetActive(true);
            }
        }
        // The car icon follows isShowCar again rather than staying hidden.
        carIconBtn.SetActive(PlatformSDKManager.instance.aldeniaSdk.isShowCar);

        exitBtn.SetActive(true);
        mainPanel.SetActive(true);
    }

    public void OnPet()
    {
        UIManager.self.ShowPanel(UIManager.self.NewPetUI, true);
    }

    void OnShop()
    {
        MusicManager.self.PlayRoleMusic(false);
        // OnMissionBack runs first so any mission view is cleared, and the lines below then hide
        // the menu again for the shop view.
        OnMissionBack();
        moneyPanel.SetActiveRecursively(true);

        UIManager.self.ShowPanel(UIManager.self.RoleUI, true);
        UIManager.self.ShowPanel(UIManager.self.PropUI, false);

        exitBtn.SetActive(false);
        mainIcon.SetActiveRecursively(false);
        playButton.SetActiveRecursively(false);
        playButtonSmall.SetActiveRecursively(true);
        shopBtn.SetActiveRecursively(false);
        rewardBtn.SetActiveRecursively(false);
        shopPanel.SetActiveRecursively(true);
        LotteryBtn.SetActiveRecursively(false);
        carIconBtn.SetActive(false);
        if (curShowIcon)
        {
            curShowIcon.SetActive(false);
        }

        mainPanel.SetActive(false);
        // Resetting and re-enabling each tween replays the shop panel's slide-in on every visit.
        TweenPosition[] ts = shopPanel.GetComponentsInChildren<TweenPosition>();
        foreach (TweenPosition t in ts)
        {
            t.Reset();
            t.enabled = true;
        }
        // camera4 plays only when the camera is not already in, keeping it paired with camera5 in
        // OnShopBack.
        if (!isCameraIn)
        {
            UICamera.animation.Play("camera4");
            isCameraIn = true;

        }
    }

    void MoveCamera()
    {
    }

    void ResetCamera()
    {
    }

    void OnShopBack()
    {
        if (isCameraIn)
        {
            UICamera.animation.Play("camera5");
            isCameraIn = false;
        }
        ShopBackMain();
    }

    void ShopBackMain()
    {
        // Returns to the plain main menu from either the shop or mission view. Icons are restored
        // by the same rules as OnMissionBack, and house music starts.
        UIManager.self.ShowPanel(UIManager.self.PropUI, false);
        UIManager.self.ShowPanel(UIManager.self.RoleUI, false);
        UIManager.self.ShowPanel(UIManager.self.PuzzleUI, false);
        moneyPanel.SetActiveRecursively(false);
        playButton.SetActiveRecursively(true);
        playButtonSmall.SetActiveRecursively(false);
        shopBtn.SetActiveRecursively(true);
        rewardBtn.SetActiveRecursively(true);
        shopPanel.SetActiveRecursively(false);
        mainIcon.SetActiveRecursively(true);
        LotteryBtn.SetActiveRecursively(true);
        if (curShowIcon)
        {
            if (curShowIcon == sellpaymentBtn)
            {
                sellpaymentBtn.SetActive(PlayerData.self.isSellPayment());
            }
            else
            {
                curShowIcon.SetActive(true);
            }
        }
        carIconBtn.SetActive(PlatformSDKManager.instance.aldeniaSdk.isShowCar);

        exitBtn.SetActive(true);
        mainPanel.SetActive(true);
        MusicManager.self.PlayHouseMusic();
    }
    IEnumerator ShowSelectedRole()
    {
        // Role objects are children named by id plus one, so role 0 is child "1". The RoleUI role
        // walks out. After that clip's length, the RoleManager role is shown, walks in and queues
        // its sit clip, for example "Sit1" for role 0.
        GameObject role = roles.transform.FindChild((RoleUI.self.curRoleId + 1).ToString()).gameObject;
        role.animation.Play("WalkOutMirror");
        yield return new WaitForSeconds(role.animation["WalkOutMirror"].length);
        role.SetActive(false);
        role = roles.transform.FindChild((RoleManager.self.roleId + 1).ToString()).gameObject;
        role.SetActive(true);
        role.animation.Play("WalkIntoMirror");
        role.animation.PlayQueued("Sit" + (RoleManager.self.roleId + 1));
    }

    void OnPuzzle()
    {
        UIManager.self.ShowPanel(UIManager.self.PuzzleUI, true);
    }
    void OnMissionSmall()
    {
        UIManager.self.ShowPanel(UIManager.self.PuzzleUI, false);
    }
    void OnReward()
    {
    }
    void OnRole()
    {
        UIManager.self.ShowPanel(UIManager.self.RoleUI, true);
        UIManager.self.ShowPanel(UIManager.self.PropUI, false);
    }
    void OnProp()
    {
        UIManager.self.ShowPanel(UIManager.self.PropUI, true);
    }
    void OnSkill()
    {
        UIManager.self.ShowPanel(UIManager.self.RoleUI, false);
        UIManager.self.ShowPanel(UIManager.self.PropUI, false);
    }
    private void onGameCenterClick()
    {
        UIManager.self.gameCenterUI.show();
    }

    void OnLottery()
    {
        UIManager.self.ShowPanel(UIManager.self.MainUI, false);
        UIManager.self.ShowPanel(UIManager.self.LotteryUI, true);
    }
    void OnExit()
    {
		PaymentManagerDemo.instance.paymentSdk.exitGame();
    }
    void OnSetBtn()
    {
        // Toggles the settings panel; OnEnable always starts it closed.
        if (setPanel.activeSelf)
        {
            setPanel.SetActive(false);
        }
        else
        {
            setPanel.SetActive(true);
        }
    }
    void OnMute()
    {
        // The flag is flipped first so the sprite below matches the new state.
        PlayerData.self.isMusic = !PlayerData.self.isMusic;
        if (PlayerData.self.isMusic)
        {
            musicSprite.spriteName = "zy-6";
        }
        else
        {
            musicSprite.spriteName = "zy-5";
        }
    }

    void OnNotbuyRole()
    {
        UIManager.self.ShowPanel(UIManager.self.MonkeyKingUI, false);
        UIManager.self.RoleUI.GetComponent<RoleUI>().curRoleId = RoleManager.self.roleId = 0;
        StartGame();
    }

    void OnBuyMonkeyking()
    {
        UIManager.self.ShowPanel(UIManager.self.MonkeyKingUI, false);
        // Same as OnNotbuyRole, but with RoleManager.monkeyKingId as the role.
        UIManager.self.RoleUI.GetComponent<RoleUI>().curRoleId = RoleManager.self.roleId = RoleManager.monkeyKingId;
        StartGame();
    }
    void OnMoreGame()
    {
        PaymentManagerDemo.instance.paymentSdk.startMoreGame();
    }
}
