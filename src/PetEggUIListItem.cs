/*
 * Drives one entry of the pet egg list for pet id + 1. It shows or hides named children to match
 * that egg's stage and fills the name, level, sex, star and property labels. When asked, it also
 * loads the 3D model for the stage. Refresh is the entry point; with isRefreshModel it starts a
 * NetLoader request whose callback places the model under this transform, replacing the one kept
 * in curModel. For egg stages the callback then requests the next stage's model and discards it.
 * Stage checks run in a fixed order, so the first matching branch sets the layout.
 */
using UnityEngine;

public class PetEggUIListItem : MonoBehaviour {
    /// <summary>
    /// Only written here, set to false when Refresh reloads the model.
    /// </summary>
    public bool isFirstIn;
    /// <summary>
    /// The single model placed under this item; each set*ModelInfo destroys it before storing the
    /// new one.
    /// </summary>
    GameObject curModel;
    /// <summary>
    /// Zero-based list index; the pet id used for lookups and the TimeCount key is id + 1.
    /// </summary>
    public int id;

    public GameObject collectBtn;

    /// <summary>
    /// Stays 0 until Refresh(true) runs; the next-stage loaders do nothing while it is 0.
    /// </summary>
    int curLoadPetModelId = 0;

    // Use this for initialization
    void Start()
    {
    }
	
    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Sends OnShop to the main UI only when one exists, then opens the new-pet panel either way.
    /// </summary>
    void onCollectClick()
    {
        if (UIManager.self.MainUI != null)
        {
            UIManager.self.MainUI.SendMessage("OnShop", SendMessageOptions.DontRequireReceiver);
        }
        UIManager.self.ShowPanel(UIManager.self.NewPetUI);
    }

    /// <summary>
    /// Replaces the current model with the first egg, hides the wenhaodan placeholder, and fixes
    /// its local pose; unlike the later stages it keeps rotation 0.
    /// </summary>
    void setEgg1ModelInfo(GameObject obj)
    {
        if (curModel) { GameObject.Destroy(curModel); }
        curModel = obj;

        transform.FindChild("wenhaodan").gameObject.SetActive(false);

        obj.transform.parent = this.transform;
        obj.transform.localPosition = new Vector3(-198.755f, 803.9f, -321.0138f);
        obj.transform.localRotation = Quaternion.Euler(0, 0, 0);
        obj.transform.localScale = new Vector3(6, 6, 6);
    }

    /// <summary>
    /// Same placement as the first egg but turned 180 degrees about Y, and it leaves wenhaodan as
    /// Refresh set it.
    /// </summary>
    void setEgg2ModelInfo(GameObject obj)
    {
        if (curModel) { GameObject.Destroy(curModel); }
        curModel = obj;

        obj.transform.parent = this.transform;
        obj.transform.localPosition = new Vector3(-198.755f, 803.9f, -321.0138f);
        obj.transform.localRotation = Quaternion.Euler(0, 180, 0);
        obj.transform.localScale = new Vector3(6, 6, 6);
    }

    /// <summary>
    /// Places the grown pet with the same position, 180-degree turn and scale 6 as the second egg.
    /// </summary>
    void setPetModelInfo(GameObject obj)
    {
        if (curModel) { GameObject.Destroy(curModel); }
        curModel = obj;

        obj.transform.parent = this.transform;
        obj.transform.localPosition = new Vector3(-198.755f, 803.9f, -321.0138f);
        obj.transform.localRotation = Quaternion.Euler(0, 180, 0);
        obj.transform.localScale = new Vector3(6, 6, 6);
    }

    /// <summary>
    /// After showing the first egg, asks for the second egg's model, which onGotNextModel destroys.
    /// </summary>
    public void onGotEgg1Model(string id, GameObject obj)
    {
        setEgg1ModelInfo(obj);

        loadEgg1NextModel();
    }

    /// <summary>
    /// After showing the second egg, asks for the pet model the same way.
    /// </summary>
    public void onGotEgg2Model(string id, GameObject obj)
    {
        setEgg2ModelInfo(obj);

        loadEgg2NextModel();
    }

    public void onGotPetModel(string id, GameObject obj)
    {
        setPetModelInfo(obj);
    }

    /// <summary>
    /// Uses the pet id stored by the last Refresh(true), not the id of the model that just arrived.
    /// </summary>
    void loadEgg1NextModel()
    {
        if (curLoadPetModelId == 0) { return; }
        PetEggNode config = PetEggManager.GetInstance().GetPetEgg(curLoadPetModelId + "");

        GameObject go = new GameObject();
        go.AddComponent<NetLoader>();
        go.GetComponent<NetLoader>().getModel(config.egg2ModelId, config.petVersion, onGotNextModel);
    }

