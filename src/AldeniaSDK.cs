/*
 * Connects a Unity game to a native Android SDK class through static AndroidJavaClass calls, and
 * turns the JSON strings that come back into game state, rewards and UI updates. initSDK has to
 * run first, because it creates mJavaClass and every native call goes through it. Requests whose
 * native method name ends in T pass the name of an onGot* method on this component, which takes
 * the reply as one string. When the platform is not Android, isEditor stays true and several
 * requests are answered from the built-in *_editor JSON strings instead. Replies are stored in
 * shared fields that other managers read (uid, logsFlag, rank data, package info, dropActId,
 * isShowCar), and dropActId and isShowCar are also saved in PlayerPrefs so Awake can restore them.
 */
using UnityEngine;
using System.Collections;
using System.Runtime.InteropServices;
using System;
using LitJson;
using System.Collections.Generic;
/// <summary>
/// Each public onGot* method takes a single string, which matches the callback names passed to the
/// native *T requests, so renaming one also means changing the string passed with its request.
/// </summary>
public class AldeniaSDK : MonoBehaviour
{

    /// <summary>
    /// Passed to initAPIT together with gameId and type, so it must be set before initSDK runs.
    /// </summary>
    public int appId;
    /// <summary>
    ///游戏的gameId
    /// </summary>
    public int gameId = 1;

    /// <summary>
    /// Null until initAPI assigns it, so any method below that calls CallStatic throws a
    /// NullReferenceException if initSDK has not run.
    /// </summary>
    AndroidJavaClass mJavaClass;

    /// <summary>
    /// Fixed value sent as the fourth argument of initAPIT; the type parameter of getGameRank hides
    /// it inside that method.
    /// </summary>
    private int type = 1;
    /// <summary>
    /// Starts true and Awake clears it only on Android, so in the editor and on every other
    /// platform the stub strings stand in for native replies.
    /// </summary>
    private bool isEditor = true;

    /// <summary>
    /// One switch per log id, read at index logId - 1, where a value of 1 lets the log through;
    /// while it is null, sendPlayLog, sendCoinCostLog and sendTaskLog send unconditionally.
    /// </summary>
    private int[] logsFlag;

    /// <summary>
    /// The scene object created for the current activity image; it is destroyed before a
    /// replacement is made and again when the activity is clicked.
    /// </summary>
    private GameObject activityImage;

    /// <summary>
    /// The most recently parsed activity reply; onActivityClick returns early while this is still
    /// null.
    /// </summary>
    private AldeniaActivity activity;

    public Camera mCamera;

    public AldeniaUserInfo mUserInfo;

    public AldeniaUserInfo[] rankUsersInfo;

    /// <summary>
    /// Editor reply for the log switches: status 1 and five entries all set to 1, so every switched
    /// log is enabled.
    /// </summary>
    private string initStr_editor = "{'status':1,'data':[1,1,1,1,1]}";

    /// <summary>
    /// Editor reply for getActivity, with a data type of 3, which onActivityClick handles by
    /// opening value as a URL.
    /// </summary>
    private string activityStr_editor = "{'data':{'value':'http://baidu.com','type':3,'image':'http://cdn.example:8100/images/bear/shop.png'},'status':1}";

    /// <summary>
    /// Editor reply for getRecharge, which yields status 1 and four amounts.
    /// </summary>
    private string rechargeStr_editor = "{'status':1,'data':[50,200,500,1000]}";

    /// <summary>
    /// Editor reply for getCDKey, which yields two items with type, goodId and num.
    /// </summary>
    private string getCDKeyStr_editor = "{'status':1,'data':[{'type':1,'goodId':1,'num':1},{'type':2,'goodId':1,'num':200}]}";

    /// <summary>
    /// Editor reply for getPuzzlePiece, which yields status 1 and data 7.
    /// </summary>
    private string getPuzzleStr_editor = "{'status':1,'data':7}";

    string getRankStr_editor = "{'data':{'myrank':{'score':'7542','nickname':'Tester','rank':1,'time':'20140113'},'images':['http://cdn.example:8100/images/rocks_rank/52788764f08f3.png','http://cdn.example:8100/images/rocks_rank/5278879e82742.png','http://cdn.example:8100/images/rocks_rank/516e55b68baad.png'],'time':449619,'rank':[{'score':7542,'uid':3877268,'nickname':'Tester','rank':1},{'score':1200,'uid':2378764,'nickname':'玩家_vp24','rank':2}],'time_str':'124时53分39秒','reward':{'card':{'msg':'恭喜你获得幸运大奖','rank':1},'time':'2014-01-13 16:43:36','game':{'goods':'9_5','gold':300}}},'status':1}";

    /// <summary>
    /// Replaces the native reply in getRankReward whenever the platform is not Android.
    /// </summary>
    string getRankRewardStr_editor = "{'status':1,'data':{'game':{'gold':100,'money':1000,'goods':'1_2'}}}";

    /// <summary>
    /// Item usage for the current run: resetPlayInfo clears it, useItem fills it and sendPlayLog
    /// reports it.
    /// </summary>
    private List<GameItem> costItems = new List<GameItem>();

    public string overTimeStr = string.Empty;

    /// <summary>
    /// Parsed from the time field of a successful rank reply.
    /// </summary>
    public int overTime;

    /// <summary>
    /// Set by resetPlayInfo and sent as the start time of the run in addRankData.
    /// </summary>
    public string startTime = string.Empty;

    /// <summary>
    /// Placeholder text that stays until getUid or a non-empty onGotUid replaces it.
    /// </summary>
    public string uid = "获取失败";

    /// <summary>
    /// Filled from the count field of a rank reply, or set to "100000+" when reading that field
    /// fails.
    /// </summary>
    public string curUserCount = string.Empty;

    public string packageId = string.Empty;

    /// <summary>
    /// Holds either the image field of the package data or, when isUseLocalImg is true, the sys
    /// code "1" to "4".
    /// </summary>
    public string packageImgPath = string.Empty;

