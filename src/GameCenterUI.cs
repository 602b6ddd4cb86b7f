/*
 * Builds the game-center menu, whose visible buttons and layout depend on the platform SDK's
 * channel id and package id, and runs the package reward flow. show lays out the buttons, starts a
 * one-time activity image load through a coroutine, and marks the package as claimed when
 * PlayerPrefs says so. Pressing Button_1 asks the SDK for package data, and the JSON reply arrives
 * in onGotPackageData. That method grants each listed reward, stores an encoded claimed flag and
 * shows one combined tip. isGetCurPackage reads the same PlayerPrefs key, so the key format must
 * match in both places.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class GameCenterUI : MonoBehaviour
{

    /// <summary>
    /// Index 0 is the package button and index 5 is hidden on some channels, so show needs at least
    /// six entries and stacks them 115 units apart.
    /// </summary>
    public GameObject[] buttons;
    public GameObject activityImg;
    public GameObject gotSp;
    public GameObject bgSp;

    /// <summary>
    /// Set when an image coroutine finishes; after that, getActivityImg skips loading.
    /// </summary>
    private bool isHaveImg;

    /// <summary>
    /// Resource names for local activity images, chosen by the 1-based number held in
    /// packageImgPath.
    /// </summary>
    private string[] rewardImgId = {"5555","5559","5560","5561","5563"};

    public void show()
    {
        UIManager.self.ShowPanel(gameObject, true);
        gotSp.SetActive(false);
        // Counts hidden buttons so the background can shrink by 115 units for each one.
        int hideNum = 0;
        // Button 5 is shown only for channel ids other than the three listed here.
        if (PlatformSDKManager.instance.aldeniaSdk.chanelId != "1000000" && PlatformSDKManager.instance.aldeniaSdk.chanelId != "2000000" && PlatformSDKManager.instance.aldeniaSdk.chanelId != "3000000")
        {
            buttons[5].SetActive(true);
        }
        else
        {
            buttons[5].SetActive(false);
            hideNum++;
        }

        // The unlit shader is the default look, and the Diffuse shader replaces it once the
        // package is claimed.
        activityImg.renderer.material.shader = Shader.Find("Unlit/Texture");
        // With no package id, button 0 is hidden and the others move up one slot, so button 1 goes
        // to y 0 and button 5 to y -460.
        if (PlatformSDKManager.instance.aldeniaSdk.packageId.Length == 0)
        {
            buttons[0].SetActive(false);
            hideNum++;

            for (int i = 1; i < buttons.Length; i++)
            {
                buttons[i].transform.localPosition = new Vector3(0, -115 * (i - 1), -10);
            }
        }
        else
        {
            // With a package id, every button keeps its own slot, with button i at y -115*i.
            getActivityImg();
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].transform.localPosition = new Vector3(0, -115 * i, -10);
            }
            // If the package is already claimed, button 0 stops taking clicks and the got marker
            // is shown.
            if (isGetCurPackage())
            {
                buttons[0].collider.enabled = false;
                gotSp.SetActive(true);
                activityImg.renderer.material.shader = Shader.Find("Diffuse");
            }
        }

        // A height of 969.3275 fits every button and each hidden one removes 115, so two hidden
        // buttons give 739.3275.
        bgSp.transform.localScale = new Vector3(bgSp.transform.localScale.x,969.3275f - 115 * hideNum, bgSp.transform.localScale.z);
    }

    /// <summary>
    /// Downloads the image with WWW and sets it as the main texture once the request yields back.
    /// </summary>
    IEnumerator loadNetImg(string path)
    {
        Debug.Log("loadNetImg:" + path);
        WWW www = new WWW(path);
        yield return www;
        Debug.Log("loadNetImgOver.");
        activityImg.renderer.material.mainTexture = www.texture;
        isHaveImg = true;
    }

    IEnumerator loadLocalImg(string path)
    {
        // Loads the texture from the Resources gamencenter folder; the one-frame yield keeps the
        // same coroutine form as loadNetImg.
        activityImg.renderer.material.mainTexture = Resources.Load("gamencenter/" + path) as Texture;
        yield return 1;
        isHaveImg = true;
    }

    void getActivityImg()
    {
        if (isHaveImg == true)
            return;
        if (!PlatformSDKManager.instance.aldeniaSdk.isUseLocalImg)
        {
            StartCoroutine("loadNetImg", PlatformSDKManager.instance.aldeniaSdk.packageImgPath + string.Empty);
        }
        else
        {
            // Here packageImgPath holds a 1-based index, so a value of 2 selects rewardImgId[1].
            StartCoroutine("loadLocalImg", rewardImgId[int.Parse(PlatformSDKManager.instance.aldeniaSdk.packageImgPath + string.Empty) - 1]);
        }
    }

    public void OnClose()
    {
        // Hides the panel through UIManager's gameCenterUI reference rather than through this
        // gameObject.
        UIManager.self.ShowPanel(UIManager.self.gameCenterUI.gameObject, false);
    }

    /// <summary>
    /// Reply handler for getPackageData. It expects JSON with a status field and a data array of
    /// underscore-separated reward strings, such as 2_100 for 100 coins.
    /// </summary>
    public void onGotPackageData(string data)
    {
        Debug.Log("onGotPackageData:" + data);
        UIManager.self.shotLoadingUI.hide();
        JsonData jd = JsonMapper.ToObject(data);

        if ((jd["status"] + string.Empty).Equals("1") && jd["data"].IsArray)
        {
            // Stores the encoded claimed flag under a key for each package id, and isGetCurPackage
            // decodes it back to 1.
            PlayerPrefs.SetString("gamePackage_" + PlatformSDKManager.instance.aldeniaSdk.packageId, MD5Code.Encode("1"));
            string tipStr = string.Empty;
            for (int i = 0; i < jd["data"].Count; i++)
            {
                string str = jd["data"][i] + string.Empty;
                string[] changeData = str.Split('_');
                // The first field is the reward kind. Kind 1 is a prop, with field 1 as the prop
                // type and field 2 as the count; the other kinds carry their amount or id in field
                // 1.
                switch (changeData[0] + string.Empty)
                {
                    case "1":
                        if (changeData[1] + string.Empty == "1")
                        {
                            tipStr += "恭喜你获得安全帽x" + changeData[2] + "\n";
                            PropManager.self.AddPropNum(PropType.Helmet, int.Parse(changeData[2] + string.Empty));
                        }
                        else if (changeData[1] + string.Empty == "2")
                        {
                            tipStr += "恭喜你获得吸铁石x" + changeData[2] + "\n";
                            PropManager.self.AddPropNum(PropType.Magnet, int.Parse(changeData[2] + string.Empty));
                        }
                        else if (changeData[1] + string.Empty == "3")
                        {
                            tipStr += "恭喜你获得开场飞行x" + changeData[2] + "\n";
                            PropManager.self.AddPropNum(PropType.StartFlyer, int.Parse(changeData[2] + string.Empty));
                        }
                        break;
                    case "2": //金币
                        tipStr += "恭喜你获得金币x" + changeData[1] + "\n";
                        PlayerData.self.AddCoin(int.Parse(changeData[1] + string.Empty));
                        break;
                    case "3": //钻石
                        tipStr += "恭喜你获得钻石x" + changeData[1] + "\n";
                        PlayerData.self.AddDiamond(int.Parse(changeData[1] + string.Empty));
                        break;
                    case "4": //角色
                        tipStr += "恭喜你解锁了新的角色 " + getRoleName(changeData[1]) + "\n";
                        PlayerData.self.onBuyRoleSuccess(int.Parse(changeData[1] + string.Empty));
                        break;
                    case "5": //激活完整版游戏
                        tipStr += "恭喜获取免费完整版游戏 所有功能免费开放\n";
                        PaymentManagerDemo.instance.paymentSdk.getFreeVersion();
                        break;
                    case "6": //角色升一级
                        tipStr += "恭喜获得当前角色升一级\n";
                        RoleManager.self.UpCurLife(RoleManager.self.roleId);
                        break;
                    case "7": //萌宠
                        // Pet ids are 1-based, so id 3 names and unlocks petInfos[2].
                        tipStr += "恭喜你解锁了" + FairyManager.self.petInfos[int.Parse(changeData[1]) - 1].petName + "\n";
                        FairyManager.self.unLockPet(int.Parse(changeData[1])-1);
                        break;
                    case "8": //蛋
                        tipStr += "恭喜你获得了" + PetEggManager.GetInstance().GetPetEgg(changeData[1]+string.Empty).name+"\n";                       
                        PetEggManager.GetInstance().onGotPetEgg(int.Parse(changeData[1] + string.Empty));
                        break;
                    case "9": //苹果
                        tipStr += "恭喜你获得了苹果x" + changeData[1] + "\n";                       
                        // Food counts are read, increased and written back, so 5 stored apples
                        // plus a reward of 3 become 8.
                        ItemDropMgr.SetFoodApple(ItemDropMgr.GetFoodApple() + int.Parse(changeData[1] + string.Empty));
                        break;
                    case "10" :  //蜂蜜
                        tipStr += "恭喜你获得了蜂蜜x" + changeData[1] + "\n";
                        ItemDropMgr.SetFoodHoney(ItemDropMgr.GetFoodHoney() + int.Parse(changeData[1] + string.Empty));
                        break;
                }
            }
            // All granted rewards appear in one alert with one line each, and unknown kinds add no
            // line.
            UIManager.self.showAlertTip(tipStr);
        }
        else
        {
            UIManager.self.showAlertTip("无效的操作!");
        }
    }

    /// <summary>
    /// Maps a role id string to its display name; an unknown id gives an empty string.
    /// </summary>
    string getRoleName(string index)
    {
        switch (index)
        {
            case "1":
                return "熊二";
            case "2":
                return "圣诞熊";
            case "3":
                return "美熊王";
            case "4":
                return "功夫熊大";
            case "5":
                return "李小熊";
            case "6":
                return "太空熊";
            case "7":
                return "海盗熊";
        }
        return string.Empty;
    }

    bool isGetCurPackage()
    {
        // A missing key falls back to an encoded 0, so an unclaimed package decodes to 0 and this
        // returns false.
        return int.Parse(MD5Code.Decode(PlayerPrefs.GetString("gamePackage_" + PlatformSDKManager.instance.aldeniaSdk.packageId, MD5Code.Encode("0")))) == 1;
    }

    /// <summary>
    /// Dispatches on the clicked GameObject's name; Button_1 claims the package.
    /// </summary>
    void onButtonClick(GameObject obj)
    {
        Debug.Log(obj.name);
        switch (obj.name)
        {
            case "Button_1":
                // The claimed look and the disabled button are applied at once, before the reply
                // reaches onGotPackageData.
                activityImg.renderer.material.shader = Shader.Find("Diffuse");
                buttons[0].collider.enabled = false;
                buttons[0].GetComponent<UIButton>().isEnabled = false;
                buttons[0].SetActive(false);
                buttons[0].SetActive(true);
                gotSp.SetActive(true);
                PlatformSDKManager.instance.aldeniaSdk.getPackageData(PlatformSDKManager.instance.aldeniaSdk.packageId);
                break;
            case "Button_2":
                UIManager.self.ShowPanel(UIManager.self.LotteryUI, true);
                break;
            case "Button_3":
                SDKLinkUIManager.instance.showRank();
                break;
            case "Button_4":
                // The text entered in InputUI is handed to getCDKeyData.
                UIManager.self.inputUI.show(PlatformSDKManager.instance.aldeniaSdk.getCDKeyData);
                break;
            case "Button_5":
                UIManager.self.ShowPanel(UIManager.self.achievementUI.gameObject, true);
                break;
            case "Button_6":
                PlatformSDKManager.instance.aldeniaSdk.openOldRank(getTicketStr());
                break;
        }
    }
    /// <summary>
    /// Builds the three ticket counts as one string, for example 5_2,15_0,30_1.
    /// </summary>
    string getTicketStr()
    {
        string str = string.Empty;

        int ticket5 = ItemDropMgr.GetTicket(5);
        int ticket15 = ItemDropMgr.GetTicket(15);
        int ticket30 = ItemDropMgr.GetTicket(30);

        str = "5_" + ticket5 + ",15_" + ticket15 + ",30_" + ticket30;
        return str;
    }
}
