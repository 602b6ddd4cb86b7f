/*
 * Runs the end-of-run result panel. OnEnable hides the egg group, parks the reward slots
 * off-screen, clears their labels, refreshes the puzzle, peach and melon counts and passes this
 * panel to ItemDropMgr.OpenBox. ShowAnim fills the reward slots, starts the gold box drop tween
 * and rolls for a pet egg. Once the box has landed and onBoxDownAnimOver runs, the box opens and
 * the rewards scale out. The panel also slides in the next missions and rotates an image carousel.
 */
using UnityEngine;
using System.Collections;

public class ScoreCountPanel : MonoBehaviour,IOpenBox {
	public UILabel score;
	public UILabel distance;
	public UILabel coin;
	public UILabel award;
	
	private MissionList curMission;
	
	public static ScoreCountPanel self;
	
	public GameObject mission1;
	public GameObject mission2;
	public GameObject mission3;
	
	public GameObject goldBox;
	public GameObject[] rewards;
	public UILabel[] rewardLabels;
	
	public GameObject[] imgs;
	
	private bool allcomplete;
	public UILabel puzzlelabel;
	public UILabel peachlabel;
	public UILabel melonlabel;

	/// <summary>
	/// -1 means no egg dropped this run. curDropEgg holds the loaded egg model and is destroyed
	/// before the next drop or when the egg group closes.
	/// </summary>
	private int curDropEggId = -1;
	private GameObject curDropEgg = null;
	public GameObject petEggGroup;
	public UILabel petTipLabel;

	void Awake()
	{
		self = this;
	}
	
	/// <summary>
	/// Closes this panel through OnMenu first, then opens the pet UI on the page of the dropped
	/// egg. DontRequireReceiver avoids an error if nothing handles showPageById.
	/// </summary>
	private void OnOpenEggClick()
	{
		OnMenu ();
		CancelInvoke ();

		UIManager.self.ShowPanel (UIManager.self.NewPetUI, true);
		UIManager.self.NewPetUI.SendMessage ("showPageById", curDropEggId, SendMessageOptions.DontRequireReceiver);
	}

	private void OnCloseEggGroup()
	{
		if (curDropEgg)
			Destroy (curDropEgg);

		curDropEgg = null;
		petEggGroup.SetActive (false);
	}

	private void onRankClick()
	{
		SDKLinkUIManager.instance.showRank ();
	}

	/// <summary>
	/// Lets onBoxDownAnimOver start the opening animation only once per ShowAnim, because
	/// openAnimOver clears it.
	/// </summary>
	private bool isBoxDown = true;
	/// <summary>
	/// Each iconArr entry is {itemType, count}, and rewards and rewardLabels must have at least
	/// iconArr.Length slots. The resource id is itemType + 1. For example, {8, 350} gives "9", and
	/// 350 falls in [300, 500), so it becomes "9_2": slot i loads reward/reward_9_2 and shows
	/// "x350". Type 12 becomes "13_" plus the SDK's dropActId. tipArr is not read.
	/// </summary>
	public void ShowAnim(int[][] iconArr,string[] tipArr)
	{
		setLabelValues();
		goldBox.SetActive(true);
		isBoxDown = true;
		goldBox.GetComponent<TweenPosition>().Reset();
		goldBox.GetComponent<TweenPosition>().enabled = true;
		
		int[] items  = null;
		rewardCount = 3;
		
		// showReward lays out the slots from this count.
		rewardCount = iconArr.Length;
		
		for(int i=0;i<iconArr.Length;i++)
		{
			items = iconArr[i];
			string itemId = (items[0] + 1)+"";
			if(itemId=="9")
			{
				if(items[1]<300)
				{
					itemId += "_1";
				}
				else if(items[1]>=300 && items[1] < 500)
				{
					itemId += "_2";
				}
				else
				{
					itemId += "_3";
				}
			}else if(itemId=="13")
			{
				itemId = itemId + "_"+PlatformSDKManager.instance.aldeniaSdk.dropActId;
			}
			
			rewards[i].GetComponent<ItemTipProperty>().type = items[0];
			// StartCoroutine by name passes a single argument, so the slot index and the resource
			// name are packed together as "i|name".
			StartCoroutine("loadRewardImg",i+"|reward_"+itemId);
			rewardLabels[i].text = "x"+items[1];
		}
		
		dropEgg();
	}

