/*
 * Tracks prop counts, upgrade levels and the active timed effects: helmet, double coin, magnet and
 * flyer. Several counts persist in PlayerPrefs as MD5Code-encoded strings through static
 * properties, and levels persist as plain ints. Update ticks the timers only while the game is
 * Running. The helmet has its own timer. Double coin, magnet and flyer share propTimer, so each
 * Start method stops the other two first.
 */
using UnityEngine;

public class PropManager : MonoBehaviour {
	/// <summary>
	/// Assigned in Awake and used by other components as the single instance.
	/// </summary>
	public static PropManager self;

	public bool isMagnet;//是否处于磁铁状态
	public int magnetLevel = 0;
	public bool isDoubleCoin;
	public int doubleCoinLevel = 0;
	public bool isPlaytimeDoubleCoin = false;
	public bool isShield;//是否处于护盾状态
	public bool isFlyer;//是否处于飞行状态
	public int flyerLevel = 0;
	public int startflyerLevel = 0;
	public bool isHelmet; //是否在使用 头盔

	public int rescusiveNum; 	//复活时候道具

	/// <summary>
	/// These static counts cache the persisted values. The property getters overwrite them with
	/// what PlayerPrefs holds.
	/// </summary>
	public static int helmetNum=0; //头盔

	private int  flyerNum=0; //飞行
	public static int startFlyerNum; //初始飞行
	
	private int  usedHelmetNum=0; //已经使用过几次
	private float helmetTimer; //头盔倒计时
	/// <summary>
	/// Shared by double coin, magnet and flyer, so it is reset to 0 whenever any of them starts or
	/// stops.
	/// </summary>
	private float propTimer; //道具倒计时

	public GameObject helmetParticle; //头盔的粒子

	public static int magnetNum=0;
	public static int doubleCoinNum=0;
	public static int playtimeDoubleCoinNum=0;
	public static int shieldNum=0;


//道具所持最大上限
	public static int MaxPropLevel=5;
	public static float MaxHelmetTime=30;
	public static float MaxMagnetTime=10;
	public static float MaxDoublecoinTime=10;
	public static float MaxFlyerTime=5;
	public static float MaxStartFlyerTime=5;


	void Awake(){
		self = this;
		ReadData();
		
	}

	/// <summary>
	/// Loads helmet, magnet, start-flyer and playtime double-coin counts through their property
	/// getters, plus the four upgrade levels. doubleCoinNum is not loaded here.
	/// </summary>
	void ReadData(){
		helmetNum=HelmetNum;
		magnetNum =MagnetNum;
		startFlyerNum=StartFlyerNum;
		playtimeDoubleCoinNum=PlaytimeDoubleCoinNum;
		magnetLevel=PlayerPrefs.GetInt("magnetLevel",magnetLevel);
		doubleCoinLevel=PlayerPrefs.GetInt("doubleCoinLevel",doubleCoinLevel);
		flyerLevel=PlayerPrefs.GetInt("flyerLevel",flyerLevel);
		startflyerLevel=PlayerPrefs.GetInt("startflyerLevel",startflyerLevel);
	}



