/*
 * Keeps the player's saved totals and counters in PlayerPrefs and handles purchase and SDK
 * callbacks by granting props, currency or roles and refreshing UI panels. Awake publishes the
 * instance as self and loads the saved counters, and Init clears per-run counters at the start of
 * each run. Diamond, Coin, Melon and Peach are static properties that reread and rewrite encoded
 * strings on every access. Most other counters keep an in-memory copy that is written through on
 * each change. Purchase and use statistics live only in PlayerPrefs, under keys built from the
 * ItemType name.
 */
using UnityEngine;

public class PlayerData : MonoBehaviour {

    //保存后读取
    public static int totalMelon;
    public static int totalCoin;
    public static int diamond;
    public int apple;
    public int level;
    public int exp;
    //局内清空
    private int attackObstacleNum;
    private int slideObstacleNum;
    private int playtime;
    private int defeatBoss;
    private int lotteryNum;
    private int doLotteryNum;

    public static PlayerData self;

    public bool isMusic;
    public int deadNum;
    public int singleSurvivalCount;
    public bool isGuide;
    //复活
    private int[] itemUsed;
    public int susuivalCount;

    /// <summary>
    /// GetItemName maps enum value n to entry n-1, so this order must follow ItemType starting at
    /// value 1.
    /// </summary>
    string[] ItemNames = new string[] {
        "安全帽", 
        "吸铁石", 
        "双倍金币", 
        "滑翔机", 
        "吉吉国王", 
        "金币", 
        "钻石", 
        "兑换碎片", 
        "抽奖卷", 
        "角色", 
        "Boss", 
        "火箭", 
        "双倍金币", 
        "游戏次数", 
        "跳过障碍", 
        "滑过障碍", 
        "复活币", 
        "代金券", 
        "西瓜",
        "仙桃"
    };

    /// <summary>
    /// itemUsed must be allocated before Init loops over it, and Read fills the in-memory counters
    /// from saved values.
    /// </summary>
    void Awake() {
        self = this;
        
        itemUsed = new int[18];
        Read();

    }

    /// <summary>
    /// 购买道具套餐
    /// </summary>
    public void onBuyItemPackge() {
        //安全帽×5+吸铁石×2+30钻石
        PropManager.self.AddPropNum(PropType.Helmet, 5);
        PropManager.self.AddPropNum(PropType.Magnet, 2);
        self.AddDiamond(30);

    }
    /// <summary>
    /// 套餐礼包
    /// </summary>
    public void onBuyGoldBoxSuccess() {
    }
    /// <summary>
    /// 钻石购买幸运转盘抽奖成功
    /// </summary>
    public void onBuyLotterySuccess() {
        // DontRequireReceiver stops SendMessage from logging an error when the panel lacks the
        // method.
        UIManager.self.LotteryUI.SendMessage("StartLottery", SendMessageOptions.DontRequireReceiver);
    }
    /// <summary>
    /// 钻石购买精灵成功
    /// </summary>
    public void onBuyFairySuccess(int id) {
        UIManager.self.FairyInfoUI.SendMessage("onBuyPetSuccess", id, SendMessageOptions.DontRequireReceiver);
    }
    /// <summary>
    /// 钻石购买删除精灵成功
    /// </summary>
    public void onBuyDelteFairySuccess() {
        UIManager.self.FairyInfoUI.SendMessage("StartDeleteFairy", SendMessageOptions.DontRequireReceiver);
    }
    /// <summary>
    /// 支付成功后调用
    /// </summary>
    public void onBuyDoubleCoinSuccess() {
        // Each single-prop purchase follows the same three steps: grant one prop, increase that
        // type's purchase statistic, then ask the prop panel to redraw its counts.
        Debug.Log("onBuyDoubleCoinSuccess");
        PropManager.self.AddPropNum(PropType.PlayTimeDoubleCoin, 1);
        BuyItem(ItemType.PlaytimeDoubleCoin);
        UIManager.self.PropUI.SendMessage("UpdatePropNum", SendMessageOptions.DontRequireReceiver);
    }
    public void onBuyFlySuccess() {
        Debug.Log("onBuyFlySuccess");
        PropManager.self.AddPropNum(PropType.StartFlyer, 1);
        BuyItem(ItemType.StartFlyer);
        UIManager.self.PropUI.SendMessage("UpdatePropNum", SendMessageOptions.DontRequireReceiver);
    }
    public void onBuyMagnetSuccess() {
        Debug.Log("onBuyMagnetSuccess");
        PropManager.self.AddPropNum(PropType.Magnet, 1);
        BuyItem(ItemType.Magnet);
        UIManager.self.PropUI.SendMessage("UpdatePropNum", SendMessageOptions.DontRequireReceiver);
    }