	/// <summary>
	/// PetEggManager returns -1 when no egg drops, and then nothing else happens. Otherwise the egg
	/// is recorded as got, and a fresh GameObject with a NetLoader fetches its first model. The
	/// model arrives later in onGotEgg1Model.
	/// </summary>
	private void dropEgg()
	{
		if (curDropEgg != null) 
		{
			GameObject.Destroy(curDropEgg);
			curDropEgg = null;
		}

		int result = PetEggManager.GetInstance ().dropPetEgg ();
		curDropEggId = result;
		if (curDropEggId != -1) {
			PetEggManager.GetInstance ().onGotPetEgg (curDropEggId);

			PetEggNode node = PetEggManager.GetInstance ().GetPetEgg (curDropEggId + "");
			Debug.Log ("DropEgg,id:" + result);
			GameObject obj = new GameObject ();
			obj.AddComponent<NetLoader> ();
			obj.GetComponent<NetLoader> ().getModel (node.egg1ModelId, node.petVersion, onGotEgg1Model);
		} 
	}

	/// <summary>
	/// Parents the loaded model under petEggGroup with a fixed rotation, scale and layer. It starts
	/// at y 800 and tweens down to y -40 over 0.3 s. The second egg model is then requested, and
	/// onGotNextModel destroys it as soon as it arrives, so it is never shown.
	/// </summary>
	public void onGotEgg1Model(string modelId, GameObject obj)
	{
		PetEggNode node = PetEggManager.GetInstance ().GetPetEgg (curDropEggId + "");
		petTipLabel.text = "恭喜你获得[ff0000]" + node.name + "[-]宠物蛋!";
		petEggGroup.SetActive (true);
		curDropEgg = obj;
		curDropEgg.transform.parent = petEggGroup.transform;
		curDropEgg.transform.localEulerAngles = Vector3.zero;
		curDropEgg.transform.localScale = new Vector3 (5, 5, 5);
		curDropEgg.layer = 10;
		curDropEgg.transform.localPosition = new Vector3 (0, 800, -130);

		TweenPosition.Begin (curDropEgg, 0.3f, new Vector3 (0, -40, -130));

		if (curDropEggId == -1) {
			return;
		}

		GameObject objNext = new GameObject ();
		objNext.AddComponent<NetLoader> ();
		objNext.GetComponent<NetLoader> ().getModel (node.egg2ModelId, node.petVersion, onGotNextModel);
	}

	public void onGotNextModel(string id, GameObject obj)
	{
		Destroy (obj);
	}
	public void SendCardToServer()
	{
		PlatformSDKManager.instance.aldeniaSdk.getPuzzlePieceData();
	}
	private void onBoxDownAnimOver()
	{
		if(!isBoxDown)
		{
			return;
		}
		Debug.Log("onBoxDownAnimOver");
		StartCoroutine("openBoxAnim");
	}
	
	/// <summary>
	/// Waits the full length of the "tanchu" clip before revealing the rewards.
	/// </summary>
	private IEnumerator openBoxAnim()
	{
		goldBox.animation.Play("tanchu");
		yield return new WaitForSeconds(goldBox.animation["tanchu"].length);
		
		openAnimOver();
	}
	
	private void openAnimOver()
	{
		Debug.Log("AnimationOver.ShowReward.");
		isBoxDown = false;
		
		StartCoroutine("showReward");
	}
	
	/// <summary>
	/// Stays at 2 until ShowAnim sets it from the drop list.
	/// </summary>
	private int rewardCount = 2;
	/// <summary>
	/// With two rewards, slot 0 goes to x +145 and slot 1 to x -145. With any other count, slot 0
	/// stays centred while slots 1 and 2 go to +220 and -220. Every slot scales up over 0.3 s, and
	/// the gold box is hidden after 0.1 s.
	/// </summary>
	private IEnumerator showReward()
	{
		for(int i=0;i<rewardCount;i++)
		{
			rewards[i].transform.localScale = new Vector3(0.01f,0.01f,0.01f);
			rewards[i].transform.localPosition = Vector3.zero;
		}

		for(int i=0;i<rewardCount;i++)
		{
			TweenScale.Begin(rewards[i],0.3f,new Vector3(22f,0.72f,23f));
			if(rewardCount==2)
			{
				TweenPosition.Begin(rewards[i],0.3f,new Vector3((i==0?1:-1)*145,0f,0f));
			}else
			{
				if(i!=0)
				{
					TweenPosition.Begin(rewards[i],0.3f,new Vector3((i==1?1:-1)*220,0f,0f));
				}
			}
			
			rewards[i].transform.localScale = new Vector3(0.01f,0.01f,0.01f);
			rewards[i].transform.localPosition = Vector3.zero;
		}
		
		yield return new WaitForSeconds(0.1f);
		
		goldBox.SetActive(false);
	}
	
	void Start () {
	}

	void OnUpgrade()
	{
		UIManager.self.ShowPanel(UIManager.self.UpgradeUI, true);
	}
	
	void onDetailClick()
	{
		UIManager.self.ShowPanel(UIManager.self.PuzzleUI, true);
	}
	
	public void UpdatePlayerData()
	{
	}