	/// <summary>
	/// The setter writes the static field and stores the encoded string. The getter decodes the
	/// stored string, refreshes the field and returns it, defaulting to 0 when nothing is stored. A
	/// compound assignment such as MagnetNum += 1 therefore reads the stored value before writing.
	/// </summary>
	public static int MagnetNum{
		set{
			magnetNum = value;
			
			PlayerPrefs.SetString("magnetNumReg", MD5Code.Encode(magnetNum.ToString()));
		}
		
		get{
			magnetNum = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("magnetNumReg", MD5Code.Encode("0"))));
			return magnetNum;
		}
	}
	public static int HelmetNum{
		set{
			helmetNum = value;
			
			PlayerPrefs.SetString("helmetNumReg", MD5Code.Encode(helmetNum.ToString()));
		}
		
		get{
			helmetNum = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("helmetNumReg", MD5Code.Encode("0"))));
			return helmetNum;
		}
	}
	public static int StartFlyerNum{
		set{
			startFlyerNum = value;
			
			PlayerPrefs.SetString("startFlyerNumReg", MD5Code.Encode(startFlyerNum.ToString()));
		}
		
		get{
			// Unlike the other counts, this one defaults to 1 when nothing is stored.
			startFlyerNum = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("startFlyerNumReg", MD5Code.Encode("1"))));
			return startFlyerNum;
		}
	}

	public static int DoubleCoinNum{
		set{
			doubleCoinNum = value;
			PlayerPrefs.SetString("doubleCoinNumReg", MD5Code.Encode(doubleCoinNum.ToString()));
		}
		
		get{
			doubleCoinNum = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("doubleCoinNumReg", MD5Code.Encode("0"))));
			return doubleCoinNum;
		}
	}
	
	public static int PlaytimeDoubleCoinNum{
		set{
			playtimeDoubleCoinNum = value;
			PlayerPrefs.SetString("playtimeDoubleCoinNumReg", MD5Code.Encode(playtimeDoubleCoinNum.ToString()));
		}
		
		get{
			playtimeDoubleCoinNum = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("playtimeDoubleCoinNumReg", MD5Code.Encode("0"))));
			return playtimeDoubleCoinNum;
		}
	}	

	void Start () {
	}

	void Reset(){
		// Clears in-run counters and effect flags. helmetNum, magnetNum and the levels are left as
		// they are.
		flyerNum=shieldNum=doubleCoinNum=usedHelmetNum=0;

		isMagnet=false;
		isDoubleCoin=false;
		isShield=false;
		isFlyer=false;
		isPlaytimeDoubleCoin=false;
	}

	public GameObject getSkill(string type){
		return null;
 	
	}

	//itemId
	public int GetPropNum(int itemid){
		// Returns cached fields without re-reading PlayerPrefs, unlike the PropType overload. Ids
		// outside 2..5 return 0.
		switch (itemid)
		{
		case 2:
			return magnetNum;
		case 3:
			return doubleCoinNum;
		case 4:
			return flyerNum;
		case 5:
			return shieldNum;
		default:
			return 0;
		}
	}

