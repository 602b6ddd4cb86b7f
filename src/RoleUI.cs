/*
 * Runs the role-selection screen: one role at a time with its info board, price or upgrade state
 * and life bars. A/D keys or a horizontal swipe switch roles. A switch runs as a coroutine: the
 * current model walks out while the board slides away, the index wraps around the number of role
 * models, then the board slides back and the next model walks in. islock keeps a second switch
 * from starting until the walk-out ends. An unlocked role becomes selected as soon as it is shown,
 * and on enable the visible pet's bonuses are copied into FairyManager.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System.Collections;

public class RoleUI : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the latest instance to run Awake, so other code can reach this screen.
    /// </summary>
    public static RoleUI self;

    public GameObject tweenBoard;
    public GameObject nodes;
    public int curRoleId;
    public ChangeRolesUI roles;
    public GameObject buyButton;
    public GameObject buyTip;
    public GameObject upButton;
    public UILabel name;
    public UILabel level;
    public UILabel roleInfo;
    public UILabel scoreAdd;
    public UILabel specialskill;

    public UISysFontLabel roleInfo2;
    public UISysFontLabel specialskill2;
	public UISysFontLabel name2;
	public UISysFontLabel scoreAdd2;
	public UISysFontLabel level2;
	
    public UILabel price1;
    public UILabel price2;
    public UISprite moneyIcon;
    public UISprite moneyIcon2;
    public GameObject cost2;
    RoleConfig roleConfig;

    /// <summary>
    /// True while a switch's walk-out runs; PreRole and NextRole ignore input until the coroutine
    /// clears it.
    /// </summary>
    bool islock = false;

    int[] posx =new int[] { -87,-87,-109,-109,-135,-135,-135,-135};
    public UISprite maxLife;
    public UISprite curLife;
    public UISprite starts;
    public UISprite levelTip;
    public GameObject maxSprite;
    public GameObject upgrade;
    public GameObject petIcon;

    /// <summary>
    /// Star count per role index; the star strip is sized at 43 units per star, e.g. 4 stars give a
    /// width of 172.
    /// </summary>
    int[] startsLevel = new int[] { 3,3,4,4,5,5,5,5};

    public static bool isFirst = true;
    void Awake()
    {
        self = this;
    }

    /// <summary>
    /// Swipe state: mouse holds the touch start, with zero meaning none is recorded yet. angleValue
    /// bounds the dot product with the up vector, and length is the minimum horizontal travel.
    /// active is cleared after a swipe fires and stays cleared until every finger lifts.
    /// </summary>
    Vector2 mouse = Vector2.zero;
    Vector2 mouseUp = Vector2.up;
    float angleValue = 0.6f;
    float length = 20;
    bool active = true;

    void OnEnable()
    {		
        islock = false;
        TweenIn();
        UpdateNodes();
        roles.StandAnim(curRoleId);
        OnChangePetVisible();

        // The pet icon pulses only while a hatched egg has not been viewed; OnFairyClick clears
        // that flag.
        if(PetEggManager.GetInstance().isHaveEggHatch)
        {
        	petIcon.GetComponent<TweenScale>().Reset();
        	petIcon.GetComponent<TweenScale>().enabled = true;
        }
        else{
        	petIcon.GetComponent<TweenScale>().enabled = false;
        }
    }

    void OnDisable()
    {
        roles.PlayIdle();
    }

    void OnClose()
    {
        UIManager.self.MainUI.SendMessage("OnShopBack");
    }

    /// <summary>
    /// Rebuilds the board for curRoleId. Update calls it every frame, so the price and unlock state
    /// follow purchases without any other refresh call.
    /// </summary>
    void UpdateInfoBoard()
    {
        roleConfig = RoleManager.self.GetRoleConfig(curRoleId);
        level.text = RoleManager.self.GetRoleLevel(curRoleId).ToString();
		
		name2.Text = roleConfig.name;
		name2.MarkAsChanged();
		roleInfo2.Text = roleConfig.info;
		roleInfo2.MarkAsChanged();
		specialskill2.Text = roleConfig.specialSkill;
		specialskill2.MarkAsChanged();
		
		price1.text = roleConfig.price.ToString();

        // Role 4 is priced with the coin icon, role 1 with a fixed money text and no icon, and
        // every other role with the diamond icon.
        if(curRoleId==4)
        {
            moneyIcon.spriteName = "xr-jinbi";
            moneyIcon.gameObject.SetActive(true);
        }
        else if(curRoleId==1)
        {
            price1.text = "3元";
            moneyIcon.gameObject.SetActive(false);;
        }
        else
        {
            moneyIcon.spriteName = "xr-zuanshi";
            moneyIcon.gameObject.SetActive(true);
        }

        if (RoleManager.self.IsRoleUnlock(curRoleId))
        {
            cost2.SetActive(false);
            buyButton.SetActive(false);
            buyTip.SetActive(false);
            upButton.SetActive(true);

            // The upgrade button and life-gap sprite show only while the role is below its life
            // maximum; at the maximum the max marker replaces them.
            if (RoleManager.self.MaxLifes[curRoleId] > RoleManager.self.CurLifes[curRoleId])
            {
                upButton.SetActive(true);
                maxSprite.SetActive(false);
                levelTip.gameObject.SetActive(true);
                levelTip.spriteName = "sw-" + (RoleManager.self.MaxLifes[curRoleId] - RoleManager.self.CurLifes[curRoleId]);
            }
            else
            {
                upButton.SetActive(false);
                maxSprite.SetActive(true);
                levelTip.gameObject.SetActive(false);
            }

        }
        else
        {
            buyButton.SetActive(true);
            buyTip.SetActive(true);
            upButton.SetActive(false);
            maxSprite.SetActive(false);
            levelTip.gameObject.SetActive(false);

            // Roles 1, 3 and 4 have a second unlock cost. Role 1 shows 50 against the melons
            // owned, role 3 shows 80 against the peaches owned, and role 4 shows a fixed money
            // price with no icon.
            if(curRoleId==1 || curRoleId ==3 || curRoleId ==4)
            {
                cost2.SetActive(true);
                moneyIcon2.gameObject.SetActive(true);
                if (curRoleId == 1){
                    moneyIcon2.spriteName = "111026";
                    price2.text = "50/" + PlayerData.Melon;
                }
                else if(curRoleId == 2){
                    moneyIcon2.spriteName = "xr-zuanshi";
                	price2.text = "50";
                }
                else if (curRoleId == 3) {
                    moneyIcon2.spriteName = "111020";
                    price2.text = "80/" + PlayerData.Peach;
                }
                else if (curRoleId == 4) {
                    moneyIcon2.gameObject.SetActive(false);
                    price2.text = "5元";
                }
                else{
                    moneyIcon2.spriteName = "111020";
                    price2.text = "80/" + PlayerData.Peach;
                }
            }
            else
            {
                cost2.SetActive(false);
            }
        }
    }

    void TweenIn()
    {
        // The board starts 280 units to the right and eases to the origin over 0.3 s; the text is
        // refreshed at once so it slides in already showing the new role.
        tweenBoard.transform.localPosition = new Vector3(280, 0, 0);
        TweenPosition tp = TweenPosition.Begin(tweenBoard, 0.3f, Vector3.zero);
        tp.method = UITweener.Method.EaseIn;
        UpdateInfoBoard();
    }

    void TweenOut()
    {
        tweenBoard.transform.localPosition = Vector3.zero;
        TweenPosition tp = TweenPosition.Begin(tweenBoard, 0.3f, new Vector3(280, 0, 0));
        tp.method = UITweener.Method.EaseIn;
    }

    void PreRole()
    {
        if (!islock)
        {
            islock = true;
            StartCoroutine("SwitchToPreRole");
        }
    }

    void NextRole()
    {
        if (!islock)
        {
            islock = true;
            StartCoroutine("SwitchToNextRole");
        }
    }

    /// <summary>
    /// 切换到下一个形象。预想动作:模型离开镜头，然后出发进来
    /// </summary>
    IEnumerator SwitchToNextRole()
    {
        // Role models are children named by one-based index, so role 0 is child "1".
        GameObject role = roles.transform.FindChild((curRoleId + 1) + "").gameObject;
        role.animation.Play("WalkOutMirror");
        TweenOut();
        // Waits for the walk-out clip before hiding the model and changing the index, so the old
        // role finishes leaving first.
        yield return new WaitForSeconds(role.animation["WalkOutMirror"].length);
        role.SetActive(false);

        curRoleId++;
        // Wraps past the last model back to 0, e.g. with 8 models, 7 + 1 becomes 0.
        curRoleId %= roles.transform.childCount;
        TweenIn();
        // Unlocked before the walk-in, so a new switch can start while the next model is still
        // walking in.
        islock = false;
        UpdateNodes();

        role = roles.transform.FindChild((curRoleId + 1) + "").gameObject;
        role.SetActive(true);
        role.animation.Play("WalkIntoMirror");
		MusicManager.self.PlayRoleMusic(true);

        // If the model has its own idle clip, it plays before the shared idle loop.
        if (role.animation["Idle" + (curRoleId + 1)] != null)
        {
            role.animation.PlayQueued("Idle" + (curRoleId + 1));
        }
        role.animation.PlayQueued("Idle");
    }

    /// <summary>
    /// 切换到上一个形象。预想动作：模型离开镜头，然后出发进来
    /// </summary>
    IEnumerator SwitchToPreRole()
    {
        GameObject role = roles.transform.FindChild((curRoleId + 1) + "").gameObject;
        role.animation.Play("WalkOutMirror");
        TweenOut();
        yield return new WaitForSeconds(role.animation["WalkOutMirror"].length);
        role.SetActive(false);

        curRoleId--;
        // Adds the model count before the modulo so that stepping back from 0 wraps to the last
        // index, e.g. (−1 + 8) % 8 = 7.
        curRoleId = (curRoleId + roles.transform.childCount) % roles.transform.childCount;
        TweenIn();
        islock = false;
        UpdateNodes();

        role = roles.transform.FindChild((curRoleId + 1) + "").gameObject;
        role.SetActive(true);
        role.animation.Play("WalkIntoMirror");
        MusicManager.self.PlayRoleMusic(true);
        if (role.animation["Idle" + (curRoleId + 1)] != null)
        {
            role.animation.PlayQueued("Idle" + (curRoleId + 1));
        }
        role.animation.PlayQueued("Idle");
    }

    /// <summary>
    /// Marks the current role's node with sprite "5" at scale 27 and the others at 25, using "4"
    /// for unlocked and "6" for locked roles. Nodes are named by one-based index, like the models.
    /// </summary>
    void UpdateNodes()
    {
        for (int i = 0; i < nodes.transform.childCount; ++i)
        {
            GameObject nodeRole = nodes.transform.FindChild((i + 1) + "").gameObject;
            if (i == curRoleId)
            {
                nodeRole.GetComponent<UISprite>().spriteName = "5";
                nodeRole.transform.localScale = new Vector3(27, 27, 1);
            }
            else
            {
            	if(RoleManager.self.IsRoleUnlock(i))
            	{
            		nodeRole.GetComponent<UISprite>().spriteName = "4";
            	}
            	else
            	{
           			nodeRole.GetComponent<UISprite>().spriteName = "6";
            	}
                nodeRole.transform.localScale = new Vector3(25, 25, 1);
            }
        }
        // Browsing onto an unlocked role selects it immediately; a locked role leaves the previous
        // selection in place.
        if (RoleManager.self.IsRoleUnlock(curRoleId))
        {
            RoleManager.self.SelectRole(curRoleId);
        }
        // The life bars assume at most five lives, e.g. 3 current lives fill 0.6.
        maxLife.fillAmount = RoleManager.self.MaxLifes[curRoleId]/5.0f;
        curLife.fillAmount = RoleManager.self.CurLifes[curRoleId]/5.0f;
        starts.transform.localScale = new Vector3(startsLevel[curRoleId]*43,41, 1);
    }

    void OnSelected()
    {
        RoleManager.self.SelectRole(curRoleId);
    }

    void OnUpgrade()
	{      
        // Disabling this component stops Update, so the per-frame board refresh and swipe handling
        // pause while the upgrade panel is open.
        this.enabled = false;
        UIManager.self.ShowPanel(UIManager.self.UpgradeUI, true);
    }

    void OnBuy()
    { 
    		// The purchase id is 900 plus the role index, e.g. role 2 buys item 902.
    		PaymentManagerDemo.instance.onPayEquips(900 + curRoleId);   	
    }

    void OnFairyClick()
	{
        PetEggManager.GetInstance().isHaveEggHatch = false;
        petIcon.GetComponent<TweenScale>().enabled = false;
        UIManager.self.ShowPanel(UIManager.self.FairyInfoUI, true);
	}

    /// <summary>
    /// Copies the first visible pet's bonuses into FairyManager. Score and coin bonuses are (stat +
    /// level) percent, e.g. score 5 at level 3 gives 0.08, and a zero stat gives no bonus. Each
    /// hidden pet checked first resets the fields, so with no visible pet they end at zero. With an
    /// empty pet array they are left untouched.
    /// </summary>
    public void OnChangePetVisible()
    {
        for (int i = 0; i < FairyManager.self.pets.Length; i++)
		{
			
			if(FairyManager.self.getPetVisible(i))
			{
                PetEggNode egg = PetEggManager.GetInstance().GetPetEgg(( i + 1) + "");
                FairyManager.self.scoreAdd = egg.score == 0 ? 0 : (egg.score + egg.level) * 0.01f;
                FairyManager.self.coinAdd = egg.gold == 0 ? 0 : (egg.gold + egg.level) * 0.01f;
                FairyManager.self.isFairyHelmet = egg.defend == 0 ? false : true;
                FairyManager.self.isSurrection = egg.revive == 0 ? false : true;
                break;
			}
            FairyManager.self.scoreAdd = 0;
            FairyManager.self.coinAdd = 0;
            FairyManager.self.isFairyHelmet = false;
            FairyManager.self.isSurrection = false;
		}
    }

    void Update()
    {
        UpdateInfoBoard();
        // The board refresh runs before this check, so it stays current even while touch selection
        // is blocked.
        if (!UIManager.self.isCanTouchSelect())
        {
            return;
        }

        if (Input.GetKeyDown(KeyCode.A))
        {
            PreRole();
        }
        else if (Input.GetKeyDown(KeyCode.D))
        {
            NextRole();
        }

        //====抬手滑动逻辑=====//
        int touchCount = Input.touchCount;
        // All fingers are lifted: forget the start point and re-arm swipes.
        if (touchCount == 0)
        {
            mouse = Vector2.zero;
            active = true;
            return;
        }
        else if (touchCount == 1 && active)
        {
            Touch t = Input.GetTouch(0);
            if (mouse != Vector2.zero)
            {
                Vector2 newMouse = t.position;
                // This is the dot product of the movement direction with straight up. Keeping it
                // between −0.6 and 0.6 accepts moves within about 37° of horizontal and rejects
                // mostly vertical drags.
                float angle = Vector2.Dot(mouseUp, (newMouse - mouse).normalized);
                if (angle > -angleValue && angle < angleValue)
                {
                    // Moving left by at least 20 units goes to the next role, and moving right
                    // goes to the previous one. active then blocks more swipes until the finger is
                    // released.
                    if (mouse.x - newMouse.x >= length)
                    {
                        Debug.Log("left!!!!!"+(mouse.x - newMouse.x));
                        NextRole();
                        active = false;
                        return;
                    }
                    else if (newMouse.x - mouse.x >= length)
                    {
                        Debug.Log("right!!!!!"+(newMouse.x - mouse.x));
                        PreRole();
                        active = false;
                        return;
                    }
                }
            }
            else
            {
                // The first frame of a touch only records the start point; comparison begins on
                // the next frame.
                mouse = t.position;
            }
        }
        //====抬手滑动逻辑结束====//
    }
}