	/// <summary>
	/// Runs each time the panel is shown. It reports one played game, then hides slots at x 2000
	/// and clears their labels so old results do not appear before ShowAnim fills them.
	/// </summary>
	void OnEnable()
	{
		petEggGroup.SetActive (false);

		PetEggManager.GetInstance ().playedOnceGame ();

		for(int i=0;i<rewards.Length;i++)
		{
			rewards[i].transform.localPosition = new Vector3(2000,0f,0f);
		}
		
		for(int i=0;i<rewardLabels.Length;i++)
		{
			rewardLabels[i].text = string.Empty;
		}
		
		setLabelValues();
		getDropItems();
	}
	
	private void getDropItems()
	{
		ItemDropMgr.OpenBox(this);
	}
	
	private void loadRewardImgs()
	{
		for(int i=0;i<rewardCount;i++)
		{
			
		}
	}
	
	/// <summary>
	/// Splits "index|name" on '|' and puts Resources "reward/name" on that slot's material.
	/// Resources.Load returns null for a missing resource, so the texture is then null.
	/// </summary>
	private IEnumerator loadRewardImg(string data)
	{
		string[] dataArr = data.Split("|"[0]);
		rewards[int.Parse(dataArr[0])].renderer.material.mainTexture = Resources.Load("reward/"+dataArr[1]) as Texture;
		yield return 1;
	}
	
	void OnClose()
	{
		OnMenu ();
	}
	
	private void setLabelValues()
	{
		puzzlelabel.text = getCardCount()+"";
		peachlabel.text = ItemDropMgr.GetPeach()+"";
		melonlabel.text = ItemDropMgr.GetMelon()+"";
	}
	
	/// <summary>
	/// Counts the cells of the 4x4 card grid whose count is above zero. The result is how many
	/// distinct pieces are owned, from 0 to 16, not their total quantity.
	/// </summary>
	private int getCardCount()
	{
		int count = 0;
		for(int i=0;i<4;i++)
		{
			for(int j=0;j<4;j++)
			{
				if(ItemDropMgr.GetCard(i,j) > 0)
				{
					count ++;
				}
			}
		}
		
		return count;
	}
	
	IEnumerator ShowAwardPuzzle()
	{
		yield return new WaitForSeconds (1f);

		PuzzleManager.self.ShowAwardPuzzle ();
	}
	
	/// <summary>
	/// Sets the row's detail text and icon sprite. An incomplete mission sets allcomplete to false;
	/// a complete one leaves allcomplete unchanged.
	/// </summary>
	void UpdateMissionInfo( GameObject missionUI , int id)
	{
		missionUI.transform.FindChild ("detail").GetComponent<UILabel> ().text = curMission.missions [id].detail;
		UISprite sprite = missionUI.transform.FindChild ("icon").GetComponent<UISprite> ();
		if (curMission.missions [id].isComplete) 
		{
			sprite.spriteName = "7";
		}
		else
		{
			allcomplete = false;
			sprite.spriteName = "6";
		}
	}
	
	IEnumerator GetAward()
	{
		Debug.Log ("Get Award");
		yield return new WaitForSeconds (2f);

		award.text = string.Empty;

		StartCoroutine ("ChangeMission");
	}
	
	/// <summary>
	/// Advances MissionManager first so curMission already holds the new missions. The three rows
	/// slide out left, 0.5 s apart. Each row then gets its new text while off-screen, jumps to the
	/// right of the screen and slides in to x -150. The award text is written last.
	/// </summary>
	IEnumerator ChangeMission()
	{
		MissionManager.self.GotoNextMission ();
		
		curMission = MissionManager.self.curMission;
		
		TweenPosition.Begin (mission1, 0.6f, new Vector3 (-Screen.width - 200, mission1.transform.localPosition.y, 0));
		
		yield return new WaitForSeconds(0.5f);
		
		TweenPosition.Begin (mission2, 0.6f, new Vector3 (-Screen.width - 200, mission2.transform.localPosition.y, 0));
		
		yield return new WaitForSeconds(0.5f);
		
		TweenPosition.Begin (mission3, 0.6f, new Vector3 (-Screen.width - 200, mission3.transform.localPosition.y, 0));
		
		yield return new WaitForSeconds(0.5f);
		
		UpdateMissionInfo (mission1, 0);
		
		mission1.transform.localPosition = new Vector3 (Screen.width + 200, mission1.transform.localPosition.y, 0);
		TweenPosition.Begin (mission1, 0.6f, new Vector3 (-150, mission1.transform.localPosition.y, 0));
		
		yield return new WaitForSeconds(0.5f);
		
		UpdateMissionInfo (mission2, 1);
		
		mission2.transform.localPosition = new Vector3 (Screen.width + 200, mission2.transform.localPosition.y, 0);
		TweenPosition.Begin (mission2, 0.6f, new Vector3 (-150, mission2.transform.localPosition.y, 0));
		
		yield return new WaitForSeconds(0.5f);
		
		UpdateMissionInfo (mission3, 2);
		
		mission3.transform.localPosition = new Vector3 (Screen.width + 200, mission3.transform.localPosition.y, 0);
		TweenPosition.Begin (mission3, 0.6f, new Vector3 (-150, mission3.transform.localPosition.y, 0));
		
		yield return new WaitForSeconds(0.5f);

		award.text = "奖励:" + curMission.awardDetail;
	}
	