    public void onBuyHelmetSuccess() {
        Debug.Log("onBuyHelmetSuccess");
        PropManager.self.AddPropNum(PropType.Helmet, 1);
        BuyItem(ItemType.Helmet);
        UIManager.self.PropUI.SendMessage("UpdatePropNum", SendMessageOptions.DontRequireReceiver);
    }
    /// <summary>
    /// 角色购买
    /// </summary>
    public void onBuyRoleSuccess(int roleIndex) {
        Debug.Log("onBuyRoleSuccess:" + roleIndex);
        // Marks the role as owned and makes it current, then calls UpCurLife before the role panel
        // refreshes and the achievement check runs.
        RoleManager.self.BuyRole(roleIndex);
        RoleManager.self.roleId = roleIndex;
        RoleManager.self.UpCurLife(RoleManager.self.roleId);

        UIManager.self.RoleUI.SendMessage("UpdateInfoBoard", SendMessageOptions.DontRequireReceiver);
        AchievementManager.self.getNewRole();
    }

    public void openChargePage() {
        Debug.Log("openChargePage");
        UIManager.self.ShowPanel(UIManager.self.CoinShopUI, true);
    }

    /// <summary>
    /// 移动到兑换界面
    /// </summary>
    public void openExchangePage() {
        SDKLinkUIManager.instance.showExchangeBanner(1, 1);
    }

    public void opendGameCenter() {
        PlatformSDKManager.instance.aldeniaSdk.openOldRank(getTicketStr());
    }
    /// <summary>
    /// Example: ticket counts 2, 0 and 1 give "5_2,15_0,30_1".
    /// </summary>
    private string getTicketStr() {
        string _str = string.Empty;
        int _tic5 = ItemDropMgr.GetTicket(5);
        int _tic15 = ItemDropMgr.GetTicket(15);
        int _tic30 = ItemDropMgr.GetTicket(30);
        _str = "5_" + _tic5 + ",15_" + _tic15 + ",30_" + _tic30;
        return _str;
    }
    /// <summary>
    /// 点击继续游戏暂停界面
    /// </summary>
    public void onSusuivalSuccuss() {
        // Counts the rescue, hides the rescue panel, revives through PlayerControl.self, and
        // records one RescusiveProp use.
        Debug.Log("onSusuivalSuccuss");
        singleSurvivalCount++;
        UIManager.self.ShowPanel(UIManager.self.RescurrectionUI, false);
        PlayerControl.self.SurrectionPlayer();
        self.UseItem(ItemType.RescusiveProp, 1);
    }
    /// <summary>
    /// 复活失败
    /// </summary>
    public void onSusuivalFault() {

    }
    /// <summary>
    /// 技能满级
    /// </summary>
    public void fullSkill() {
        Debug.Log("fullSkill");
        RoleManager.self.UpCurLifeMax(RoleManager.self.roleId);
    }
    /// <summary>
    /// 技能升级接口
    /// </summary>
    public void levelUp(int targetLevel) {
        Debug.Log("levelUp");
        RoleManager.self.UpCurLife(RoleManager.self.roleId);
    }

    //局内每次初始化时调用
    public void Init() {
        //Clear vars and start a new game
        for (int i = 0; i < itemUsed.Length; i++) {
            itemUsed[i] = 0;
        }

        attackObstacleNum = 0;
        slideObstacleNum = 0;
        susuivalCount = 0;
        PlatformSDKManager.instance.resetPlayInfo();
    }

    //局外初始化时调用
    private void Read() {
        // Missing keys fall back to defaults: 10 for lotteryNum and 0 for the rest.
        deadNum = PlayerPrefs.GetInt("deadNum", 0);

        apple = PlayerPrefs.GetInt("apple", 0);
        level = PlayerPrefs.GetInt("level", 0);
        exp = PlayerPrefs.GetInt("exp", 0);
        playtime = PlayerPrefs.GetInt("playtime", 0);
        defeatBoss = PlayerPrefs.GetInt("defeatBoss", 0);
        lotteryNum = PlayerPrefs.GetInt("lotteryNum", 10);
        doLotteryNum = PlayerPrefs.GetInt("doLotteryNum", 0);
        // isGuide is true while the saved flag is 0 or missing.
        isGuide = (PlayerPrefs.GetInt("isGuide", 0) == 0);
        // PaymentManagerDemo.instance must already exist when this Awake runs.
        self.isMusic = PaymentManagerDemo.instance.paymentSdk.isMusic();
    }