//PropType
	public int GetPropNum(PropType type){
		switch (type)
		{
		case PropType.Helmet:
			return HelmetNum;
		case PropType.Magnet:
			return MagnetNum;
		case PropType.DoubleCoin:
			return DoubleCoinNum;
		case PropType.Flyer:
			return flyerNum;
		case PropType.Shield:
			return shieldNum;
		case PropType.StartFlyer:
				return StartFlyerNum;
		case PropType.PlayTimeDoubleCoin://倒计时剩余次数
				return PlaytimeDoubleCoinNum;
		default:
				return 0;
		}
	}
	//ItemType
	public int GetPropNum(ItemType type){
		switch (type)
		{
		case ItemType.Magnet:
			return MagnetNum;
		case ItemType.DoubleCoin:
			return DoubleCoinNum;
		case ItemType.StartFlyer:
				return StartFlyerNum;
		case ItemType.FlyerItem:
				return flyerNum;
		default:
			return 0;
		}
	}
	
	/// <summary>
	/// Helmet, magnet, double coin, start flyer and playtime double coin go through their
	/// properties and are persisted. Flyer, shield and the revive count change only in memory.
	/// </summary>
	public void AddPropNum(PropType type,int num){

		switch (type)
		{
		case PropType.Helmet:
			HelmetNum+=num;
			break;
		case PropType.Magnet:
			MagnetNum+=num;
			break;
		case PropType.DoubleCoin:
			DoubleCoinNum+=num;
			break;
		case PropType.Flyer:
			flyerNum+=num;
			break;
		case PropType.Shield:
			shieldNum+=num;
			break;
		case PropType.StartFlyer:
			StartFlyerNum+=num;
			break;
		case PropType.PlayTimeDoubleCoin://倒计时剩余次数
			PlaytimeDoubleCoinNum+=num;
			break;
		case PropType.Rescusive:
			rescusiveNum+=num;
			break;

		}
	}



	/// <summary>
	/// Raised when a Prop pickup touches the player. It bumps the cached count without persisting
	/// it, then starts the effect; a shield only sets its flag. Other types do nothing here.
	/// </summary>
	public void GetProp(PropType type){
		
		switch (type)
		{

		case PropType.Magnet:
			magnetNum++;
			StartMagnet();
			break;
		case PropType.DoubleCoin:
			doubleCoinNum++;
			StartDoubleCoin();
			Debug.Log("Get Prop Double Coin!!!!");
			break;
		case PropType.Shield:
			shieldNum++;
			isShield=true;
			break;
		case PropType.Flyer:
			flyerNum++;
			StartFlyer();
			break;
		}
	}

	/// <summary>
	/// Same counting as GetProp, but no effect is started.
	/// </summary>
	public void CollectProp(PropType type){
		
		switch (type)
		{
			
		case PropType.Magnet:
			magnetNum++;
			break;
		case PropType.DoubleCoin:
			doubleCoinNum++;
			break;
		case PropType.Shield:
			shieldNum++;
			break;
		case PropType.Flyer:
			flyerNum++;
			break;
		}
	}

	
	void  Update() {
		if(Master.gameState==GameState.Running){
			//头盔计时器
			if(isHelmet){
				
				// The particle is re-enabled each Running frame while either this helmet or the
				// fairy helmet is active.
				if(!helmetParticle.activeSelf){
						helmetParticle.SetActive(true);
				}
				
				
				helmetTimer += Time.deltaTime;
				if(helmetTimer > GetHelmetTime()){
					StopHelmet();
				}
			}
			if(FairyManager.self.isFairyHelmet){
				if(!helmetParticle.activeSelf){
					helmetParticle.SetActive(true);
				}
			}
			
			if(isDoubleCoin){
				propTimer += Time.deltaTime;
				// propTimer is compared with the duration of whichever effect GetPropTime chooses
				// first, with double coin checked before magnet and flyer.
				if(propTimer >  GetPropTime()){
					StopDoubleCoin();
				}
			}



			if(isMagnet){
				propTimer += Time.deltaTime;
				if(propTimer >  GetPropTime()){
					StopMagnet();
				}
				
			}

			if(isFlyer){
				
				propTimer += Time.deltaTime;
				if(propTimer >  GetPropTime()){
					StopFlyer();
				}
				
			}
		
		}
	}

	/// <summary>
	/// Starts from a factor of 1, adds 0.3 for role 5 and adds the role's life bonus. For example,
	/// role 5 with 5 lives gives (1+0.3+1)*30 = 69 seconds.
	/// </summary>
	public float GetHelmetTime(){
		float time = 1;
		if(RoleManager.self.roleId == 5){
			time += 0.3f;
		}
		time +=  RoleManager.self.GetCoinAdd();
		return MaxHelmetTime*time ;
	}
	
	public float GetHelmetProgress(){
		return helmetTimer/GetHelmetTime();
	}

	//使用护身符
	public bool UseSafeHelmet(){
		if(helmetNum>0){
			HelmetNum--;
			usedHelmetNum++;
			isHelmet=true;
			PlayerData.self.UseItem(ItemType.Helmet,1);

			AchievementManager.self.useItem();
			return true;
			
			
		}else{
			Master.preGameState=Master.gameState;
			Master.gameState=GameState.Pause;
			UIManager.self.ShowPanel(UIManager.self.PropUI,true);
		}
		
		return false;
	}
	
	/// <summary>
	/// When both helmets are on, only this manager's helmet is cleared. The fairy helmet remains
	/// and Update turns its particle back on the next Running frame.
	/// </summary>
	public void DestroyHelmet(){
		if(!self.isHelmet&&!FairyManager.self.isFairyHelmet){
			
		}else if(self.isHelmet&&!FairyManager.self.isFairyHelmet){
			isHelmet=false;
			
			helmetParticle.SetActive(false);
			helmetTimer = 0;
		}else if(!self.isHelmet&&FairyManager.self.isFairyHelmet){
			FairyManager.self.isFairyHelmet=false;
			helmetParticle.SetActive(false);
		}else if(self.isHelmet&&FairyManager.self.isFairyHelmet){
			isHelmet=false;
			
			helmetParticle.SetActive(false);
			helmetTimer = 0;
		}
	}
	
	public int GetHelmetUsed(){
		return usedHelmetNum;
	}

	public void BuyHelmet(){
		// Changes only the cached field. The next HelmetNum read replaces it with the stored
		// count.
		helmetNum+=5;
	}

	public void StartMagnet() {
		// The other two effects are stopped first because all three share propTimer.
		StopDoubleCoin();
		StopFlyer();
		
		propTimer = 0;
		isMagnet=true;
	}

	public void StopMagnet() {
		
		propTimer = 0;
		isMagnet = false;
		
		GameRunUI.self.HidePropProgress();
		
		PlayerControl.self.StopMagnet();
	}

	public float GetpropPercent(){
	
		// Fraction of time remaining. For example, a 10-second effect at propTimer 2.5 gives 0.75.
		return (GetPropTime()-propTimer)/(GetPropTime());
	}

	/// <summary>
	/// Double coin takes priority, then magnet, then flyer. For example, magnet as role 4 with 4
	/// lives gives (1+0.3+0.3)*10 = 16 seconds. Flyer adds its level instead, so level 3 gives 8
	/// seconds. It returns 0 when no effect is active.
	/// </summary>
	public float GetPropTime(){

		float time = 1;
		if(isDoubleCoin){
			time += RoleManager.self.GetCoinAdd();
			return MaxDoublecoinTime *time;
		}
		if(isMagnet){
			if(RoleManager.self.roleId == 4){
				time += 0.3f;
			}
			time += RoleManager.self.GetCoinAdd();
			return MaxMagnetTime*time;
		}
		if(isFlyer){
			return MaxFlyerTime+flyerLevel;
		}
		return 0;
	}

	//初始的路障飞行
	public float GetStartFlyerTime(){
		return 6;
	}
	
	public void StartDoubleCoin() {
		StopMagnet();
		StopFlyer();
		GameRunUI.self.ShowPropProgress(PropType.DoubleCoin);
		
		isDoubleCoin=true;
		propTimer = 0;
	}
	
	public void StopDoubleCoin() {
		
		isDoubleCoin=false;
		propTimer = 0;
		GameRunUI.self.HidePropProgress();
		
	}
	
	public void StartPlayTimeDoubleCoin(){
		isPlaytimeDoubleCoin=true;
	}
	
	public void StartFlyer() {
		StopMagnet();
		StopDoubleCoin();
		
		GameRunUI.self.ShowPropProgress(PropType.Flyer);
		
		// Restates the flags after the Stop calls so only the flyer is active.
		isFlyer=true;
		isDoubleCoin=false;
		isMagnet=false;
		propTimer = 0;
	}
	
	public void StopFlyer() {
		
		isFlyer=false;
		propTimer = 0;
		GameRunUI.self.HidePropProgress();
		
	}


	public void StopHelmet(){
		helmetParticle.SetActive(false);
		isHelmet=false;
		helmetTimer = 0;
	}

	//升级 MaxPropLevel
	public bool CanUpProp(PropType type){
		switch (type)
		{
		case PropType.Magnet:
			return magnetLevel<MaxPropLevel;
		case PropType.DoubleCoin:
			return doubleCoinLevel<MaxPropLevel;
		case PropType.Flyer:
			return flyerLevel<MaxPropLevel;
		case PropType.StartFlyer:
			return startflyerLevel<MaxPropLevel;
		default:
			break;
		}
		return false;
	}

	/// <summary>
	/// Each level is persisted right after it is raised. Levels already at the cap stay unchanged.
	/// </summary>
	public void UpProp(PropType type){
		switch (type)
		{
		case PropType.Magnet:
			if(magnetLevel<MaxPropLevel){
				magnetLevel++;
				PlayerPrefs.SetInt("magnetLevel",magnetLevel);
			}
			break;
		case PropType.DoubleCoin:
			if(doubleCoinLevel<MaxPropLevel){
				doubleCoinLevel++;
				PlayerPrefs.SetInt("doubleCoinLevel",doubleCoinLevel);
			}
			break;
		case PropType.Flyer:
			if(flyerLevel<MaxPropLevel){
				flyerLevel++;	
				PlayerPrefs.SetInt("flyerLevel",flyerLevel);
			}
			break;
		case PropType.StartFlyer:
			if(startflyerLevel<MaxPropLevel){
				startflyerLevel++;	
				PlayerPrefs.SetInt("startflyerLevel",startflyerLevel);
			}
			break;
		default:
			break;
		}		
	}
	
	/// <summary>
	/// Stops every timed effect, which also hides the progress UI, then clears the run counters.
	/// </summary>
	public void DisableAll(){
		StopMagnet();
		StopDoubleCoin();
		StopFlyer();
		StopHelmet();
		Reset();
	}
}
