/*
 * Loads role configs from an encoded text asset and keeps per-role unlock state, upgrade level,
 * experience and current lives in PlayerPrefs keyed by role index. Start must read the configs
 * first because MaxRoleNum, taken from the line count, sizes every per-role array. GetCoinAdd
 * turns the current role's lives into the bonus factor PropManager uses for effect durations.
 */
using UnityEngine;
using System.Collections;
using System;
using LitJson;

public class RoleManager : MonoBehaviour {

	public int roleId; 			//当前角色
	public static RoleManager self;

	public GameObject[] roles;	//角色列表
	public int MaxRoleNum=8;	//角色数量

	/// <summary>
	/// Indexed by config row in ReadConfigData, so there must be at least MaxRoleNum entries.
	/// </summary>
	private int[] rolePrices={0,30,50,50,50000,80,140,140};		//角色价格

	public RoleConfig[] roleConfigs;	//配置信息
	private ArrayList configs;



	//最大生命数
	public int[] MaxLifes={5,5,5,5,5,5,5,5};
	private bool[] boughtRoles;		//是否解锁/购买角色
	private int[] roleLevels;	//强化级别
	private int[] roleExps;		//强化经验

	public TextAsset rolesConfig;


	public int[] CurLifes; //当前生命数

	public  static int monkeyKingId =3;

	void Awake(){
		self = this;
		configs=new ArrayList();
	}

	void Start () {
		ReadConfigData();

		ReadBoughtRoles();
		ReadLevelAndExp();

		roleId = PlayerPrefs.GetInt("RoleId",roleId);
	}

	void ReadConfigData(){

		string s;
		// Splits on carriage returns and drops the last piece. Eight lines that each end with \r
		// give 9 pieces and 8 roles.
		string[] ss=rolesConfig.text.Split('\r');


		MaxRoleNum = ss.Length-1;
		roleConfigs = new RoleConfig[MaxRoleNum];
		Debug.LogWarning("MaxRoleNum:"+ MaxRoleNum);
		for(int i=0;i<MaxRoleNum;i++){
			s=ss[i];
			// Each line is passed through ProjectUtil.self.uncode and then parsed as JSON with
			// name, maxLevel, info and skill fields.
			JsonData jd=JsonMapper.ToObject(ProjectUtil.self.uncode(s));
			roleConfigs[i]=new RoleConfig();

			roleConfigs[i].Init(jd["name"].ToString(),int.Parse (jd["maxLevel"].ToString()) ,jd["info"].ToString(),jd["skill"].ToString());
			roleConfigs[i].price=rolePrices[i];
		}
	}

	void ReadBoughtRoles(){
		boughtRoles=new bool[MaxRoleNum];
		// Role 0 is always unlocked, and its bought flag is never read from PlayerPrefs.
		boughtRoles[0]=true;

		for(int i=1;i<MaxRoleNum;i++){
			boughtRoles[i]=PlayerPrefs.GetInt("boughtRole"+i,0)==1;
		}
	}
	void ReadLevelAndExp(){
		roleLevels=new int[MaxRoleNum];
		for(int i=0;i<MaxRoleNum;i++){
			roleLevels[i]=PlayerPrefs.GetInt("roleLevel"+i,0);//默认强化级别为0
		}
		roleExps=new int[MaxRoleNum];
		for(int i=0;i<MaxRoleNum;i++){
			roleExps[i]=PlayerPrefs.GetInt("roleExp"+i,0);//默认经验为0
		}

		CurLifes=new int[MaxRoleNum];
		for(int i=0;i<MaxRoleNum;i++){//默认1条命
			// Lives default to 1 per role when nothing is stored.
			CurLifes[i]=  PlayerPrefs.GetInt("curLife"+i,1);
		}
		
	}


	/************s*辅助方法************/
	public bool isMonkeyKing(){
		return roleId==monkeyKingId;
	}

	public  void UpCurLife(int roleId){
		// Capped at the role's MaxLifes entry, but the value is saved either way.
		if(CurLifes[roleId]<MaxLifes[roleId]){
			CurLifes[roleId]++;
		}
		PlayerPrefs.SetInt("curLife"+roleId,CurLifes[roleId]);
	}
	
	public  void UpCurLifeMax(int roleId){
		CurLifes[roleId]=MaxLifes[roleId];
		PlayerPrefs.SetInt("curLife"+roleId,CurLifes[roleId]);
	}


	/************E*辅助方法************/

	public GameObject CreateRole(){
		return  Instantiate(roles[roleId]) as GameObject;
	}
	// Update is called once per frame
	void Update () {
	
	}

	//获取级别
	public int GetRoleLevel(int id){
		return roleLevels[id];
	}
	//获取角色经验值
	public int GetRoleExp(int id){
		return roleExps[id];
	}


	//是否解锁
	public bool IsRoleUnlock(int roleId){
		return boughtRoles[roleId];
	}
	//随机获取下个未解锁角色Id
	public int GetNextLockId(){
		// Values 0..2 (30%) return 1. Only value 3 (10%) searches for a locked role, checking at
		// most 5 draws before falling back. The remaining 60% return the current roleId.
		int random=UnityEngine.Random.Range(0,10);//概率
		if(random<3){
			return 1;//召唤小猴子
		}else{
			if(random==3){
				int time =0;
				int Id=UnityEngine.Random.Range(0,MaxRoleNum);
				while(boughtRoles[Id]&&time<5){//尝试5次 获取未解锁角色
					time++;
					Id=UnityEngine.Random.Range(0,MaxRoleNum);
				}
				if(time<5){
					return Id;
				}
			}

		}
		return roleId;//如果没有可解锁角色 返回当前角色
	}

	public RoleConfig GetRoleConfig(int id){
		return roleConfigs[id];
	}
	//是否已经选中该角色
	public bool IsSelected(int id){
		return roleId==id;
	}
	//购买该角色
	public void BuyRole(int id){
		boughtRoles[id]=true;
		PlayerPrefs.SetInt("boughtRole"+id,1);
	}


	//选择角色
	public void SelectRole(int id){
		roleId=id;
		PlayerPrefs.SetInt("RoleId",roleId);
	}

	public int GetRoleUnloack(){
		int unlockedCount=1;
		// Starts at 1 for role 0 and counts bought roles from index 1.
		for(int i=1;i<MaxRoleNum;i++){
			if(boughtRoles[i]){
				unlockedCount++;
			}
		}
		return unlockedCount;
	}

	/// <summary>
	/// 3 lives give 0.1, 4 give 0.3 and 5 give 1. Any other count gives 0.
	/// </summary>
	public float GetCoinAdd(){
		float result=0;
		
		/****道具-绿野罗奇，会持五道禁令棒，取得最大生命数时，金币道具时间延长100 %**********/
		if(CurLifes[roleId]==3){
			result=0.1f;
		}else if(CurLifes[roleId]==4){
			result=0.3f;
		}else if(CurLifes[roleId]==5){
			result=1;
		}
		
		return result;
	}
	
}