    public void AddDeadNum() {
        // Each Add method writes the new value to PlayerPrefs right after updating the field.
        deadNum++;
        PlayerPrefs.SetInt("deadNum", deadNum);
    }

    public void AddPlayTime() {
        playtime++;
        PlayerPrefs.SetInt("playtime", playtime);
    }
    public int GetPlayTime() {
        return playtime;
    }
    public void DeletePlayTime() {
        // Delete methods remove only the saved key; the field keeps its value until the next Read,
        // which then yields the default.
        PlayerPrefs.DeleteKey("playtime");
    }

    public void AddLotteryNum(int num) {
        lotteryNum += num;
        PlayerPrefs.SetInt("lotteryNum", lotteryNum);
    }
    public int GetLotteryNum() {
        return lotteryNum;
    }

    public void AddDoLotteryNum() {
        doLotteryNum++;
        PlayerPrefs.SetInt("doLotteryNum", doLotteryNum);
    }
    public int GetDoLotteryNum() {
        return doLotteryNum;
    }
    public void DeleteDoLotteryNum() {
        PlayerPrefs.DeleteKey("doLotteryNum");
    }

    public void AddDefeatBoss() {
        defeatBoss++;
        PlayerPrefs.SetInt("defeatBoss", defeatBoss);
    }
    public int GetDefeatBoss() {
        return defeatBoss;
    }
    public void DeleteDefeatBoss() {
        PlayerPrefs.DeleteKey("defeatBoss");
    }

    public void AddSlideObstacle() {
        // Kept in memory only; DeleteSlideObstacle resets it to 0.
        slideObstacleNum++;
    }
    public int GetSlideObstacle() {
        return slideObstacleNum;
    }
    public void DeleteSlideObstacle() {
        slideObstacleNum = 0;
    }

    public static int totalPeach = 0;