    /// <summary>
    /// Destroys whatever a next-stage request returns, so nothing from it stays in the scene.
    /// </summary>
    public void onGotNextModel(string id, GameObject obj)
    {
        GameObject.Destroy(obj);
    }

    void loadEgg2NextModel()
    {
        if (curLoadPetModelId == 0) { return; }
        PetEggNode config = PetEggManager.GetInstance().GetPetEgg(curLoadPetModelId + "");

        GameObject go = new GameObject();
        go.AddComponent<NetLoader>();
        go.GetComponent<NetLoader>().getModel(config.petModelId, config.petVersion, onGotNextModel);
    }

    /// <summary>
    /// Reads the node fresh from PetEggManager on each call, so the labels follow the latest saved
    /// state; the model is reloaded only when isRefreshModel is true.
    /// </summary>
    public void Refresh(bool isRefreshModel = false)
    {
        PetEggManager ins = PetEggManager.GetInstance();

        // For example, the item with id 0 shows pet "1".
        PetEggNode petEgg = ins.GetPetEgg((id + 1) + "");

        // The collect button stays visible only while the egg is not collected.
        collectBtn.SetActive(petEgg.isCollected == 0);

        if (isRefreshModel)
        {
            isFirstIn = false;
			
			curLoadPetModelId = id + 1;


            // Not collected loads nothing; first egg not hatched loads egg1; first hatched but
            // second not loads egg2; all else loads the pet.
            if (petEgg.isCollected == 0) { 
				
			}else if (petEgg.is1Hatched == 0 && petEgg.isCollected == 1) {
                GameObject go = new GameObject();
                go.AddComponent<NetLoader>();
                go.GetComponent<NetLoader>().getModel(petEgg.egg1ModelId, petEgg.petVersion, onGotEgg1Model);
                
            } else if (petEgg.is1Hatched == 1 && petEgg.is2Hatched == 0) {
                GameObject go = new GameObject();
                go.AddComponent<NetLoader>();
                go.GetComponent<NetLoader>().getModel(petEgg.egg2ModelId, petEgg.petVersion, onGotEgg2Model);
            } else {
                GameObject go = new GameObject();
                go.AddComponent<NetLoader>();
                go.GetComponent<NetLoader>().getModel(petEgg.petModelId, petEgg.petVersion, onGotPetModel);
            }
        }

        // Stage order: not collected, collected but not hatching, first hatch counting down, first
        // hatch ready, feeding honey, second hatch ready, upgrading, max level.
        if (petEgg.isCollected == 0)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                GameObject obj = transform.GetChild(i).gameObject;

                if (obj.name == "wenhaodan")
                {
                    obj.SetActive(true);
                }
                else if ( obj.name == "UpGrade" || obj.name == "bar" || obj.name == "barBack" || obj.name == "SureHatch" 
                    || obj.name == "TimeShow" || obj.name == "Hatch" || obj.name == "HatchFeed" || obj.name == "ProportionShow" 
                    || obj.name == "fengmiguan" || obj.name=="pingguo")
                {
                    obj.SetActive(false);
                }
            }
        }
        else if (petEgg.is1Hatching == 0 && petEgg.isCollected == 1)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                GameObject obj = transform.GetChild(i).gameObject;

                if (obj.name == "Hatch")
                {
                    obj.SetActive(true);
                }
                else if ( obj.name == "UpGrade" || obj.name == "bar" || obj.name == "barBack" || obj.name == "SureHatch" || obj.name == "TimeShow" 
                    || obj.name == "HatchFeed" || obj.name == "ProportionShow" || obj.name == "fengmiguan" || obj.name == "pingguo" || obj.name=="wenhaodan")
                {
                    obj.SetActive(false);
                }
            }
        }
        else if (petEgg.is1Hatching == 1 && petEgg.is1Hatched == 0 && petEgg.is1HatchEnd == 0)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                GameObject obj = transform.GetChild(i).gameObject;

                if (obj.name == "bar" || obj.name == "barBack" || obj.name == "TimeShow")
                {
                    obj.SetActive(true);
                }
                else if (obj.name == "Hatch" || obj.name == "UpGrade" || obj.name == "SureHatch"  || obj.name == "HatchFeed" 
                    || obj.name == "ProportionShow" || obj.name == "fengmiguan" || obj.name == "pingguo" || obj.name=="wenhaodan")
                {
                    obj.SetActive(false);
                }
            }
            // Whole seconds since year 1 UTC, the same scale the TimeCount value is compared
            // against.
            double sec = System.DateTime.UtcNow.Ticks / System.TimeSpan.TicksPerSecond;
            // Remaining seconds are hatchTime * 60 minus the time since the stored start; with
            // hatchTime 30 and a start 600 s ago, 1800 - 600 = 1200.
            float hatchSec = (float)(petEgg.hatchTime * 60 - (sec - (double.Parse(MD5Code.Decode(PlayerPrefs.GetString("TimeCount" + (id + 1), MD5Code.Encode("0")))))));
            Debug.Log(hatchSec);
            // Clamped so an overdue hatch shows 0 rather than a negative time.
            hatchSec = hatchSec < 0 ? 0 : hatchSec;
			transform.FindChild("bar").GetComponent<BarManager>().SetHatchTime(hatchSec);
        }
        else if (petEgg.is1HatchEnd == 1 && petEgg.is1Hatched == 0)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                GameObject obj = transform.GetChild(i).gameObject;

                if (obj.name == "SureHatch")
                {
                    obj.SetActive(true);
                }
                else if (obj.name == "Hatch" || obj.name == "UpGrade" || obj.name == "bar" || obj.name == "barBack" || obj.name == "TimeShow" || 
                    obj.name == "HatchFeed" || obj.name == "ProportionShow" || obj.name == "fengmiguan" || obj.name == "pingguo" || obj.name == "wenhaodan")
                {
                    obj.SetActive(false);
                }
            }
        }
        else if (petEgg.is1Hatched == 1 && petEgg.is2Hatching == 0)
        {
            // Second-egg feeding stage: the bar and label track honey spent against hatchHoney.
            for (int i = 0; i < transform.childCount; i++)
            {
                GameObject obj = transform.GetChild(i).gameObject;

                if (obj.name == "HatchFeed" || obj.name == "fengmiguan")
                {
                    obj.SetActive(true);
                }
                else if (obj.name == "bar")
                {
                    obj.SetActive(true);
					// Fill is the fraction spent; 3 of 10 honey gives 0.3.
					obj.GetComponent<UISprite>().fillAmount = (float)petEgg.hatchHoneyUsed / (float)petEgg.hatchHoney;
					obj.transform.localPosition = new Vector3(-209.5f, 1190f, 0);
                }else if (obj.name == "barBack")
                {
                    obj.SetActive(true);
					// The backing sits at the bar's position but at z -1000.
					obj.transform.localPosition = new Vector3(-209.5f, 1190f, -1000);
                }
                else if (obj.name == "ProportionShow")
                {
                    obj.SetActive(true);
                    // Shows the same ratio as text, e.g. "3 / 10".
                    obj.GetComponent<UILabel>().text = petEgg.hatchHoneyUsed + " / " + petEgg.hatchHoney;
                }
                else if (obj.name == "UpGrade" || obj.name == "bar" || obj.name == "SureHatch"  || obj.name == "barBack" || obj.name == "TimeShow" || obj.name == "Hatch" || obj.name == "TimeShow" || obj.name == "pingguo" || obj.name == "wenhaodan")
                {
                    obj.SetActive(false);
                }
            }
        }
        else if (petEgg.is2HatchEnd == 1 && petEgg.is2Hatched == 0)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                GameObject obj = transform.GetChild(i).gameObject;

                if (obj.name == "SureHatch")
                {
                    obj.SetActive(true);
                }
                else if (obj.name == "Hatch" || obj.name == "UpGrade" || obj.name == "bar" || obj.name == "barBack" || obj.name == "TimeShow" || 
                    obj.name == "HatchFeed" || obj.name == "ProportionShow" || obj.name == "pingguo" || obj.name == "fengmiguan" || obj.name == "wenhaodan")
                {
                    obj.SetActive(false);
                }
            }
        }
        else if (petEgg.is2Hatched == 1 && petEgg.level < petEgg.maxLevel)
        {
            // Upgrade stage after the second hatch, while level is below maxLevel; the bar now
            // tracks apples.
            for (int i = 0; i < transform.childCount; i++)
            {
                GameObject obj = transform.GetChild(i).gameObject;

                if (obj.name == "UpGrade" || obj.name == "pingguo")
                {
                    obj.SetActive(true);
                }
                else if (obj.name == "bar")
                {
                    obj.SetActive(true);
					// 4 of 8 apples gives a fill of 0.5.
					obj.GetComponent<UISprite>().fillAmount = (float)petEgg.upGradeAppleUsed / (float)petEgg.upGradeApple;
					obj.transform.localPosition = new Vector3(-209.5f, 1190f, 0);
                }else if (obj.name == "barBack")
                {
                    obj.SetActive(true);
					obj.transform.localPosition = new Vector3(-209.5f, 1190f, -1000);
                }
                else if (obj.name == "ProportionShow")
                {
                    obj.SetActive(true);
                    obj.GetComponent<UILabel>().text = petEgg.upGradeAppleUsed + " / " + petEgg.upGradeApple;
                }
                else if (obj.name == "Hatch" || obj.name == "SureHatch"  || obj.name == "HatchFeed" || obj.name=="TimeShow" || obj.name=="fengmiguan" || obj.name=="wenhaodan")
                {
                    obj.SetActive(false);
                }
            }
        }
        else if (petEgg.level == petEgg.maxLevel)
        {
            // At maxLevel the stage controls, bar and labels are hidden.
            for (int i = 0; i < transform.childCount; i++)
            {
                GameObject obj = transform.GetChild(i).gameObject;

                if (obj.name == "Hatch" || obj.name == "UpGrade" || obj.name == "bar" || obj.name == "SureHatch" || obj.name == "barBack" || obj.name == "TimeShow" || obj.name == "HatchFeed" || obj.name == "ProportionShow" || obj.name == "pingguo" || obj.name == "wenhaodan")
                {
                    obj.SetActive(false);
                }
            }
        }

        transform.FindChild( "Name" ).GetComponent<UILabel>().text = petEgg.name;
        // Level is stored from 0, so level 0 shows as "lv 1".
        transform.FindChild( "LV" ).GetComponent<UILabel>().text = "lv " + ( petEgg.level + 1 ) + "";

        // Sex and Star stay as they are until sex is saved; 0 picks sprite "sexnan", anything else
        // "sexnv".
        if( petEgg.sex >= 0 ){
            for (int i = 0; i < transform.childCount; i++)
            {
                GameObject obj = transform.GetChild(i).gameObject;

                if (obj.name == "Sex")
                {
                    obj.SetActive(true);
                    obj.transform.GetComponent<UISprite>().spriteName = "sex" + (petEgg.sex == 0 ? "nan" : "nv");
                }
                else if (obj.name == "Star")
                {
                    obj.SetActive(true);
                    // Star sprite names follow the stored value, e.g. star 7 gives "star7".
                    obj.transform.GetComponent<UISprite>().spriteName = "star" + petEgg.star;
                }
            }
        }

        // Not collected, collected but second egg not hatched, and hatched each get their own
        // property text.
        if (petEgg.isCollected == 0)
        {
            SetPropertiesNotCollected(petEgg);
        }
        else if (petEgg.is2Hatched == 0 && petEgg.isCollected == 1)
        {
            SetPropertiesBuyeNotHatched(petEgg);
        }
        else
        {
            SetPropertiesHatched(petEgg);
        }      

        
    }

    /// <summary>
    /// Lists the attributes the pet will have after hatching in PropertyLabel1, then, in red, says
    /// it is not collected, can be carried at level 2, and can come from chests in game.
    /// </summary>
    private void SetPropertiesNotCollected(PetEggNode petEgg)
    {
        transform.FindChild( "PropertyLabel1" ).GetComponent<UILabel>().text = "孵化后属性\n";
        if (petEgg.defend != 0) { transform.FindChild("PropertyLabel1").GetComponent<UILabel>().text += "抵挡受伤一次\n"; }
        if (petEgg.revive != 0) { transform.FindChild("PropertyLabel1").GetComponent<UILabel>().text += "免费复活一次\n"; }
        if (petEgg.gold != 0) { transform.FindChild("PropertyLabel1").GetComponent<UILabel>().text += "金币加成: " + petEgg.gold + "%\n"; }
        if (petEgg.score != 0) { transform.FindChild("PropertyLabel1").GetComponent<UILabel>().text += "积分加成: " + petEgg.score + "%\n"; }

        transform.FindChild("PropertyLabel2").GetComponent<UILabel>().text = "未收集\n";
        transform.FindChild("PropertyLabel2").GetComponent<UILabel>().text += "2级可携带\n";
        transform.FindChild("PropertyLabel2").GetComponent<UILabel>().text += "在游戏中收集宝箱有几率获得宠物蛋。";

        transform.FindChild("PropertyLabel2").GetComponent<UILabel>().color = new Vector4(1, 0,0, 1);

    }

    /// <summary>
    /// Same after-hatch list as for an uncollected egg, with red "not hatched" text and the level-2
    /// note.
    /// </summary>
    private void SetPropertiesBuyeNotHatched(PetEggNode petEgg)
    {
        transform.FindChild( "PropertyLabel1" ).GetComponent<UILabel>().text = "孵化后属性\n";
        if (petEgg.defend != 0) { transform.FindChild("PropertyLabel1").GetComponent<UILabel>().text += "抵挡受伤一次\n"; }
        if (petEgg.revive != 0) { transform.FindChild("PropertyLabel1").GetComponent<UILabel>().text += "免费复活一次\n"; }
        if (petEgg.gold != 0) { transform.FindChild("PropertyLabel1").GetComponent<UILabel>().text += "金币加成: " + petEgg.gold + "%\n"; }
        if (petEgg.score != 0) { transform.FindChild("PropertyLabel1").GetComponent<UILabel>().text += "积分加成: " + petEgg.score + "%\n"; }
        transform.FindChild( "PropertyLabel2" ).GetComponent<UILabel>().text = "未孵化\n";


        transform.FindChild("PropertyLabel2").GetComponent<UILabel>().text += "2级可携带";
        transform.FindChild("PropertyLabel2").GetComponent<UILabel>().color = new Vector4(1, 0, 0, 1);
    }

    /// <summary>
    /// Current attributes go in PropertyLabel1 and next-level attributes in PropertyLabel2, or the
    /// max-level text.
    /// </summary>
    private void SetPropertiesHatched(PetEggNode petEgg)
    {
        transform.FindChild( "PropertyLabel1" ).GetComponent<UILabel>().text = "当前属性\n";
        if (petEgg.defend != 0) { transform.FindChild("PropertyLabel1").GetComponent<UILabel>().text += "抵挡受伤一次\n"; }
        if (petEgg.revive != 0) { transform.FindChild("PropertyLabel1").GetComponent<UILabel>().text += "免费复活一次\n"; }

        // Gold and score bonuses rise by one point per level: gold 5 at level 2 shows 7%.
        if (petEgg.gold != 0) { transform.FindChild("PropertyLabel1").GetComponent<UILabel>().text += "金币加成: " + (petEgg.gold+petEgg.level ) + "%\n"; }
        if (petEgg.score != 0) { transform.FindChild("PropertyLabel1").GetComponent<UILabel>().text += "积分加成: " + (petEgg.score+petEgg.level ) + "%\n"; }

        if (petEgg.level != petEgg.maxLevel)
        {
            transform.FindChild("PropertyLabel2").GetComponent<UILabel>().text = "升级后属性\n";
            if (petEgg.defend != 0) { transform.FindChild("PropertyLabel2").GetComponent<UILabel>().text += "抵挡受伤一次\n"; }
            if (petEgg.revive != 0) { transform.FindChild("PropertyLabel2").GetComponent<UILabel>().text += "免费复活一次\n"; }
            // One level more than the current line, so the same example shows 8%.
            if (petEgg.gold != 0) { transform.FindChild("PropertyLabel2").GetComponent<UILabel>().text += "金币加成: " + (petEgg.gold + petEgg.level+1) + "%\n"; }
            if (petEgg.score != 0) { transform.FindChild("PropertyLabel2").GetComponent<UILabel>().text += "积分加成: " + (petEgg.score + petEgg.level + 1) + "%\n"; }
            transform.FindChild("PropertyLabel2").GetComponent<UILabel>().color = new Vector4(1, 1, 1, 1);
        }
        else {
            transform.FindChild("PropertyLabel2").GetComponent<UILabel>().text = "已满级";
        }

    }

    /// <summary>
    /// Adds one second before splitting, so 3661.4 becomes 3662.4 and shows "01:01:02".
    /// </summary>
    public void RefreshBar(float time)
    {
        time += 1;
        int hour = (int)(time / 3600);
        int minite = (int)((time - hour * 3600) / 60);
        int sec = (int)(time - hour * 3600 - minite * 60);
        string dealHour = Deal(hour);
        string dealMinite = Deal(minite);
        string dealSec = Deal(sec);
        transform.FindChild("TimeShow").GetComponent<UILabel>().text = dealHour + ":" + dealMinite + ":" + dealSec;
    }
    /// <summary>
    /// Pads a one-digit number to two digits: 5 gives "05" and 12 stays "12".
    /// </summary>
    private string Deal(int i)
    {
        string padded = "";
        if (i.ToString().Length == 1)
        {
            padded = "0" + i.ToString();
        }
        else
        {
            padded = i.ToString();
        }
        return padded;
    }
}
