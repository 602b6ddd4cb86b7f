/*
 * Runs a paged pet-egg panel. On the first enable it builds one page indicator for each pair of
 * eggs and one list item for each egg in PetEggManager, then lays the items out two to a page, 800
 * units apart. Swipes switch pages and wrap around at either end. Button messages from each item
 * (Hatch, HatchFeed, SureHatch, UpGrade) spend honey or apples through ItemDropMgr, move the egg's
 * state forward in PetEggManager and refresh the item. Hatching loads models through NetLoader
 * callbacks and plays timed coroutines, which clear and restore the shared isClickEnable and
 * isMoveable flags to block clicks and paging during effects.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class PetUI : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the most recently awakened instance, which gives static access to the panel.
    /// </summary>
    public static PetUI self;
    public GameObject item;
    public GameObject itemParent;
    public GameObject MainPanel;
    public GameObject node;
    public GameObject nodes;
    public float nodeGap;

    /// <summary>
    /// Holds one page indicator per page. Its length is the page count that Next, Pre and
    /// showPageById wrap or bound against.
    /// </summary>
    private GameObject[] mNodes;

    /// <summary>
    /// True while a touch that began is being tracked as a possible swipe. It is cleared when the
    /// touch ends or once a swipe fires, so one drag changes at most one page.
    /// </summary>
    bool teached = false;
    bool moveLeft = false;
    bool moveRight = false;
    Vector3 oldLocal;
    /// <summary>
    /// Used only by SetMove, as the index of the second item of the pair shown there. At -1 no pair
    /// has been slid in yet.
    /// </summary>
    int curId = -1;
    /// <summary>
    /// Makes sure nodes and egg items are created only on the first OnEnable.
    /// </summary>
    bool isFirstIn = true;

    List<GameObject> panelsList = new List<GameObject>();
    PetEggManager petEggManager;

    float speed = 0;
    /// <summary>
    /// isClickEnable gates the button handlers and isMoveable gates Next and Pre. The effect and
    /// reveal coroutines clear and restore both.
    /// </summary>
    bool isClickEnable = false;
    bool isMoveable = false;

    public UILabel appleLabel;
    public UILabel honeyLabel;

    public GameObject jianyingGroup;

    Transform curSelectTrans;
    /// <summary>
    /// Egg id whose model is being loaded. Callbacks use it to find that egg's scene object by
    /// name, and loadEgg2NextModel to look up the next model; 0 skips that lookup.
    /// </summary>
    int curLoadPetModelId;

    void onAddAppleClick()
    {
        UIManager.self.petFoodShopUI.show(1);
    }

    void onAddHoneyClick()
    {
        UIManager.self.petFoodShopUI.show(2);
    }


    public void showJianYingPanel()
    {
        jianyingGroup.SetActive(true);
    }

    int curShowPageNum = -1;
    public void showPageById(int id)
    {
        // Two eggs share a page, so a 1-based egg id maps to the 1-based page ceil(id / 2): ids 3
        // and 4 both give 2, which is stored as zero-based page 1. Ids past the last page are
        // ignored.
        int index = Mathf.CeilToInt(id / 2.0f);
        Debug.Log("showPageById:" + id + ",,," + index);
        if (index > mNodes.Length)
        {
            return;
        }

        curShowPageNum = index - 1;
        changePage();
    }

    /// <summary>
    /// Re-enables input, builds the content once, refreshes every item, hides the fairy pet and
    /// always opens on page 0.
    /// </summary>
    void OnEnable()
    {
        isClickEnable = true;
        isMoveable = true;
        if (isFirstIn)
        {
            isFirstIn = false;
            isClickEnable = true;
            petEggManager = PetEggManager.GetInstance();
            CreateNodes();
            CreatePetEggs(petEggManager.petEggDic.Count);
        }
        refresh();
        // Saves the fairy pet's local position and PetModels' target position before hiding it;
        // OnClose shows it again.
        if (FairyManager.self.petParentTrans.gameObject.activeSelf)
        {
            FairyManager.self.pos0 = FairyManager.self.petParentTrans.localPosition;
            FairyManager.self.pos1 = PetModels.self.targetPos;
            FairyManager.self.petParentTrans.gameObject.SetActive(false);
        }

        curShowPageNum = 0;
        changePage();
    }

    List<GameObject> showModels = new List<GameObject>();
    /// <summary>
    /// Destroys the egg and pet models collected by onGotEgg2Model and onGotPetModel. The truth
    /// test skips any that Unity has already destroyed.
    /// </summary>
    void OnDisable()
    {
        jianyingGroup.SetActive(false);
        foreach (GameObject go in showModels)
        {
            if (go)
            {
                Destroy(go);
            }
        }
        showModels.Clear();
    }

    /// <summary>
    /// Hides this panel through UIManager.
    /// </summary>
    void OnCancel()
    {
        UIManager.self.ShowPanel(gameObject, false);
    }

    void Awake()
    {
        self = this;
    }

    void Start()
    {
    }
    /// <summary>
    /// Asks every created item to redraw itself, passing true where the creation path passes false.
    /// </summary>
    public void refresh()
    {
        UnityEngine.Debug.Log("petUIRefresh");
        foreach (GameObject panel in panelsList)
        {
            panel.GetComponent<PetEggUIListItem>().Refresh(true);
        }
    }
    void CreatePetEggs(int num)
    {
        for (int i = 0; i < num; i++)
        {
            GameObject t = Instantiate(item) as GameObject;
            // The name is the 1-based egg id; every handler parses it back from the button's
            // parent.
            t.name = (i+1) + "";
            t.transform.parent = itemParent.transform;
            // Even indexes sit in the top row at y -40 and odd ones at y -570. x 800 parks the
            // item off to the right until changePage places it.
            t.transform.localPosition = new Vector3(800, -530 * (i % 2) - 40, 0);
            t.transform.localScale = Vector3.one;
            // Each button's UIButtonMessage targets itemParent's parent object, and the handler
            // receives the button, whose parent is this item.
            t.transform.FindChild("Hatch").GetComponent<UIButtonMessage>().target = t.transform.parent.parent.gameObject;
            t.transform.FindChild("HatchFeed").GetComponent<UIButtonMessage>().target = t.transform.parent.parent.gameObject;
            t.transform.FindChild("SureHatch").GetComponent<UIButtonMessage>().target = t.transform.parent.parent.gameObject;
            t.transform.FindChild("UpGrade").GetComponent<UIButtonMessage>().target = t.transform.parent.parent.gameObject;
            t.GetComponent<PetEggUIListItem>().isFirstIn = true;
            t.GetComponent<PetEggUIListItem>().id = i;
            t.GetComponent<PetEggUIListItem>().Refresh(false);
            panelsList.Add(t);
        }
        // With curShowPageNum still at -1 on the first build, Next moves it to page 0 and lays the
        // items out.
        Next();
    }

    void CreateNodes()
    {
        // Rounds up so an odd last egg still gets a page: 5 eggs give 3 pages.
        int count = (petEggManager.petEggDic.Count + 1) / 2;
        mNodes = new GameObject[count];

        for (int i = 0; i < count; i++)
        {

            GameObject t = (GameObject)GameObject.Instantiate(node);
            mNodes[i] = t;
            t.name = (i + 1).ToString();
            t.transform.parent = nodes.transform;
            // Centres the row on x 0. For example, count 3 with gap 40 places the nodes at x -40,
            // 0 and 40.
            t.transform.localPosition = new Vector3(i * nodeGap - (count - 1) * nodeGap * 0.5f, 80, 0);
            t.transform.localScale = Vector3.one;
            t.transform.FindChild("Label").GetComponent<UILabel>().text = (i + 1) + "";
            // The first indicator starts highlighted because page 0 is shown first.
            if (i == 0)
            {
                t.transform.FindChild("backGround").GetComponent<UISprite>().spriteName = "2014428a7";
            }
        }
    }

    void Update()
    {
        // Food counts are re-read every frame so the labels follow purchases made elsewhere.
        appleLabel.text = ItemDropMgr.GetFoodApple() + "";
        honeyLabel.text = ItemDropMgr.GetFoodHoney() + "";
        if (Input.touchCount >= 1)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                // Only the first touch counts; its start point is the reference for the swipe
                // distance.
                oldLocal.x = Input.GetTouch(0).position.x;
                oldLocal.y = Input.GetTouch(0).position.y;
                teached = true;
            }
            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                teached = false;
            }
        }

        if (teached)
        {
            // Stops the frame's processing if tracking is on but no finger is down.
            if (Input.touchCount < 1)
            {
                return;
            }
            // A drag of more than 100 pixels to the right goes to the previous page, and more than
            // 100 to the left goes to the next one.
            if (Input.GetTouch(0).position.x - oldLocal.x > 100)
            {
                oldLocal.x = Input.GetTouch(0).position.x;
                teached = false;
                Pre();
            }
            else
            {
                if (oldLocal.x - Input.GetTouch(0).position.x > 100)
                {
                    oldLocal.x = Input.GetTouch(0).position.x;
                    teached = false;
                    Next();
                }
            }
        }
    }


    /// <summary>
    /// Advances one page, wrapping from the last page back to the first.
    /// </summary>
    void Next()
    {
        if(isMoveable)
        {
            curShowPageNum++;
            if (curShowPageNum >= mNodes.Length)
            {
                curShowPageNum = 0;
            }
            changePage();
        }
    }


    void changePage()
    {
        // Item i belongs to page i / 2 (integer division) and sits at x (page - current) * 800, so
        // the current pair lands at x 0. For example, item 5 with current page 1 is on page 2 and
        // goes to x 800, y -570.
        for (int i = 0; i < panelsList.Count; i++)
        {
            int index = Mathf.RoundToInt(i / 2);
            panelsList[i].transform.localPosition = new Vector3((index - curShowPageNum) * 800, -530 * (i % 2) - 40, 0);
        }
        UpdateNodes();
    }

    /// <summary>
    /// Slides the shown pair out to x -800 over 0.5 seconds, steps curId by 2 in the given
    /// direction and wraps it. It then snaps the new pair to x 800 and tweens it in to x 0.
    /// </summary>
    void SetMove(int dir)
    {
        Vector3 t1, t2;
        if (curId > 0)
        {
            t1 = panelsList[curId - 1].transform.localPosition;
            t2 = panelsList[curId].transform.localPosition;
            iTween.MoveTo(panelsList[curId - 1], iTween.Hash("position", new Vector3(-800, t1.y, t1.z), "time", 0.5f, "isLocal", true));
            iTween.MoveTo(panelsList[curId], iTween.Hash("position", new Vector3(-800, t2.y, t2.z), "time", 0.5f, "isLocal", true));
        }

        if (dir == 1)
        {
            curId += 2;
        }
        else
        {
            curId -= 2;
        }


        // Past the end wraps to the first pair's second item (1), and a negative index has the
        // list count added. For example, with 6 items curId 1 minus 2 gives -1, then 5.
        if (curId > panelsList.Count)
        {
            curId = 1;
        }
        else if (curId < 0)
        {
            curId += panelsList.Count;
        }

        t1 = panelsList[curId - 1].transform.localPosition;
        t2 = panelsList[curId].transform.localPosition;
        panelsList[curId - 1].transform.localPosition = new Vector3(800, t1.y, t1.z);
        panelsList[curId].transform.localPosition = new Vector3(800, t2.y, t2.z);
        iTween.MoveTo(panelsList[curId - 1], iTween.Hash("position", new Vector3(0, t1.y, t1.z), "time", 0.5f, "isLocal", true));
        iTween.MoveTo(panelsList[curId], iTween.Hash("position", new Vector3(0, t2.y, t2.z), "time", 0.5f, "isLocal", true));


    }

    /// <summary>
    /// Goes back one page, wrapping from page 0 to the last page.
    /// </summary>
    void Pre()
    {
        if (isMoveable)
        {
            curShowPageNum--;
            if (curShowPageNum < 0)
            {
                curShowPageNum = mNodes.Length - 1;
            }
            changePage();
            UpdateNodes();
        }        
    }
    /// <summary>
    /// Gives the indicator at curShowPageNum one sprite and every other indicator the other.
    /// </summary>
    void UpdateNodes()
    {
        for (int i = 0; i < mNodes.Length; i++)
        {
            if (i == curShowPageNum)
            {
                mNodes[i].transform.FindChild("backGround").GetComponent<UISprite>().spriteName = "2014428a7";
            }
            else
            {
                mNodes[i].transform.FindChild("backGround").GetComponent<UISprite>().spriteName = "2014428a8";
            }
        }
    }

    /// <summary>
    /// Starts hatching the egg whose id is the item's name. It stores hatchTime * 60 and the
    /// current UTC time, each run through MD5Code.Encode, in PlayerPrefs under keys ending with the
    /// id.
    /// </summary>
    void Hatch(GameObject obj)
    {
        if (isClickEnable)
        {
            int id = int.Parse(obj.transform.parent.name);
            petEggManager.Hatch(id + "");
            string leftHatchTimeMD5 = MD5Code.Encode(petEggManager.GetPetEgg(id + "").hatchTime * 60 + "");
            PlayerPrefs.SetString("leftHatchTime" + id, leftHatchTimeMD5);
            // Ticks divided by TicksPerSecond is integer division, giving whole seconds before
            // conversion to double.
            double value = DateTime.UtcNow.Ticks / TimeSpan.TicksPerSecond;
            PlayerPrefs.SetString("TimeCount" + id, MD5Code.Encode(value + ""));
            obj.transform.parent.GetComponent<PetEggUIListItem>().Refresh(false);
        }
    }

    /// <summary>
    /// Spends one honey on the egg, or opens food shop page 2 when there is none. When
    /// hatchHoneyUsed reaches hatchHoney, it plays the upgrade effect and finishes the stage
    /// through Hatch and then HatchEnd.
    /// </summary>
    void HatchFeed(GameObject obj)
    {
        if (isClickEnable)
        {
            if (ItemDropMgr.GetFoodHoney() > 0)
            {
                StartCoroutine(FeedEffect(obj.transform.parent));
                ItemDropMgr.SetFoodHoney(ItemDropMgr.GetFoodHoney() - 1);
                honeyLabel.text = ItemDropMgr.GetFoodHoney() + "";
                int id = int.Parse(obj.transform.parent.name);
                petEggManager.HatchFeed(id + "");
                obj.transform.parent.GetComponent<PetEggUIListItem>().Refresh(false);
                if (petEggManager.GetPetEgg(id + "").hatchHoneyUsed == petEggManager.GetPetEgg(id + "").hatchHoney)
                {
                     StartCoroutine(SetUpGradeEffect(obj.transform.parent));
                    petEggManager.Hatch(id + "");
                    petEggManager.HatchEnd(id + "");
                    obj.transform.parent.GetComponent<PetEggUIListItem>().Refresh(false);
                }
            }
            else
            {
                UIManager.self.petFoodShopUI.show(2);
            }
        }
    }

    /// <summary>
    /// Blocks clicks for one second while the item's feedEffect child animates.
    /// </summary>
    IEnumerator FeedEffect(Transform transform)
    {
        isClickEnable = false;
        transform.FindChild("feedEffect").gameObject.SetActive(true);
        transform.FindChild("feedEffect").animation.Play();
        yield return new WaitForSeconds(1.0f);
        transform.FindChild("feedEffect").gameObject.SetActive(false);
        isClickEnable = true;
    }

    /// <summary>
    /// Before revealing, checks that the model for each finished stage is cached at one.petVersion.
    /// If one is missing, it shows load tips, starts a NetLoader download and returns without
    /// hatching.
    /// </summary>
    void SureHatch(GameObject obj)
    {
		if (isClickEnable)
		{
			int id = int.Parse (obj.transform.parent.name);
			PetEggNode one = petEggManager.GetPetEgg (id + "");
            if (one.is1HatchEnd == 1)
            {
                // Split("_"[0]) splits on the underscore character: part 0 is the model id and
                // part 1 the type. Only type "0" is checked against the cache.
                string[] eggModelIdStr = one.egg2ModelId.Split("_"[0]);
                string eggModelId = eggModelIdStr[0];
                string eggModelType = eggModelIdStr[1];
                if (eggModelType == "0" && !Caching.IsVersionCached ("http://center.aldenia.example/u3d/" + eggModelId + ".unity3d", one.petVersion))
                {
                    UIManager.self.itemTipUI.showLoadTips(one.egg2ModelId, one.petVersion);
                    GameObject loader = new GameObject ();
                    loader.AddComponent<NetLoader> ();
                    loader.GetComponent<NetLoader> ().loadNotHaveModel (one.egg2ModelId, one.petVersion);
                    return;
                }
            }
            if (one.is2HatchEnd == 1)
            {
                string[] modelIdStr = one.petModelId.Split("_"[0]);
                string petModelId = modelIdStr[0];
                string petModelType = modelIdStr[1];
                if (petModelType == "0" && !Caching.IsVersionCached("http://center.aldenia.example/u3d/" + petModelId + ".unity3d", one.petVersion))
                {
                    UIManager.self.itemTipUI.showLoadTips(one.petModelId, one.petVersion);
                    GameObject loader = new GameObject();
                    loader.AddComponent<NetLoader>();
                    loader.GetComponent<NetLoader>().loadNotHaveModel(one.petModelId, one.petVersion);
                    return;
                }
            }
				
			// Once the models are available, marks that an egg is hatching, plays music, records
			// the hatch and empties the progress bar.
			petEggManager.isHaveEggHatch = true;
            PetEggMusicManager.self.PlayHatchMusic();
			petEggManager.Hatched (id + "");
			obj.transform.parent.GetComponent<PetEggUIListItem> ().Refresh (false);
            obj.transform.parent.FindChild("bar").GetComponent<UISprite>().fillAmount = 0;
            // Remembers the item so the load callbacks know where to parent the model.
            curSelectTrans = obj.transform.parent;
           
            StartCoroutine(DeEggAndCrRole(obj.transform.parent,id));
        }
    }

    /// <summary>
    /// Spends one apple to raise the level while level is below maxLevel, or opens food shop page 1
    /// when there are no apples. The feed effect plays even at max level, but no apple is spent
    /// then.
    /// </summary>
    void UpGrade(GameObject obj)
    {
        if (isClickEnable)
        {
            if (ItemDropMgr.GetFoodApple() > 0)
            {
                StartCoroutine(FeedEffect(obj.transform.parent));
                int id = int.Parse(obj.transform.parent.name);
                if (petEggManager.GetPetEgg(id + "").maxLevel > petEggManager.GetPetEgg(id + "").level)
                {
                    ItemDropMgr.SetFoodApple(ItemDropMgr.GetFoodApple() - 1);
                    appleLabel.text = ItemDropMgr.GetFoodApple() + "";
                    petEggManager.UpLevel(id + "");
                    obj.transform.parent.GetComponent<PetEggUIListItem>().Refresh(false);
                    // When the apples used match the amount this upgrade needs, the level-up is
                    // completed and the upgrade effect is shown.
                    if (petEggManager.GetPetEgg(id + "").upGradeAppleUsed == petEggManager.GetPetEgg(id + "").upGradeApple)
                    {

                        petEggManager.UpLeveled(id + "",1);
                        obj.transform.parent.GetComponent<PetEggUIListItem>().Refresh(false);
                        StartCoroutine(SetUpGradeEffect(obj.transform.parent));
                    }
                }
            }
            else
            {
                UIManager.self.petFoodShopUI.show(1);
            }
        }
    }

    /// <summary>
    /// Blocks clicks for two seconds while the item's UpGradeEffect child animates.
    /// </summary>
    IEnumerator SetUpGradeEffect(Transform transform)
    {
        isClickEnable = false;
        transform.FindChild("UpGradeEffect").gameObject.SetActive(true);
        transform.FindChild("UpGradeEffect").animation.Play();
        yield return new WaitForSeconds(2.0f);
        transform.FindChild("UpGradeEffect").gameObject.SetActive(false);
        isClickEnable = true;
    }

    /// <summary>
    /// NetLoader callback for the second-stage egg. It removes the closed egg found by the name
    /// "biHeDan" + egg id + "(Clone)" and attaches the new model to the selected item at a fixed
    /// pose and scale 6.
    /// </summary>
    public void onGotEgg2Model(string id, GameObject obj)
    {
        GameObject closedEgg = GameObject.Find("biHeDan" +curLoadPetModelId+ "(Clone)");
        if (closedEgg)
        {
            closedEgg.animation.Stop();
            Destroy(closedEgg);
        }
        showModels.Add(obj);
        obj.transform.parent = curSelectTrans;
        obj.transform.localPosition = new Vector3(-198.755f, 803.9f, -321.0138f);
        obj.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
        obj.transform.localScale = new Vector3(6, 6, 6);
        StartCoroutine(doOnGotEgg2ModelAni(obj.transform));
        // Starts loading the same egg's pet model right away.
        loadEgg2NextModel();
    }

    /// <summary>
    /// Blocks paging, tweens the model to a world position over 1 second with a flash particle, and
    /// plays BreakEgg after 1 second. After 2 more seconds it tweens the model back to its local
    /// pose and re-enables input.
    /// </summary>
    IEnumerator doOnGotEgg2ModelAni(Transform curModelTrans)
    {
        isMoveable = false;
        iTween.MoveTo(curModelTrans.gameObject,
            iTween.Hash("position", new Vector3(-0.02700504f, -0.1335196f, -0.4962146f), "time", 1,"isLocal",false));

        GameObject daShanGuang = PetEggParticleManager.self.CreateDaShanGuang();
        daShanGuang.particleSystem.Play();
        daShanGuang.transform.parent = transform;
        daShanGuang.transform.localPosition = new Vector3(-10, 631.5f, -700f);
        yield return new WaitForSeconds(1.0f);
        curModelTrans.animation.Play("BreakEgg");
        yield return new WaitForSeconds(2.0f);
        iTween.MoveTo(curModelTrans.gameObject,
            iTween.Hash("position", new Vector3(-198.755f, 803.9f, -321.0138f), "time", 1, "isLocal", true));
        isClickEnable = true;
        isMoveable = true;
    }

    /// <summary>
    /// Loads the final pet model for curLoadPetModelId. onGotNextModel destroys the returned
    /// instance, so it is never shown.
    /// </summary>
    void loadEgg2NextModel()
    {
        if (curLoadPetModelId == 0)
        {
            return;
        }
        PetEggNode node = PetEggManager.GetInstance().GetPetEgg(curLoadPetModelId + "");
        GameObject loader = new GameObject();
        loader.AddComponent<NetLoader>();
        loader.GetComponent<NetLoader>().getModel(node.petModelId, node.petVersion, onGotNextModel);
    }

    public void onGotNextModel(string id, GameObject obj)
    {
        Destroy(obj);
    }

    /// <summary>
    /// Click input stays off until one of the reveal coroutines started by the load callbacks turns
    /// it back on.
    /// </summary>
    public IEnumerator DeEggAndCrRole(Transform tran,int i)
    {
        isClickEnable = false;
        PetEggNode one = petEggManager.GetPetEgg (i + "");
        // Before the second stage has hatched, the second-stage egg model is loaded. After it, the
        // opened egg object named "fenKaiDan" + id + "(Clone)" is animated out and back, then the
        // pet model is loaded.
        if (one.is2Hatched == 0)
        {
            curLoadPetModelId = i;
            GameObject loader = new GameObject ();
			loader.AddComponent<NetLoader> ();
			loader.GetComponent<NetLoader> ().getModel (one.egg2ModelId, one.petVersion, onGotEgg2Model);
        }
        else
        {
			Debug.Log(GameObject.Find("fenKaiDan" + i + "(Clone)").name);
            GameObject.Find("fenKaiDan" + i + "(Clone)").animation.Stop();
            iTween.MoveTo(GameObject.Find("fenKaiDan" + i + "(Clone)"),
                iTween.Hash("position", new Vector3(-0.02700504f, -0.1335196f, -0.4962146f), "time", 1, "isLocal", false));
            GameObject daShanGuang = PetEggParticleManager.self.CreateDaShanGuang();
            daShanGuang.particleSystem.Play();
            daShanGuang.transform.parent = transform;
            daShanGuang.transform.localPosition = new Vector3(-10, 631.5f, -700f);
            yield return new WaitForSeconds(1.0f);
            GameObject.Find("fenKaiDan" + i + "(Clone)").animation.Play("JumpOut");
            yield return new WaitForSeconds(2.0f);
            iTween.MoveTo(GameObject.Find("fenKaiDan" + i + "(Clone)"),
                    iTween.Hash("position", new Vector3(-198.755f, 803.9f, -321.0138f), "time", 1, "isLocal", true));
            curLoadPetModelId = i;
            GameObject loader = new GameObject ();
			loader.AddComponent<NetLoader> ();
			loader.GetComponent<NetLoader> ().getModel (one.petModelId, one.petVersion, onGotPetModel);
        }
	}

	/// <summary>
	/// NetLoader callback for the pet. It removes the opened egg and parents the pet to the
	/// selected item. Position is set in world space, while rotation and scale are local.
	/// </summary>
	public void onGotPetModel(string modelId, GameObject role)
    {
        GameObject openedEgg = GameObject.Find("fenKaiDan" + curLoadPetModelId + "(Clone)");
        if (openedEgg)
        {
            openedEgg.animation.Stop();
            Destroy(openedEgg);
        }

        showModels.Add(role);
        role.transform.parent = curSelectTrans;
		role.transform.position = new Vector3(0, 0, -1.1f);
		role.transform.localRotation = Quaternion.Euler (0f, 180f, 0f);
		role.transform.localScale = new Vector3 (6, 6, 6);
        StartCoroutine(doOnGotPetModelAni(role));
    }

    /// <summary>
    /// Plays Show1 and queues Float, then waits for the length of the Roll clip plus 0.2 seconds.
    /// It then tweens the pet into its local pose and re-enables input 1 second later.
    /// </summary>
    IEnumerator doOnGotPetModelAni(GameObject role)
    {
        isMoveable = false; 
        role.animation.Play("Show1");
        role.animation.PlayQueued("Float");
        yield return new WaitForSeconds(role.animation.GetClip("Roll").length + 0.2f);
        iTween.MoveTo(role,iTween.Hash("position", new Vector3(-180f, 857f, -500f), "time", 1,"isLocal",true));
        yield return new WaitForSeconds(1.0f);
        isClickEnable = true;
        isMoveable = true;
    }

    /// <summary>
    /// Depth-first search that tests child i, then searches inside it before moving to child i + 1.
    /// It returns the first match, or null when none is found.
    /// </summary>
    public Transform FindChildRecursively(Transform tr, string name)
    {
        for (int i = 0; i < tr.childCount; i++)
        {
            if (tr.GetChild(i).name == name)
            {
                return tr.GetChild(i);
            }
            else
            {
                Transform child = FindChildRecursively(tr.GetChild(i), name);
                if (child != null)
                    return child;
            }
        }
        return null;
    }

    /// <summary>
    /// Hides NewPetUI. If the fairy pet is hidden while FairyInfoUI is shown, it sets isClose and
    /// shows the pet again.
    /// </summary>
    void OnClose()
    {
        UIManager.self.ShowPanel(UIManager.self.NewPetUI, false);
        if (FairyManager.self.petParentTrans.gameObject.activeSelf == false && UIManager.self.FairyInfoUI.activeSelf == true)
        {
            FairyManager.self.isClose = true;
            FairyManager.self.petParentTrans.gameObject.SetActive(true);
        }
    }
}