    public void AddPeach(int num) {

        // Each add goes through the property, which decodes, parses, adds and re-encodes the saved
        // string.
        Peach += num;
    }
    public void AddMelon(int num) {
        Melon += num;
    }
    public void AddCoin(int num) {
        Coin += num;
    }
    public void AddDiamond(int num) {
        Diamond += num;
    }
    public static int Diamond {
        get {
            // Every get rereads and decodes the saved string and refreshes the static field; a
            // missing key yields 20, and int.Parse throws if the decoded text is not an integer.
            diamond = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("diamondReg", MD5Code.Encode("20"))));
            return diamond;
        }
        set {
            diamond = value;
            PlayerPrefs.SetString("diamondReg", MD5Code.Encode(diamond.ToString()));
        }
    }
    
    public static int Peach {
        get {
            totalPeach = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("peachReg", MD5Code.Encode("0"))));
            return totalPeach;
        }
        set {
            totalPeach = value;
            PlayerPrefs.SetString("peachReg", MD5Code.Encode(totalPeach.ToString()));
        }
    }
    public static int Melon {
        get {
            totalMelon = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("melonReg", MD5Code.Encode("0"))));
            return totalMelon;
        }
        set {
            totalMelon = value;
            PlayerPrefs.SetString("melonReg", MD5Code.Encode(totalMelon.ToString()));
        }
    }
    public static int Coin {
        get {
            // A missing key starts the player at 1000 coins.
            totalCoin = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("coinReg", MD5Code.Encode("1000"))));
            return totalCoin;
        }
        set {
            totalCoin = value;
            PlayerPrefs.SetString("coinReg", MD5Code.Encode(totalCoin.ToString()));
        }
    }

    public void AddApple(int num) {
        apple += num;
        PlayerPrefs.SetInt("apple", apple);
    }


    

    private void SaveMoney() {

    }

    void Update() {

    }

    public void AddItemForSDK(int itemId, int itemNum) {
        Debug.Log("AddItemForSDK____itemId:" + itemId + ",itemNum:" + itemNum);
        // Id 9 goes to the lottery count. Other ids are cast to ItemType, and values that match no
        // case are ignored.
        if (itemId == 9) {
            AddLotteryNum(itemNum);
        } else {
            AddItem((ItemType)itemId, itemNum);
        }
    }

    public void AddItem(ItemType type, int num) {
        switch (type) {
            case ItemType.Helmet:
                PropManager.self.AddPropNum(PropType.Helmet, num);
                break;
            case ItemType.Coin:
                Coin += num;
                break;
            case ItemType.Diamond:
                Diamond += num;
                break;
            case ItemType.PlaytimeDoubleCoin:
                PropManager.self.AddPropNum(PropType.PlayTimeDoubleCoin, num);
                break;
            case ItemType.StartFlyer:
                PropManager.self.AddPropNum(PropType.StartFlyer, num);
                break;
            case ItemType.RescusiveProp:
                PropManager.self.AddPropNum(PropType.Rescusive, num);
                break;
            case ItemType.Apple:
                AddApple(num);
                break;
            case ItemType.Magnet:
                PropManager.self.AddPropNum(PropType.Magnet, num);
                break;
            case ItemType.Daijinjuan15:
                // Tickets, melons and peaches granted this way are stored through ItemDropMgr, not
                // through this class's Melon and Peach properties.
                ItemDropMgr.SetTicket(15, ItemDropMgr.GetTicket(15) + num);
                break;
            case ItemType.Melcon:
                ItemDropMgr.SetMelon(ItemDropMgr.GetMelon() + num);
                break;
            case ItemType.Peach:
                ItemDropMgr.SetPeach(ItemDropMgr.GetPeach() + num);
                break;
            default:
                break;
        }
    }

    public void AttackObstacle(ItemType type) {
        // The type argument is ignored; every call adds to a single counter.
        attackObstacleNum++;
    }

    public int GetAttackObstacle(ItemType type) {
        return attackObstacleNum;
    }

    /// <summary>
    /// 使用道具
    /// </summary>
    public void UseItem(ItemType type, int num = 1) {
        // Use counts accumulate across runs under "itemUsed" plus the enum name, for example
        // "itemUsedHelmet".
        int _num = GetItemUsed(type);
        _num += num;
        PlayerPrefs.SetInt("itemUsed" + type, _num);
    }

    public int GetItemUsed(ItemType type) {
        return PlayerPrefs.GetInt("itemUsed" + type, 0);
    }

    public void DeleteUseItem(ItemType type) {
        PlayerPrefs.DeleteKey("itemUsed" + type);

    }
    /// <summary>
    /// 道具购买统计
    /// </summary>
    public void BuyItem(ItemType type) {
        // Same scheme under "buyItem": two Magnet purchases leave "buyItemMagnet" at 2.
        int _num = PlayerPrefs.GetInt("buyItem" + type, 0);
        _num++;
        PlayerPrefs.SetInt("buyItem" + type, _num);

    }
    /// <summary>
    /// 获得道具购买次数
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public int GetBuyItemNum(ItemType type) {
        return PlayerPrefs.GetInt("buyItem" + type, 0);
    }

    public void DeleteBuyItem(ItemType type) {
        PlayerPrefs.DeleteKey("buyItem" + type);

    }
    /// <summary>
    /// 获得道具名称
    /// </summary>
    public string GetItemName(ItemType type) {
        Debug.Log(type);
        // Enum value 1 returns the first name, and values above 20 return the enum name instead.
        return (int)type <= ItemNames.Length ? ItemNames[(int)type - 1] : type.ToString();
    }

    int GetHighestScore() {
        string _data = "1_1_0";
        // Field 2 of the top rank entry is its score; the default gives 0.
        string[] _dataStr = PlayerPrefs.GetString("rank1", _data).Split('_');
        string s = _dataStr[2];
        return int.Parse(s);
    }

    public bool isSellPayment() {
        // 支付包
        if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
            return false;
        // A login day is counted when the saved day-of-month differs from today's, and both values
        // are written back on every call.
        int _totalLoginDay = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("totalLoginDayReg", MD5Code.Encode("0"))));
        int _lastLoginDay = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("lastLoginDayReg", MD5Code.Encode("-1"))));
        if (_lastLoginDay != System.DateTime.Now.Day) {
            _lastLoginDay = System.DateTime.Now.Day;
            _totalLoginDay ++;
            
        }
        PlayerPrefs.SetString("lastLoginDayReg", MD5Code.Encode(_lastLoginDay.ToString()));
        PlayerPrefs.SetString("totalLoginDayReg", MD5Code.Encode(_totalLoginDay.ToString()));
        // The result is true once three login days have been counted and the payment SDK reports a
        // TotalPrice of 0.
        return _totalLoginDay >= 3 && PaymentManagerDemo.instance.paymentSdk.TotalPrice == 0;
    }

}