    /// <summary>
    /// Filled only by getChannelID.
    /// </summary>
    public string chanelId = string.Empty;

    public string[] rewardImages;

    /// <summary>
    /// Rebuilt from the reward object of a rank reply whenever one is present.
    /// </summary>
    public AldeniaReward reward;

    public Material imageMaterail;

    public GameObject activityImg;

    public bool isUseLocalImg = false;
    /// <summary>
    /// Saved under local_dropActId in onGotPackageListData, restored in Awake, and used as the key
    /// for the ItemDropMgr activity counts.
    /// </summary>
    public int dropActId = 0;

    /// <summary>
    /// Saved in PlayerPrefs as 1 or 0 and restored in Awake by comparing the stored value with 1.
    /// </summary>
    public bool isShowCar = false;

    private float cameraDeepth;

    private void Awake()
    {
        // Only Android counts as a device; every other platform keeps the editor stubs.
        if (Application.platform == RuntimePlatform.Android)
        {
            isEditor = false;
        }
        // Restores the last server values so they can be used before onGotPackageListData arrives
        // again, with defaults of 0 and false on first launch.
        dropActId = PlayerPrefs.GetInt("local_dropActId", 0);
        isShowCar = PlayerPrefs.GetInt("local_isShowCar", 0) == 1;
    }

    /// <summary>
    /// 更改昵称
    /// </summary>
    /// <param name="newName"></param>
    public void updateUserName(string newName)
    {
        // Sends the new name with an empty second argument and does not wait for a reply.
        mJavaClass.CallStatic("updateNickNameT",
            new object[] {
            newName,
            string.Empty
        }
            );
    }

    /// <summary>
    /// 初始化SDK
    /// </summary>
    public void initSDK()
    {
        // Has to run before any other call here, because it is where mJavaClass gets assigned.
        initAPI();
    }

    /// <summary>
    /// When the payment SDK reports no internet, the internet tip is shown and nothing is sent;
    /// otherwise the key is sent together with the current stats JSON from getParamJson.
    /// </summary>
    public void openGameCenter(string key)
    {
        if (!PaymentManagerDemo.instance.paymentSdk.isHaveInternet)
        {
            UIManager.self.internetTipUI.Show();
            return;
        }
        mJavaClass.CallStatic("openCenter", new object[] { key, getParamJson() });
    }

    /// <summary>
    /// Builds an object with four string fields (distance, score, dropCount and totalPrice); each
    /// value is turned into a string by appending string.Empty, so a high distance of 1200 is sent
    /// as "1200".
    /// </summary>
    private string getParamJson()
    {
        JsonData json = new JsonData(); 
        json["distance"] = RankManager.self.highDistance + string.Empty;
        json["score"] = RankManager.self.getRankScore(0) + string.Empty; 
        json["dropCount"] =  ItemDropMgr.GetActivity(dropActId) + string.Empty;
        json["totalPrice"] = PaymentManagerDemo.instance.paymentSdk.TotalPrice + string.Empty;
        return json.ToJson();
    }

    /// <summary>
    /// 打开客服中心
    /// </summary>
    public void openKefu()
    {
        mJavaClass.CallStatic("showKefu", new object[] { });
    }

    /// <summary>
    /// 获取UID
    /// </summary>
    public void getUid()
    {
        uid = mJavaClass.CallStatic<string>("getUid", new object[] { });
    }

    public void onGotUid(string data)
    {
        // An empty reply is ignored, and the uid value already stored is kept.
        if (data.Length == 0)
        {
            return;
        }
        Debug.Log("onGotUid:" + data);
        uid = data;
    }

    /// <summary>
    /// 请求日志开关数据
    /// </summary>
    public void onGotInitLog(string data)
    {
        if (data.Length == 0)
        {
            return;
        }
        // Off Android, the stub replaces whatever arrived; on Android, the real reply is parsed.
        string dStr = initStr_editor;
        if (!isEditor)
        {
            dStr = data;
        }
        Debug.Log("onGotInitLog:" + dStr);
        JsonData jd = JsonMapper.ToObject(dStr);
        // The status is compared through its string form, so a numeric 1 and a string "1" both
        // pass; if the status is anything else or data is not an array, logsFlag keeps its
        // previous value.
        if (jd["status"] + string.Empty == "1" && jd["data"].IsArray)
        {
            JsonData flagData = jd["data"];
            // A new array of the reply's length replaces the old one, so a reply with fewer
            // entries shortens the set of switches.
            logsFlag = new int[flagData.Count];
            for (int i = 0; i < flagData.Count; i++)
            {
                logsFlag[i] = int.Parse(flagData[i] + string.Empty);
            }
        }
    }


    /// <summary>
    /// 请求日志开关数据
    /// </summary>
    public void initLogFlag()
    {
        // The reply is delivered to onGotInitLog, which fills logsFlag.
        mJavaClass.CallStatic("getLogInitT", new object[] { "onGotInitLog" });
    }

