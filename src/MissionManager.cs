/*
 * Loads missions and mission stages from two JSON text assets with one record per line, restores
 * progress from PlayerPrefs, and checks the current stage's missions against player statistics.
 * Start calls ReadData first, because ReadMissionInfoData marks missions complete from the saved
 * ids and ReadMissionListData needs both the loaded missions and curMissionId. CompleteMission
 * records and saves a finished mission; GotoNextMission moves to the next stage and resets its
 * counters.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System.Text.RegularExpressions;

enum ItemName
{
	护盾,磁铁,加速,最强护盾,最强磁铁,最强加速,毛绒太郎鱼,土豆爆弹虫,欢乐2000分,欢乐4000分,欢乐6000分,熊大,光头强,分数200,分数500,分数1000,欢乐8000分
}

public class MissionManager : MonoBehaviour {
	public ArrayList	totalMissionInfo;
	public ArrayList	totalMissionList;
	/// <summary>
	/// 1-based stage number, read from PlayerPrefs with a default of 1 and saved together with
	/// completeIds.
	/// </summary>
	public int 			curMissionId;
	public TextAsset	missmissionInfoFile;
	public TextAsset	missionListFile;
	public static MissionManager self;
	
	public static string[] ItemIcons = new string[]{"3004","2","3","4","5","3002","3001","3005","9","10","11","3003","3006","14","15","16","3007"};
	
	public string configPath = "Config";
	
	public string missionInfoFilename = "missionInfo";
	
	public string missionListFilename = "missionList";
	
	public	MissionList	curMission;
	
	/// <summary>
	/// Ids of finished missions as ints, saved as a comma-joined string and emptied when the stage
	/// advances.
	/// </summary>
	private ArrayList	completeIds;	//可处理储值类任务
	
	// Use this for initialization
	void Start () {
		self = this;
		
		ReadData();
		
		ReadMissionInfoData();
		ReadMissionListData();
	}
	
	/// <summary>
	/// The current stage must hold at least three missions; only the first three are checked.
	/// </summary>
	public	void	CheckAllMission()
	{
		CheckMission(curMission.missions[0]);
		CheckMission(curMission.missions[1]);
		CheckMission(curMission.missions[2]);
	}
	
	private void ReadMissionInfoData()
	{
		totalMissionInfo = new ArrayList();
		string str;
		string result = missmissionInfoFile.text;
		// The text is split on carriage returns and the last piece is skipped, so it must end with
		// a line break or its final record is dropped.
		string[] strs = result.Split("\r"[0]);
		for(int i=0;i<strs.Length - 1;i++)
		{
			 str = strs[i];
			JsonData values = LitJson.JsonMapper.ToObject(uncode(str));
			MissionInfo minfo = new MissionInfo();
			minfo.id = int.Parse(values["id"].ToString());
			minfo.type = (MissionType)(int.Parse(values["type"].ToString()));
			minfo.targetId = int.Parse(values["targetId"].ToString());
			minfo.quantity = int.Parse(values["quantity"].ToString());
			minfo.detail = values["detail"].ToString();
			
			// Restores completion from the ids saved in earlier sessions.
			if(completeIds.Contains(minfo.id))
			{
				minfo.isComplete = true;
			}
			totalMissionInfo.Add(minfo);
		}
	}
	
	private void ReadMissionListData()
	{
		totalMissionList = new ArrayList();
		string str;
		string result = missionListFile.text;
		string[] strs = result.Split("\r"[0]);
		
		for(int i=0;i<strs.Length - 1;i++)
		{
			str = strs[i];
			JsonData values = LitJson.JsonMapper.ToObject(uncode(str));
			MissionList minfo = new MissionList();
			minfo.id = int.Parse(values["id"].ToString());
			minfo.name = values["name"].ToString();
			// missionIds is taken as 1-based positions in totalMissionInfo, not matched against
			// id: "4,5,6" yields the entries at indexes 3, 4 and 5.
			string mids = values["missionIds"].ToString(); string[] ms = mids.Split(',');
			minfo.missions = new MissionInfo[ms.Length];
			for(int g =0; g < ms.Length;g++)
			{
				minfo.missions[g] = totalMissionInfo[int.Parse(ms[g]) - 1] as MissionInfo;
			}
			minfo.awardType = int.Parse(values["awardType"].ToString());
			minfo.awardNum = int.Parse(values["awardNum"].ToString());
			minfo.awardDetail = values["awardDetail"].ToString();
			
			totalMissionList.Add(minfo);
		}
		// Past the last stage curMissionId is the stage count plus one, and the last stage stays
		// current.
		curMission = (MissionList)totalMissionList[Mathf.Min(curMissionId, totalMissionList.Count) - 1];
	}
	
	
	
	//---------------------------
	#region 任务检测
	
	private void CheckMission(MissionInfo mission)
	{
		// Each case completes the mission once its counter reaches quantity, casting targetId to
		// ItemType where one item is counted. A mission already complete is not checked again.
		if(mission.isComplete)
		{
			return;
		}
		switch(mission.type)
		{
		case MissionType.RunDistance:			//跑完某段距离，
			if(PlayerControl.self.Distance >= mission.quantity)
			{
				CompleteMission(mission);
			}
			break;
		case MissionType.CollectCoin:			//收集金币
			if(PlayerControl.self.PlayCoin >=mission.quantity)
			{
				CompleteMission(mission);
			}
			break;
		case MissionType.CollectProp:			//	收集道具
			if(PropManager.self.GetPropNum((ItemType)mission.targetId)>=mission.quantity)
			{
				CompleteMission(mission);
			}
			break;
		case MissionType.BuyItem:				//	商城购买
			if(PlayerData.self.GetBuyItemNum((ItemType)mission.targetId)>=mission.quantity)
			{
				CompleteMission(mission);
			}
			break;
		case MissionType.ReachItem:				//	经过了指定道具
			if(PlayerControl.self.GetReachItem(mission.targetId)>=mission.quantity)
			{
				CompleteMission(mission);
			}
			break;
		case MissionType.PlayTime:				//	玩某局时间(累计)
			if(PlayerData.self.GetPlayTime() >= mission.quantity)
			{
				CompleteMission(mission);
			}
			break;
		case MissionType.SlideObstacle:			//	滑过障碍
			if(PlayerData.self.GetSlideObstacle() >= mission.quantity)
			{
				CompleteMission(mission);
			}
			break;
		case MissionType.OwnedRoles:			//	拥有角色
			if(RoleManager.self.GetRoleUnloack() >=  mission.quantity)
			{
				CompleteMission(mission);
			}
			break;
		case MissionType.AvoidObstacle:			//	避开坑
			if(PlayerData.self.GetAttackObstacle(ItemType.Monkey) >= mission.quantity)
			{
				CompleteMission(mission);
			}
			break;
		case MissionType.DefeatBoss:			//	打败BOSS（附带钱也可获得）,PS:倒退的莎莎去拯救它
			if(PlayerData.self.GetDefeatBoss() >= mission.quantity)
			{
				CompleteMission(mission);
			}
			break;
		case MissionType.OwnedPets:				//	拥有宠物
			// No condition is checked for this type, so it completes at once.
			CompleteMission(mission);
			break;
		case MissionType.AttackObstacle: //攻击障碍
			if(PlayerData.self.GetAttackObstacle((ItemType)mission.targetId) >= mission.quantity)
			{
				CompleteMission(mission);
			}	
			break;
		case MissionType.ReachScore:
			if(PlayerControl.self.Score >= mission.quantity)
			{
				CompleteMission(mission);
			}
			break;
			
		case MissionType.Lottery:
			if(PlayerData.self.GetDoLotteryNum() >= mission.quantity)
			{
				CompleteMission(mission);
			}
			break;
			
		case MissionType.UseItem:
			if(PlayerData.self.GetItemUsed((ItemType)mission.targetId) >= mission.quantity)
			{
				CompleteMission(mission);
			}
			break;
		}
		
	}
	
	void OnGUI()
	{
	}
	
	#endregion
	//-------------------------
	
	public string uncode(string str)
	{
		string temp = string.Empty;  
        System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(@"(?i)\\u([0-9a-f]{4})");  
          
        temp = reg.Replace(str,new MatchEvaluator((Match m1) =>
			{
            	return ((char)System.Convert.ToInt32(m1.Groups[1].Value, 16)).ToString();
        	}));  
        return temp;  
	}
	
	
	#region 完成释放
	
	
	/// <summary>
	/// Clears the PlayerData counters the mission used through ClearMissionData, stores its id
	/// once, shows a tip only while the game is Running, then saves.
	/// </summary>
	public void CompleteMission(MissionInfo missionInfo)
	{
		missionInfo.isComplete = true;
		ClearMissionData(missionInfo);
		// 存储id
		if(!completeIds.Contains(missionInfo.id))
		{
			completeIds.Add(missionInfo.id);
		}
		// 跑动中弹出对话
		if(Master.gameState == GameState.Running)
		{
			MissionCompleteTipUI.self.ShowTip(missionInfo);	
		}
		SaveData();
	}
	
	/// <summary>
	/// Only the use, buy, play time, boss, lottery and slide counters are reset; distance, coin,
	/// score and the other types are left untouched.
	/// </summary>
	private void ClearMissionData(MissionInfo missionInfo)
	{
		if(missionInfo.type == MissionType.UseItem)
		{
			PlayerData.self.DeleteUseItem((ItemType)missionInfo.targetId);
		}
		else if(missionInfo.type == MissionType.BuyItem)
		{
			PlayerData.self.DeleteBuyItem((ItemType)missionInfo.targetId);
		}
		else if(missionInfo.type == MissionType.PlayTime)
		{
			PlayerData.self.DeletePlayTime();
		}
		else if(missionInfo.type == MissionType.DefeatBoss)
		{
			PlayerData.self.DeleteDefeatBoss();
		}
		else if(missionInfo.type == MissionType.Lottery)
		{
			PlayerData.self.DeleteDoLotteryNum();
		}
		else if(missionInfo.type == MissionType.SlideObstacle)
		{
			PlayerData.self.DeleteSlideObstacle();
		}
	}
	
	#endregion
	
	#region 记录读取
	//读取
	private void ReadData()
	{
		// An empty saved string leaves completeIds empty; otherwise every comma-separated piece
		// must parse as an int.
		curMissionId = PlayerPrefs.GetInt("curMissionId",1);
		completeIds = new ArrayList();
		string completeIdsStr = PlayerPrefs.GetString("completeIdsStr",string.Empty);
		if(completeIdsStr != string.Empty)
		{
			string[] savedIds = completeIdsStr.Split(',');
			for (int i = 0;i < savedIds.Length;i++)
			{
				completeIds.Add(int.Parse(savedIds[i]));
			}
		}
	}
	
	//保存
	private void SaveData()
	{
		// Joins ids with commas, so 3, 7 and 9 become "3,7,9", the form ReadData splits; with no
		// ids it saves an empty string.
		string completeIdsStr = string.Empty;
		if(completeIds.Count > 0)
		{
			for(int i=0;i< completeIds.Count - 1;i++)
			{
				completeIdsStr += completeIds[i] + ",";
			}
			completeIdsStr += completeIds[completeIds.Count - 1];
		}
		Debug.LogWarning("CompleteIds:"+completeIdsStr);
		PlayerPrefs.SetString("completeIdsStr",completeIdsStr);
		PlayerPrefs.SetInt("curMissionId",curMissionId);
		
	}
	
	/// <summary>
	/// If a next stage exists, it becomes current, the saved ids are dropped and its first three
	/// missions get their counters reset. Otherwise curMission stays as it is, but the incremented
	/// number is still saved.
	/// </summary>
	public void GotoNextMission()
	{
		Debug.Log("GotoNextMission");
		curMissionId ++;
		if(curMissionId <= totalMissionList.Count)
		{
			curMission = totalMissionList[curMissionId - 1] as MissionList;
			completeIds.Clear();
			ClearMissionData(curMission.missions[0]);
			ClearMissionData(curMission.missions[1]);
			ClearMissionData(curMission.missions[2]);
			Debug.Log(curMission.missions[0]);
			Debug.Log(curMission.missions[1]);
			Debug.Log(curMission.missions[2]);
			
		}
		SaveData();
	}
	
	#endregion
}