	/// <summary>
	/// Hides this panel, returns the game to the menu and cancels any pending Invoke calls on this
	/// behaviour.
	/// </summary>
	void OnMenu()
	{
		UIManager.self.ShowPanel(UIManager.self.ScoreCountUI, false);
		GameManager.self.OnMenu ();
		CancelInvoke ();
	}

	void ShowRoleUI(int roleId)
	{
		RoleUI.self.curRoleId = roleId;
		GameManager.self.OnMenu ();
		UIManager.self.MainUI.SendMessage ("OnShop");
	}
	
	/// <summary>
	/// Like OnMenu, but it also sets RoleUI's role to RoleManager.GetNextLockId and opens the shop
	/// from the main UI.
	/// </summary>
	void OnRestart()
	{
		UIManager.self.ShowPanel(UIManager.self.ScoreCountUI, false);
		GameManager.self.OnMenu ();
		UIManager.self.RoleUI.GetComponent<RoleUI>().curRoleId = RoleManager.self.GetNextLockId ();
		UIManager.self.MainUI.SendMessage ("OnShop");
		CancelInvoke ();
	}
	
	/// <summary>
	/// Carousel state: curImg is -1 before the first step, and formRight records the direction of
	/// the last step for changeImg.
	/// </summary>
	int lastImg = -1;
	int curImg = -1;
	private bool formRight = true;

	/// <summary>
	/// Wraps from the last index back to 0. It does nothing while the panel is inactive.
	/// </summary>
	void next()
	{
		if(!this.gameObject.activeInHierarchy)
		{
			return;
		}

		lastImg = curImg;

		curImg ++;
		if(curImg >= imgs.Length)
		{
			curImg = 0;
		}
		formRight = true;
		changeImg();
	}

	void last()
	{
		if(!this.gameObject.activeInHierarchy)
		{
			return;
		}

		lastImg = curImg;

		curImg --;
		if(curImg < 0)
		{
			curImg = imgs.Length-1;
		}
		formRight = false;
		changeImg();
	}

	/// <summary>
	/// The first five images (|i-2| &lt;= 2, so i 0 to 4) tween to x = 200*(i-2)*(1.2*i): i=1 gives
	/// -240, i=3 gives 720 and i=4 gives 1920. Images past index 4 go to twice the screen width.
	/// The array is rotated after the positions are set. Forward, each image moves one slot left
	/// and the first wraps to the end. Backward, the last image moves to the front.
	/// </summary>
	private void changeImg()
	{
		if(curImg < 0 || curImg > imgs.Length)
		{
			return;
		}

		Vector3 offset = new Vector3(200,0,0);
		
		GameObject temp = null;
		for(int i=0;i<imgs.Length;i++)
		{
			if(Mathf.Abs(i - 2)<=2)
			{
				TweenPosition.Begin(imgs[i],0.3f,offset * (i-2) * (i*1.2f));
			}else
			{
				imgs[i].transform.localPosition = new Vector3(Screen.width*2,0,0);
			}

			if(temp == null)
			{
				temp = imgs[i];
			}
			
			if(formRight && i < imgs.Length - 1)
			{
				imgs[i] = imgs[i+1];
			}else if(formRight)
			{
				imgs[i] = temp;
			}
		}
		if(!formRight)
		{
			temp = imgs[imgs.Length - 1];
			// Array.Copy handles the overlapping source and target, shifting every image one slot
			// right.
			System.Array.Copy(imgs, 0, imgs, 1, imgs.Length - 1);
			imgs[0] = temp;
		}
	}
	
	/// <summary>
	/// Loads scoreCount/1 to scoreCount/6 with one frame between loads. imgs may hold at most six
	/// entries, the length of imgPath.
	/// </summary>
	private IEnumerator loadImgs()
	{
		string[] imgPath = new string[]{"1","2","3","4","5","6"};
		for(int i=0;i<imgs.Length;i++)
		{
			Texture texture = Resources.Load("scoreCount/"+imgPath[i]) as Texture;
			yield return 1;
			imgs[i].renderer.material.mainTexture = texture;
		}
	}
}