    /// <summary>
    /// 初始化API
    /// </summary>
    private void initAPI()
    {
        Debug.Log("mJavaClass1" + mJavaClass);
        // Creating the Java class handle here is what makes every later CallStatic possible.
        mJavaClass = new AndroidJavaClass("com.aldenia.gamecenter.sdk.offline.api.SdkAPI");
        Debug.Log("mJavaClass2" + mJavaClass);
        // Gets the current Android Activity from UnityPlayer; the using blocks release both Java
        // references once initAPIT returns.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) //获取unity的类
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) //获取android中的上下文环境
            {
                Debug.Log("curActivity" + jo);
                Debug.Log("initAPIT");
                 // The argument order is activity, appId, gameId, type and an empty string, so
                 // appId and gameId must already hold their final values.
                 mJavaClass.CallStatic("initAPIT", new object[] { jo, appId, gameId, type, string.Empty });
                //这里传递Acitivity是为了在开发模式下可以监听到各种Activity的生命周期。
            }
        }
    }

    /// <summary>
    /// Call this at the start of each run: it empties the item usage and stamps the start time in
    /// year-month-day hour:minute:second format on a 24-hour clock.
    /// </summary>
    public void resetPlayInfo()
    {
        costItems.Clear();
        startTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
    }

    /// <summary>
    /// Searches costItems for the item and increments its count, or adds it with a count of 1. For
    /// example, useItem(3) called twice leaves a single entry with itemID 3 and itemCount 2.
    /// </summary>
    public void useItem(int itemId)
    {
        bool isHaveItem = false;
        foreach (GameItem item in costItems)
        {
            if (item.itemID == itemId)
            {
                item.itemCount++;
                isHaveItem = true;
            }
        }
        if (!isHaveItem)
        {
            costItems.Add(new GameItem(itemId, 1));
        }
    }

    /// <summary>
    /// 进入熊屋
    /// </summary>
    /// <param name="data">消息的hash值</param>
    public void showBearRecharge(string data)
    {
        // Same internet gate as openGameCenter: show the tip and send nothing.
        if (!PaymentManagerDemo.instance.paymentSdk.isHaveInternet)
        {
            UIManager.self.internetTipUI.Show();
            return;
        }
        mJavaClass.CallStatic("showBearRecharge", new object[] { data });
    }


    /// <summary>
    /// 进入我的代金卷界面
    /// </summary>
    /// <param name="data">消息的hash值</param>
    public void showMyDaiJinJuan(string data)
    {
        if (!PaymentManagerDemo.instance.paymentSdk.isHaveInternet)
        {
            UIManager.self.internetTipUI.Show();
            return;
        }
        mJavaClass.CallStatic("showMyDaiJinJuan", new object[] { data });
    }

    /// <summary>
    /// Sends the same stats JSON as openGameCenter, to the native oldRank method.
    /// </summary>
    public void openOldRank(string data)
    {
        if (!PaymentManagerDemo.instance.paymentSdk.isHaveInternet)
        {
            UIManager.self.internetTipUI.Show();
            return;
        }
        mJavaClass.CallStatic("oldRank", new object[] { data, getParamJson() });
    }

    /// <summary>
    /// 获得充值信息
    /// </summary>
    public void onGotRechargeInfo(string data)
    {
        if (data.Length == 0)
        {
            return;
        }

        string dStr = data;
        Debug.Log("onGotRechargeInfo:" + dStr);
        // The raw reply string is handed to activityDesUI.refresh without being parsed here.
        UIManager.self.activityDesUI.refresh(dStr);
    }

    /// <summary>
    /// 获取充值金额信息
    /// </summary>
    public void getRechangeInfo(string phone, int imgId, int imgCount)
    {
        // Returns silently when offline, without showing the tip, and none of the three arguments
        // is forwarded: the request carries two empty strings and the callback name
        // onGotRechargeInfo.
        if (!PaymentManagerDemo.instance.paymentSdk.isHaveInternet)
        {
            return;
        }
        mJavaClass.CallStatic("rechargeGoodsT", new object[] { string.Empty, string.Empty, "onGotRechargeInfo" });
    }

    /// <summary>
    /// 关闭当前对话框
    /// </summary>
    public void closeCurrentDialog()
    {
        mJavaClass.CallStatic("closeCurrentDialog", new object[] { });
    }

    /// <summary>
    /// 进入活动详情界面
    /// </summary>
    public void showBearActivityPage()
    {
        if (!PaymentManagerDemo.instance.paymentSdk.isHaveInternet)
        {
            UIManager.self.internetTipUI.Show();
            return;
        }
        mJavaClass.CallStatic("showBearActivityPage", new object[] { });
    }

    public void getRankReward(string phone)
    {
        if (!PaymentManagerDemo.instance.paymentSdk.isHaveInternet)
        {
            UIManager.self.internetTipUI.Show();
            return;
        }
        string dStr = string.Empty;
        // The native call returns its reply directly instead of using a callback; off Android,
        // that reply is then replaced by the stub.
        dStr = mJavaClass.CallStatic<string>("putMyReward",
            new object[] {
            phone
        }
            );
        if (Application.platform != RuntimePlatform.Android)
        {
            dStr = getRankRewardStr_editor;
        }
        // The reply is only written to the log; no field is set from it.
        Debug.Log("getRankReward:" + dStr);
    }

    public void viewServer()
    {
       
    }

    /// <summary>
    /// Sends nothing unless there is internet and the platform is Android, and the type is sent as
    /// a string with its reply going to onGotRankInfo.
    /// </summary>
    public void getGameRank(int type)
    {
        if (!PaymentManagerDemo.instance.paymentSdk.isHaveInternet)
        {
            return;
        }
        if (Application.platform == RuntimePlatform.Android)
        {
            mJavaClass.CallStatic("getAddRankT", new object[] { type + string.Empty, "onGotRankInfo" });
        }
    }

    public void onGotRankInfo(string data)
    {
        if (data.Length == 0)
        {
            return;
        }
        // The whole reply is parsed, but fields are read only when status is "1"; after that, json
        // points at the inner data object.
        JsonData json = JsonMapper.ToObject(data);
        Debug.Log("onGotRankInfo:" + data);
        if (json["status"].ToString() == "1") //成功
        {
            json = json["data"];

            JsonData rewardJ = json["reward"];
            // The reward object is optional, and when it is missing the reward parsed earlier is
            // kept.
            if (rewardJ != null && rewardJ.IsObject)
            {
                reward = new AldeniaReward(rewardJ.ToJson(), 2);
            }
            overTime = int.Parse(json["time"] + string.Empty);
            // count is read inside a try block, so any failure reading it falls back to the
            // "100000+" text instead of stopping the parse.
            try
            {
                curUserCount = json["count"] + string.Empty;
            }
            catch
            {
                curUserCount = "100000+";
                Debug.Log("count get error.");
            }
            
            JsonData myRankJson = json["myrank"];
            JsonData allRankJson = json["rank"];
            Debug.Log(json["myrank"].ToString() + "||||" + json["myrank"].IsObject + "||||" + json["myrank"].IsBoolean);
            // myrank is used only when it is an object; in any other case the previous mUserInfo
            // is kept.
            if (json["myrank"].IsObject)
            {
                mUserInfo = new AldeniaUserInfo();
                mUserInfo.mySelf = true;
                mUserInfo.nickName = myRankJson["nickname"] + string.Empty;
                mUserInfo.score = myRankJson["score"] + string.Empty;
                mUserInfo.rank = int.Parse(myRankJson["rank"] + string.Empty);
            }
            if (allRankJson.IsArray)
            {
                Debug.Log("allRankJson:" + allRankJson.ToString());
                // The array is allocated before the loop, so an entry that fails to parse ends the
                // loop and leaves that slot and every later slot null.
                rankUsersInfo = new AldeniaUserInfo[allRankJson.Count];
                try
                {
                    for (int i = 0; i < allRankJson.Count; i++)
                    {
                        AldeniaUserInfo ui = new AldeniaUserInfo();
                        ui.userId = allRankJson[i]["uid"] + string.Empty;
                        ui.nickName = allRankJson[i]["nickname"] + string.Empty;
                        ui.score = allRankJson[i]["score"] + string.Empty;
                        ui.rank = int.Parse(allRankJson[i]["rank"] + string.Empty);
                        rankUsersInfo[i] = ui;
                    }
                }
                catch
                {
                    Debug.Log("allRankJson error.");
                }
            }
            // Runs after every field above has been updated, even when the rank list was not an
            // array.
            SDKLinkUIManager.instance.refreshRank();
        }
    }

    public void updateNickName(string nickName)
    {
        // Calls the native updateNickName with no arguments; the nickName parameter is not passed
        // on.
        mJavaClass.CallStatic("updateNickName", new object[] {});
    }

    public void onGotBeatRat(string data)
    {
        if (data.Length == 0)
            return;
        Debug.Log("onGotBeatRat:" + data);
        // Forwards the raw reply string by SendMessage to onGotBeatOver on the RescurrectionUI
        // object.
        UIManager.self.RescurrectionUI.SendMessage("onGotBeatOver", data);
    }

    public void getBeatRat(int score)
    {
        if (!PaymentManagerDemo.instance.paymentSdk.isHaveInternet)
        {
            return;
        }
        Debug.Log("getBeatRat:" + score);
        // The score is sent as a string, and the reply comes back to onGotBeatRat.
        mJavaClass.CallStatic("getRateT", new object[] { score + string.Empty, "onGotBeatRat" });
    }
    
    /// <summary>
    /// Returns the string "1" when the native channel id equals the single fixed id below, and "0"
    /// for any other value.
    /// </summary>
    public string getIs360Channel()
    {
        string channelID = mJavaClass.CallStatic<string>("getChannelId", new object[] { });
        Debug.Log("getIs360Channel:" + channelID);
        if (channelID == "0000354")
        {
            return "1";
            
        }
        else
        {
            return "0";
        }
    }

    public void getChannelID()
    {
        chanelId = mJavaClass.CallStatic<string>("getChannelId", new object[] { });
    }

    public void addRankData(string score)
    {
        if (!PaymentManagerDemo.instance.paymentSdk.isHaveInternet)
        {
            return;
        }
        // The JSON is built by hand from the given score, startTime from resetPlayInfo, an empty
        // nickbname, the payment total and the current time as endTime, all as quoted strings.
        string rankScore = "{\"score\":\"" + score + "\",\"startTime\":\"" + startTime + "\",\"nickbname\":\"\",\"totalPrice\":\"" + PaymentManagerDemo.instance.paymentSdk.TotalPrice + "\",\"endTime\":\"" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\"}";
        Debug.Log("uploadScore:" + rankScore);

        mJavaClass.CallStatic("addRankDataT", new object[] { rankScore, string.Empty });
    }

    /// <summary>
    /// 处理获得的活动数据
    /// </summary>
    public void onGotActivityData(string data)
    {
        // An empty reply, or a status other than "1", skips the activity and just shows the queued
        // pop windows.
        if (data.Length == 0)
        {
            UIManager.self.showPopWindows();
            return;
        }

        string dStr = data;
        JsonData json = JsonMapper.ToObject(dStr);
        if (json["status"].ToString() != "1")
        {
            UIManager.self.showPopWindows();
            return;
        }
        if (json != null && json.IsObject)
        {

            // A new activity object replaces the old one on every valid reply.
            activity = new AldeniaActivity();
            Debug.Log("onGotActivityData2");
            if (json["status"] + string.Empty == "1")
            {
                activity.status = int.Parse(json["status"] + string.Empty);
                JsonData jdata = json["data"];

                if (jdata != null && jdata.IsObject)
                {
                    activity.data = new AldeniatActivityData();
                    // type is kept as an integer because onActivityClick switches on the values 1,
                    // 2 and 3.
                    activity.data.type = int.Parse(jdata["type"] + string.Empty);
                    activity.data.image = jdata["image"] + string.Empty;
                    activity.data.value = jdata["value"] + string.Empty;
                    Debug.Log("getActivityData_image:" + jdata["image"]);
                }

            }

        }

        // A scene object is made only when there is an image path; it is placed relative to the
        // camera at x - 0.5, y - 0.5 and z + 1.5, and the image is loaded in a coroutine.
        if (activity.data.image.Length > 0)
        {
            if (activityImage != null)
            {
                // Destroying the previous object first keeps at most one activity image object in
                // the scene.
                Destroy(activityImage);
            }
            activityImage = new GameObject();
            activityImage.transform.position = new Vector3(mCamera.transform.position.x - 0.5f, mCamera.transform.position.y - 0.5f, mCamera.transform.position.z + 1.5f);
            activityImage.name = "AldeniaActivityImage";
            StartCoroutine(loadActivityImg(activity.data.image));
        }

    }

    /// <summary>
    /// 请求活动数据
    /// </summary>
    public void getActivity()
    {
        // In the editor, the stub reply is fed straight into the callback, so both paths go
        // through onGotActivityData.
        if (isEditor)
        {
            onGotActivityData(activityStr_editor);
        }
        else
        {
            mJavaClass.CallStatic("getActionDataT", new object[] { "onGotActivityData" });
        }
    }

    /// <summary>
    /// 读取活动图片
    /// </summary>
    /// <param name="imgPath">图片的路径</param>
    private IEnumerator loadActivityImg(string imgPath)
    {
        WWW www = new WWW(imgPath);

        // Suspends the coroutine until the download finishes.
        yield return www;

        // The texture is applied to the activityImg field, not to the activityImage object made
        // above, and only when the UI allows the activity panel; the panel is then queued and the
        // pop windows are shown.
        if (UIManager.self.isShowActivityPanel())
        {
            activityImg.renderer.material.mainTexture = www.texture;

            UIManager.self.addPopWindow(SDKLinkUIManager.instance.activityPanel.show);
            UIManager.self.showPopWindows();
        }

        Debug.Log("loadActivityImageSuccess:" + imgPath);
    }


    /// <summary>
    /// Clicking removes the image object. Types 1 and 2 go to PlatformSDKManager, type 3 opens
    /// value as a URL, and any other type does nothing more.
    /// </summary>
    public void onActivityClick()
    {
        if (activity == null)
        {
            return;
        }
        Destroy(activityImage);
        if (activity.data.type == 1 || activity.data.type == 2)
        {
            PlatformSDKManager.instance.activityCallback(activity.data.type);
        }
        else if (activity.data.type == 3)
        {
            Application.OpenURL(activity.data.value + string.Empty);
        }
    }

    /// <summary>
    /// 获得充值金额列表 - 必须调用
    /// </summary>
    public AldeniaRecharge getRecharge()
    {
        // A synchronous request: with the stub it returns status 1 and data {50, 200, 500, 1000},
        // and it returns null when the reply is not a JSON object.
        string dStr = rechargeStr_editor;
        if (!isEditor)
        {
            dStr = getRechargeData();
        }

        Debug.Log("getRechargeData:" + dStr);

        AldeniaRecharge rec = null;
        JsonData json = JsonMapper.ToObject(dStr);
        if (json != null && json.IsObject)
        {

            Debug.Log("getRechargeData_status:" + json["status"]);
            Debug.Log("getRechargeData_data:" + json["data"]);
            rec = new AldeniaRecharge();
            rec.status = int.Parse(json["status"] + string.Empty);
            JsonData jsonData = json["data"];
            // Expects data to be an array; each element is converted through its string form with
            // int.Parse.
            rec.data = new int[jsonData.Count];
            for (int i = 0; i < jsonData.Count; i++)
            {
                rec.data[i] = int.Parse(jsonData[i] + string.Empty);
            }
        }
        return rec;
    }

    /// <summary>
    /// 获得碎片数量 - 必须调用
    /// </summary>
    public AldeniaPuzzlePiece getPuzzlePiece()
    {
        // On a device the string comes from the string overload of getPuzzlePieceData; in the
        // editor, the stub gives status 1 and data 7.
        string dStr = getPuzzleStr_editor;
        if (!isEditor)
        {
            dStr = getPuzzlePieceData("1");
        }

        Debug.Log("getPuzzlePieces:" + dStr);

        AldeniaPuzzlePiece rec = null;
        JsonData json = JsonMapper.ToObject(dStr);
        if (json != null && json.IsObject)
        {

            Debug.Log("getPuzzlePieces_status:" + json["status"]);
            Debug.Log("getPuzzlePieces_data:" + json["data"]);
            rec = new AldeniaPuzzlePiece();
            rec.status = int.Parse(json["status"] + string.Empty);
            rec.data = int.Parse(json["data"] + string.Empty);

        }
        return rec;
    }

    /// <summary>
    /// 获得CDKEY道具 - 必须调用
    /// </summary>
    public AldeniaCDKey getCDKey(string cdKeyStr)
    {
        // The CD key is checked synchronously on the device, and the editor uses the stub instead.
        string dStr = getCDKeyStr_editor;
        if (!isEditor)
        {
            dStr = chargeCDKey(cdKeyStr); 
        }
        Debug.Log("chargeCDKey:" + dStr);
      
        AldeniaCDKey cdkey = null;

        JsonData json = JsonMapper.ToObject(dStr);
        if (json != null && json.IsObject)
        {
            Debug.Log("chargeCDKey_status:" + json["status"]);
            // Only a status of "1" builds a result, and in every other case null is returned.
            if (json["status"] + string.Empty == "1")
            {
                cdkey = new AldeniaCDKey();
                cdkey.status = int.Parse(json["status"] + string.Empty);
                JsonData jsonData = json["data"];
                
                // data may be a JSON array or a JSON object, and both are walked in order through
                // IList or IDictionary.Values. With the stub, items becomes two entries: (1, 1, 1)
                // and (2, 1, 200).
                if (jsonData != null && (jsonData.IsArray || jsonData.IsObject))
                {
                    cdkey.items = new AldeniaCDKeyItem[jsonData.Count];
                    AldeniaCDKeyItem item = null;
                    int i = 0;
                    Debug.Log("PrintItemList:========Start=======");
                    foreach (JsonData jd in jsonData.IsArray ? (IList)jsonData : ((IDictionary)jsonData).Values)
                    {
                        Debug.Log("type:" + jd["type"] + "|goodId:" + jd["goodId"] + "|num:" + jd["num"]);
                        item = new AldeniaCDKeyItem();                      
                        item.type = int.Parse(jd["type"] + string.Empty);
                        item.goodId = int.Parse(jd["goodId"] + string.Empty);
                        item.num = int.Parse(jd["num"] + string.Empty);
                        cdkey.items[i] = item;
                        i++;
                    }
                    Debug.Log("PrintItemList:========End=========");
                }
            }

        }
        return cdkey;
    }

    private string getActionData()
    {
        // The synchronous counterpart of getActionDataT, which returns the raw reply string.
        return mJavaClass.CallStatic<string>("getActionData", new object[] { });
    }

    /// <summary>
    /// Returns the raw native reply that getRecharge parses.
    /// </summary>
    public string getRechargeData()
    {
        return mJavaClass.CallStatic<string>("getRecharge", new object[] { });
    }

    /// <summary>
    /// Returns the raw native reply for the given key, which getCDKey parses.
    /// </summary>
    public string chargeCDKey(string cdkey)
    {
        return mJavaClass.CallStatic<string>("getCDKey",
            new object[] {
            cdkey
        }

            );
    }

    public void openActivityDetailPage()
    {
        // Sends the drop activity id and its current ItemDropMgr count, both as strings.
        mJavaClass.CallStatic("showBearAction", new object[] { dropActId + string.Empty, ItemDropMgr.GetActivity(dropActId) + string.Empty});
    }

    /// <summary>
    /// Every path through this method ends with PetUpdateController.self.checkUpdate, including an
    /// empty reply, which is all the editor sends.
    /// </summary>
    public void onGotPackageListData(string data)
    {
        if (data.Length == 0)
        {
            PetUpdateController.self.checkUpdate();
            return;
        }
        JsonData json = JsonMapper.ToObject(data);
        // A status of "0" stops the method before anything is stored.
        if (json["status"] + string.Empty == "0")
        {
            PetUpdateController.self.checkUpdate();
            return;
        }
        // The drop id is saved for Awake and applied to ItemDropMgr right away.
        dropActId = int.Parse(json["dropid"] + string.Empty);
        
        PlayerPrefs.SetInt("local_dropActId", dropActId);
        ItemDropMgr.InitActivity(dropActId);

        Debug.Log("gotPackgeData,dropActId:" + dropActId);

        // param is optional. When it is present, car equal to 1 turns isShowCar on, and petConfig
        // becomes the server pet version.
        if (json["param"].IsObject)
        {
            JsonData jsonP = json["param"];
            isShowCar = int.Parse(jsonP["car"] + string.Empty) == 1;
            PlayerPrefs.SetInt("local_isShowCar", isShowCar ? 1 : 0);
            PaymentManagerDemo.instance.publicData.serverPetVersion = int.Parse(jsonP["petConfig"] + string.Empty);
        }



        // Skipped when UIManager.self is null.
        if (UIManager.self != null)
        {
            UIManager.self.refreshMainUIActIcon();
        }
        if (json["status"] + string.Empty == "1" && json["data"].IsObject)
        {
            JsonData jsonData = json["data"];
            packageId = jsonData["id"] + string.Empty;
                packageImgPath = jsonData["image"] + string.Empty;
            // A sys value of "1" to "4" selects a local image and stores that code as the path.
            // For example, sys "2" gives isUseLocalImg true and packageImgPath "2", while any
            // other value keeps the image field.
            if (jsonData["sys"] + string.Empty == "1" || jsonData["sys"] + string.Empty == "2" || jsonData["sys"] + string.Empty == "3" || jsonData["sys"] + string.Empty == "4")
            {
                isUseLocalImg = true;
                packageImgPath = jsonData["sys"] + string.Empty;
            }
            else
            {
                isUseLocalImg = false;
            }
        }
        PetUpdateController.self.checkUpdate();

        Debug.Log("onGotPackageListData:" + data + " isUseLocalImg:" + isUseLocalImg);
    }

    /// <summary>
    /// 获得包列表数据
    /// </summary>
    public void getPackageListData()
    {
        Debug.Log("getPackageListData.");
        if (isEditor)
        {
            onGotPackageListData(string.Empty);
        }
        else
        {
            mJavaClass.CallStatic("getPacksListT", new object[] { "onGotPackageListData" });
        }
    }

    public void onGotPackgeData(string data)
    {
        if (data.Length == 0)
        {
            return;
        }
        Debug.Log("onGotPackgeData:" + data);
        // Package replies and CD key replies both go to the same gameCenterUI handler.
        UIManager.self.gameCenterUI.onGotPackageData(data);
    }

    /// <summary>
    /// 获得要领取的活动数据
    /// </summary>
    public void getPackageData(string packageId)
    {
        if (!PaymentManagerDemo.instance.paymentSdk.isHaveInternet)
        {
            UIManager.self.internetTipUI.Show();
            return;
        }
        Debug.Log("getPackageData.");
        mJavaClass.CallStatic("getPacksT", new object[] { packageId, "onGotPackgeData" });
    }

    public void onGotCDKeyData(string data)
    {
        if (data.Length == 0)
        {
            return;
        }
        Debug.Log("onGotCDKeyData:" + data);
        UIManager.self.gameCenterUI.onGotPackageData(data);
    }

    /// <summary>
    /// Each entry of data is a string split on underscores: the first part picks the reward kind
    /// and the second part holds the amount or id. For example, "2_300" adds 300 coins and "1_2_5"
    /// adds 5 magnets. Entries with fewer than two parts are skipped.
    /// </summary>
    public void giveUserReward(string data)
    {
        Debug.Log("giveUserReward:" + data);
        JsonData jd = JsonMapper.ToObject(data);
        if (jd["data"].IsArray)
        {
            string mId = string.Empty;
            for (int i = 0; i < jd["data"].Count; i++)
            {
                string _data = jd["data"][i] + string.Empty;
                // "_"[0] is the underscore character, which is the char that Split needs here.
                string[] _arrData = _data.Split("_"[0]);
                if (_arrData.Length < 2)
                {
                    continue;
                }
                switch (_arrData[0] + string.Empty)
                {
                    case "1": //道具
                        // Prop rewards need a third part for the count; prop ids other than 1, 2
                        // and 3 grant nothing.
                        if (_arrData.Length < 3)
                        {
                            break;
                        }
                        if (_arrData[1] + string.Empty == "1")//头盔
                        {
                            mId += "恭喜你获得安全帽x" + _arrData[2] + "\n";
                            PropManager.self.AddPropNum(PropType.Helmet, int.Parse(_arrData[2] + string.Empty));
                        }
                        else if (_arrData[1] + string.Empty == "2")//吸铁石
                        {
                            mId += "恭喜你获得吸铁石x" + _arrData[2] + "\n";
                            PropManager.self.AddPropNum(PropType.Magnet, int.Parse(_arrData[2] + string.Empty));
                        }
                        else if (_arrData[1] + string.Empty == "3")//开始飞行器
                        {
                            mId += "恭喜你获得开场飞行x" + _arrData[2] + "\n";
                            PropManager.self.AddPropNum(PropType.StartFlyer, int.Parse(_arrData[2] + string.Empty));
                        }
                        break;
                    case "2": //金币
                        mId += "恭喜你获得金币x" + _arrData[1] + "\n";
                        PlayerData.self.AddCoin(int.Parse(_arrData[1] + string.Empty));
                        break;
                    case "3"://钻石
                        mId += "恭喜你获得钻石x" + _arrData[1] + "\n";
                        PlayerData.self.AddDiamond(int.Parse(_arrData[1] + string.Empty));
                        break;
                    case "4"://角色
                        // An unknown role index gives an empty name in the message, but
                        // onBuyRoleSuccess is still called with that index.
                        mId += "恭喜你解锁了新的角色 " + getRoleName(_arrData[1]) + "\n";
                        PlayerData.self.onBuyRoleSuccess(int.Parse(_arrData[1] + string.Empty));
                        break;
                    case "5"://完整版
                        mId += "恭喜获取免费完整版游戏 所有功能免费开放\n";
                        PaymentManagerDemo.instance.paymentSdk.getFreeVersion();
                        break;
                    case "6"://角色免费升级
                        mId += "恭喜获得当前角色升一级\n";
                        RoleManager.self.UpCurLife(RoleManager.self.roleId);
                        break;
                    case "7": //解锁宠物
                        // Pet ids are 1-based in the reply, so "1" unlocks index 0; an id of 0 or
                        // below is skipped.
                        int petIndex = int.Parse(_arrData[1]) - 1;
                        if (petIndex < 0)
                        {
                            break;
                        }
                        mId += "恭喜你解锁了" + FairyManager.self.petInfos[petIndex].petName + "\n";
                        FairyManager.self.unLockPet(petIndex);
                        break;
                    case "8": //解锁宠物蛋
                        // The egg is looked up by its string id to get the name, and then granted
                        // by its integer id.
                        mId += "恭喜你获得了" + PetEggManager.GetInstance().GetPetEgg(_arrData[1] + string.Empty).name + "\n";
                        PetEggManager.GetInstance().onGotPetEgg(int.Parse(_arrData[1] + string.Empty));
                        break;
				    case "9":
                        mId += "恭喜你获得了苹果x" + _arrData[1] + "\n";
                        // Read, add and write back, so the reward adds to the stored apple count
                        // instead of replacing it.
                        ItemDropMgr.SetFoodApple(ItemDropMgr.GetFoodApple() + int.Parse(_arrData[1] + string.Empty));
                        break;
                    case "10":
                        mId += "恭喜你获得了蜂蜜x" + _arrData[1] + "\n";
                        ItemDropMgr.SetFoodHoney(ItemDropMgr.GetFoodHoney() + int.Parse(_arrData[1] + string.Empty));
                        break;
                }
            }
            // A single alert shows every accumulated message at once, and it appears even when no
            // entry matched.
            UIManager.self.showAlertTip(mId);
        }
    }

    /// <summary>
    /// Maps the role index strings "1" to "7" to display names; any other index gives an empty
    /// string.
    /// </summary>
    string getRoleName(string index)
    {
        switch (index)
        {
            case "1": //熊二
                return "熊二";
            case "2"://圣诞熊
                return "圣诞熊";
            case "3"://美熊王
                return "美熊王";
            case "4"://功夫熊大
                return "功夫熊大";
            case "5"://李小熊
                return "李小熊";
            case "6"://太空熊
                return "太空熊";
            case "7"://海盗熊
                return "海盗熊";
        }
        return string.Empty;
    }

    /// <summary>
    /// 获得要领取的cdkey数据
    /// </summary>
    public void getCDKeyData(string cdKey)
    {
        if (!PaymentManagerDemo.instance.paymentSdk.isHaveInternet)
        {
            UIManager.self.internetTipUI.Show();
            return;
        }
        Debug.Log("getCDKeyData.");
        // The reply arrives in onGotCDKeyData.
        mJavaClass.CallStatic("getCDKeyT", new object[] { cdKey, "onGotCDKeyData" });
    }

    /// <summary>
    /// Returns an empty string whatever it is given; getPuzzlePiece uses this overload on a device.
    /// </summary>
    public string getPuzzlePieceData(string data)
    {
        return string.Empty;
    }

    public void getPuzzlePieceData()
    {
        Debug.Log("getPuzzlePieceData.");
        // The reply arrives in onGotPuzzlePieceData.
        mJavaClass.CallStatic("getPuzzlePiecesT", new object[] { "onGotPuzzlePieceData" });
    }

    public void onGotPuzzlePieceData(string data)
    {
        if (data.Length == 0)
        {
            return;
        }
        Debug.Log("onGotPuzzlePieceData:" + data);
        JsonData json = JsonMapper.ToObject(data);
        // ItemDropMgr gets true only when both status and data are "1", and false for any other
        // reply that is not empty.
        if (json["status"] + string.Empty == "1" && json["data"] + string.Empty == "1")
        {
            ItemDropMgr.ServerCallback(true);
        }
        else
        {
            ItemDropMgr.ServerCallback(false);
        }
    }

    public void doGameShare(int type, string shareInfo)
    {
        // Both values are passed to the native doShare unchanged.
        mJavaClass.CallStatic("doShare", new object[] { type, shareInfo });
    }

    public void sendPlayLog(int score, int distance, int revieveCount)
    {
        if (!PaymentManagerDemo.instance.paymentSdk.isHaveInternet)
        {
            return;
        }
        // Each used item becomes an "id_count" string, so entries (3, 2) and (5, 1) give "3_2" and
        // "5_1".
        string[] logItems = new string[costItems.Count];
        for (int i = 0; i < costItems.Count; i++)
        {
            logItems[i] = costItems[i].itemID + "_" + costItems[i].itemCount;
        }
        int logId = 1;
        // Log id 1 is switched by logsFlag[0].
        if (logsFlag != null && logsFlag[logId - 1] != 1)
        {
            return;
        }
        // The item list is serialized to a JSON array and then embedded as a string with its
        // quotes escaped, so itemCosts is sent as the text ["3_2","5_1"] inside quotes.
        string logStr = "{\"logid\":\"" + logId + "\",\"score\":\"" + score + "\",\"distance\":\"" + distance + "\",\"revieveCount\":\"" + revieveCount + "\",\"itemCosts\":\"" + JsonMapper.ToJson(logItems).Replace("\"", "\\\"") + "\"}";
        Debug.Log("sendPlayLog:" + logStr);
        // Every log kind goes through addRechargeLogT with an empty second argument, and logid
        // tells the kinds apart.
        mJavaClass.CallStatic("addRechargeLogT", new object[] { logStr, string.Empty });
    }

    public void sendCoinCostLog(int itemId)
    {
        if (!PaymentManagerDemo.instance.paymentSdk.isHaveInternet)
        {
            return;
        }
        int logId = 2;
        // Log id 2 is switched by logsFlag[1].
        if (logsFlag != null && logsFlag[logId - 1] != 1)
        {
            return;
        }
        string logStr = "{\"logid\":\"" + logId + "\",\"itemId\":\"" + itemId + "\"}";
        Debug.Log("sendCoinCostLog:" + logStr);
        mJavaClass.CallStatic("addRechargeLogT", new object[] { logStr, string.Empty });
    }

    /// <summary>
    /// Charge logs are not gated by logsFlag; the amount comes from getChargeMoney, so chargeId 5
    /// is logged with money 4.
    /// </summary>
    public void sendChargeLog(int chargeId)
    {
        if (!PaymentManagerDemo.instance.paymentSdk.isHaveInternet)
        {
            return;
        }

        int money = getChargeMoney(chargeId);
        string logStr = "{\"logid\":\"3\",\"chargeId\":\"" + chargeId + "\",\"money\":\"" + money + "\"}";
        Debug.Log("sendChargeLog:" + logStr);
        mJavaClass.CallStatic("addRechargeLogT", new object[] { logStr, string.Empty });
    }

    /// <summary>
    /// Same as sendChargeLog, except that the log id is 7; the debug label still reads
    /// sendChargeLog.
    /// </summary>
    public void sendPetLog1(int chargeId)
    {
        if (!PaymentManagerDemo.instance.paymentSdk.isHaveInternet)
        {
            return;
        }

        int money = getChargeMoney(chargeId);
        string logStr = "{\"logid\":\"7\",\"chargeId\":\"" + chargeId + "\",\"money\":\"" + money + "\"}";
        Debug.Log("sendChargeLog:" + logStr);
        mJavaClass.CallStatic("addRechargeLogT", new object[] { logStr, string.Empty });
    }

    /// <summary>
    /// Same as sendChargeLog, except that the log id is 8.
    /// </summary>
    public void sendPetLog2(int chargeId)
    {
        if (!PaymentManagerDemo.instance.paymentSdk.isHaveInternet)
        {
            return;
        }

        int money = getChargeMoney(chargeId);
        string logStr = "{\"logid\":\"8\",\"chargeId\":\"" + chargeId + "\",\"money\":\"" + money + "\"}";
        Debug.Log("sendChargeLog:" + logStr);
        mJavaClass.CallStatic("addRechargeLogT", new object[] { logStr, string.Empty });
    }


    public void sendTaskLog(int taskId)
    {
        if (!PaymentManagerDemo.instance.paymentSdk.isHaveInternet)
        {
            return;
        }

        int logId = 4;
        // Log id 4 is switched by logsFlag[3].
        if (logsFlag != null && logsFlag[logId - 1] != 1)
        {
            return;
        }
        string logStr = "{\"logid\":\"" + logId + "\",\"taskId\":\"" + taskId + "\"}";
        Debug.Log("sendTaskLog:" + logStr);
        mJavaClass.CallStatic("addRechargeLogT", new object[] { logStr, string.Empty });

        Debug.Log("sendTaskLogOver.");

    }

	/// <summary>
	/// Stored locally under joyNickName, and getJoyNickName returns an empty string until this has
	/// been called.
	/// </summary>
	public void saveJoyName(string nickName)
	{
		PlayerPrefs.SetString("joyNickName", nickName);
	}

	public string getJoyNickName()
	{
		return PlayerPrefs.GetString("joyNickName", string.Empty);
	}

    /// <summary>
    /// Maps charge ids 1 to 8 to fixed amounts, and any other id gives 0. For example, id 1 gives 6
    /// and id 5 gives 4.
    /// </summary>
    private int getChargeMoney(int chargeId)
    {
        int money = 0;
        switch (chargeId)
        {
            case 1:
                money = 6;
                break;
            case 2:
                money = 2;
                break;
            case 3:
                money = 2;
                break;
            case 4:
                money = 2;
                break;
            case 5:
                money = 4;
                break;
            case 6:
                money = 2;
                break;
            case 7:
                money = 2;
                break;
            case 8:
                money = 2;
                break;
        }
        return money;
    }

}
