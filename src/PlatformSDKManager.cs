/*
 * Links game code with the SDK components on the same GameObject. Awake publishes the instance.
 * initSDKManager stores the charge and exchange page callbacks and then sets up aldeniaSdk, so the
 * forwarding methods below need that call first. Most public methods pass straight through to
 * aldeniaSdk or paymentSdk. The methods taking one string argument parse text payloads into coins,
 * diamonds, tickets and items on PlayerData. On Android, Start also prepares the Java helper class
 * used to open links.
 */
using UnityEngine;
using System;

public class PlatformSDKManager : MonoBehaviour {
    /// <summary>
    /// Set in Awake; each instance that wakes overwrites it.
    /// </summary>
    public static PlatformSDKManager instance;
    //sdk
    public AldeniaSDK aldeniaSdk;
    public PaymentSDK paymentSdk;
    //mono
    string mPayOrderId = string.Empty;
    public string shareInfo;
    public string userInfoJson;
    public Vector2 mScrollPosition;

    bool mIsLandscape = false;
    public bool is360Chanel=false;

    /// <summary>
    /// Callbacks kept from initSDKManager and run by activityCallback; they are hidden from the
    /// Inspector.
    /// </summary>
    [HideInInspector]
    public MCallback chargePage;
    [HideInInspector]
    public MCallback exchangePage;
    public delegate void MCallback();

    AndroidJavaClass taobaoJc;
    /// <summary>
    /// Stays true off Android, and while it is true showAlert makes no native call.
    /// </summary>
    bool isEditor = true;
	
    //----------------
    //公共类方法
    #region public

    public void getRechangeInfo(string phone, int imgId, int imgCount) {
        aldeniaSdk.getRechangeInfo(phone, imgId, imgCount);
    }

    public void updateAldeniaNickName(string nickName) {
        aldeniaSdk.updateNickName(nickName);
    }

    public void showRankDetailPage() {
        aldeniaSdk.showBearActivityPage();
    }

    public void submitGameScore(string score) {
        // int.Parse throws on a non-numeric score, and scores that RankManager does not rate as
        // high are dropped here.
        if(!RankManager.self.isHighScore(int.Parse(score)))
            return;
        aldeniaSdk.addRankData(score);
    }

    public void getRankReward(string phone) {
        aldeniaSdk.getRankReward(phone);
    }

    public void onGameOver(int score, int distance, int revieveCount) {
        // The play log is sent even when the score is not submitted.
        submitGameScore("" + score);
        aldeniaSdk.sendPlayLog(score, distance, revieveCount);
    }

    public void get360Rank() {
    }

    public void getRealRank(int type) {
        aldeniaSdk.getGameRank(type);
    }

    public void call360Quit() {
    }

    public void costCoin(int item) {
        aldeniaSdk.sendCoinCostLog(item);
    }

    public void taskComplete(int taskId) {
        aldeniaSdk.sendTaskLog(taskId);
    }

    public void useItem(int itemId) {
        aldeniaSdk.useItem(itemId);
    }

    public void resetPlayInfo() {
        aldeniaSdk.resetPlayInfo();
    }

    /// <summary>
    /// paymentSdk is only filled by initPaymentSDK, which must run before this.
    /// </summary>
    public void startPayment(int chargePoint, PaymentSDK.CallBackFunc payCallback) {
        paymentSdk.startPayment(chargePoint,payCallback);
    }

    public void sendChargeLog(int chargePoint) {
        aldeniaSdk.sendChargeLog(chargePoint);
    }

	public void SendPetLog1(int chargePoint) {
        aldeniaSdk.sendPetLog1(chargePoint);
    }
	
	public void SendPetLog2(int chargePoint) {
        aldeniaSdk.sendPetLog2(chargePoint);
    }
	
    public void share(string info) {
        aldeniaSdk.doGameShare(3,info);
    }

    #endregion

    //---------------
    //内部函数
    #region generic

    public void initSDKManager(MCallback _chargePage,MCallback _exchangePage) {
        chargePage = _chargePage;
        exchangePage = _exchangePage;
        initGameCenterSDK();
    }

    public void activityCallback(int type) {
        // A type whose callback was never set is ignored.
        if (type == 1 && chargePage!=null) {
            chargePage();
        } else if (type == 2 && exchangePage!=null) {
            exchangePage();
        } else if (type == 3) {
            Application.OpenURL(string.Empty);
        }
    }

    void OnGUI() {
        int width = Screen.width / 3;
        int width2 = Screen.width / 4;
        int height = 80;
        int height2 = 50;
        int width3 = Screen.width / 5;

        GUIStyle regularSkin = new GUIStyle(GUI.skin.GetStyle("Button"));
        regularSkin.fontSize = 18;

        GUIStyle labSkin = new GUIStyle(GUI.skin.GetStyle("Label"));
        labSkin.fontSize = 22;
        labSkin.alignment = TextAnchor.MiddleCenter;

        // Begin and End calls must stay paired, or IMGUI layout fails for the frame.
        mScrollPosition = GUILayout.BeginScrollView(mScrollPosition, GUILayout.Width((float)Screen.width));

        labSkin.fontSize = 18;
        labSkin.alignment = TextAnchor.MiddleLeft;
        GUILayout.BeginHorizontal();
        GUILayout.EndHorizontal();
        GUILayout.EndScrollView();
    }
    #endregion

    #region PayCallback

    void onPaymentBack(int result) {
        switch (result) {
            case 999: break; //SDK未初始化
            case 1: break; //doPay成功
            case -1: break; //doPay失败
        }
    }


    #endregion

    #region AndroidInitial
    void Awake() {
        instance = this;
    }
    #endregion

    void initPaymentSDK() {
        paymentSdk = GetComponent<PaymentSDK>();
        paymentSdk.initPaymentSDK();
    }

    public void openTaobaoURL(string url) {
        // taobaoJc exists only after Start has run on Android.
        taobaoJc.CallStatic("OpenTaobaoTmallLink", url);
    }

    void initTaobaoUtil() {
        // The helper receives the current Unity activity as its context; the using blocks release
        // the JNI references to UnityPlayer and to the activity after the call.
        taobaoJc = new AndroidJavaClass("org.apache.cordova.taobao.TaobaoUtil");
        using (AndroidJavaClass tClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (AndroidJavaObject context = tClass.GetStatic<AndroidJavaObject>("currentActivity")) {
                taobaoJc.CallStatic("InitContext", context);
            }
        }
    }

    void SetHandleName() {
        // Registers SDKLinkUI as the handler name with the Java helper.
        taobaoJc.CallStatic("SetHandleName", "SDKLinkUI");
    }

    public void AddCoin(string num){
        Debug.Log("AddCoin:" + num);
        int _num = int.Parse(num);
        PlayerData.self.AddCoin(_num);
    }

    public void AddCoinAndCostTicket(string data){
        Debug.Log("AddCoinAndCostTicket:" + data);
        // Expects a ticket key and a coin amount joined by '_'. For example, "5_300" zeroes ticket
        // 5 and adds 300 coins; any other part count is ignored.
        string[] strAry = data.Split('_');
        if(strAry.Length==2){
            ItemDropMgr.SetTicket(int.Parse(strAry[0]),0);
            int _coin = int.Parse(strAry[1]);
            PlayerData.self.AddCoin(_coin);
            // Tells the puzzle UI to redraw with the new ticket and coin values.
            UIManager.self.PuzzleUI.SendMessage("Fresh");
        }
    }

    /// <summary>
    /// Same payload as AddCoinAndCostTicket, but the amount is diamonds and no UI is refreshed.
    /// </summary>
    public void AddDidmondCostTicket(string data){
        Debug.Log("AddDidmondCostTicket:" + data);
        string[] strAry = data.Split('_');
        if(strAry.Length==2){
            ItemDropMgr.SetTicket(int.Parse(strAry[0]),0);
            int _diamond = int.Parse(strAry[1]);
            PlayerData.self.AddDiamond(_diamond);
        }
    }

    public void AddDidmond(string num){
        Debug.Log("AddDidmond:" + num);
        int _num = int.Parse(num);
        PlayerData.self.AddDiamond(_num);
    }

    public void AddItem(string item){
        // Entries are id_count pairs split by commas, e.g. "3_2,7_1" adds two of item 3 and one of
        // item 7. An entry without '_' throws, after earlier entries were already added.
        string[] _items = item.Split(',');
        for (int i = 0; i < _items.Length; i++) {
            string[] _item = _items[i].Split('_');
            string itemId = _item[0];
            string itemCount = _item[1];
            PlayerData.self.AddItemForSDK(int.Parse(itemId),int.Parse(itemCount));
        }
    }

    public void OpenTaobaoUrl(string url) {
        taobaoJc.CallStatic("OpenTaobaoTmallLink", url);
    }

    public void OpenTaobaoUrlSelf(string url) {
        taobaoJc.CallStatic("OpenTaobaoTmallLinkSelfActivity", url);
    }

    void initGameCenterSDK() {
        Debug.Log("initGameCenterSDK.");
        aldeniaSdk = GetComponent<AldeniaSDK>();
        aldeniaSdk.initSDK();

        Debug.Log("aldeniaLoginSuccess.");
        aldeniaSdk.initLogFlag();
        aldeniaSdk.getUid();
        aldeniaSdk.getPackageListData();
        aldeniaSdk.getChannelID();
        aldeniaSdk.getActivity();
        // is360Chanel is true only for the exact string "1".
        is360Chanel = ( aldeniaSdk.getIs360Channel() == "1");
    }

    void init360PaySDK() {
    }

    // Use this for initialization
    void Start() {
        if (Application.platform == RuntimePlatform.Android) {
            // Outside Android, isEditor stays true and taobaoJc stays unset.
            isEditor = false;
            initTaobaoUtil();
        }
	}

    public void showAlert(string info) {
        // Calls unityCallShowAlert on the current Unity activity; off Android nothing happens.
        if (isEditor == false) {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
                    jo.Call("unityCallShowAlert", info);
                }
            }
        }
    }

}
