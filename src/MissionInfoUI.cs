/*
 * Shows the current set of three missions with a progress count for each, plus the set's award
 * icon. When all three are complete it grants the award, moves MissionManager to the next set, and
 * animates the rows out and back in with the new data. OnEnable takes curMission from the manager,
 * calls CheckAllMission, fills the rows through Reset, then runs CheckMission. CheckMission starts
 * the chain GetAward → ChangeMissions. curMission is a cached reference that must be re-read from
 * MissionManager.self.curMission after every GotoNextMission, or the rows keep showing the old
 * set.
 */
using UnityEngine;
using System.Collections;

public class MissionInfoUI : MonoBehaviour {
	/// <summary>
	/// Cached from MissionManager.self.curMission in OnEnable, Reset and ChangeMissions; every
	/// method here indexes missions[0..2], so the set must hold at least three missions.
	/// </summary>
	private MissionList curMission;
	

	public UISprite awardIcon;
	public UILabel awardDetail;
	public UISysFontLabel name2;
	public UILabel name;
	
	public GameObject mission1;
	public GameObject mission2;
	public GameObject mission3;
	
	private bool allComplete;
	
	void Start () {
	}
	
	
	void OnEnable()
	{
		curMission=MissionManager.self.curMission;
		
		// Runs before Reset and CheckMission, so whatever it updates in the manager is in place
		// before the rows and the all-complete test read it.
		MissionManager.self.CheckAllMission();
		
		Reset();
		
		CheckMission();
	}
	
	//初始化
	void Reset()
	{
		Debug.LogWarning("MissionInfo GUI Reset");
		
		curMission= MissionManager.self.curMission;
		
		// awardType is 1-based: awardType 3 picks ItemIcons[2], and awardType 0 would index -1 and
		// throw.
		awardIcon.spriteName=MissionManager.ItemIcons[curMission.awardType-1];
		awardIcon.MakePixelPerfect();
		
		UpdateMission(mission1,0);
		UpdateMission(mission2,1);
		UpdateMission(mission3,2);
	}
	
	void Update () {

		// Runs every frame and looks up each row's detail2 label by name to force it to redraw.
		mission1.transform.FindChild("detail2").GetComponent<UISysFontLabel>().MarkAsChanged();
		mission2.transform.FindChild("detail2").GetComponent<UISysFontLabel>().MarkAsChanged();
		mission3.transform.FindChild("detail2").GetComponent<UISysFontLabel>().MarkAsChanged();
		
		
	}
	
	void UpdateMission(GameObject mission,int id)
	{
		// The "acc" child is shown while the mission is incomplete and hidden once it is complete.
		GameObject isOver=mission.transform.FindChild("acc").gameObject;
		
		MissionInfo mInfo=curMission.missions[id];
		
		if(mInfo.isComplete)
		{
			isOver.SetActiveRecursively(false);
			
		}else{
			
			isOver.SetActiveRecursively(true);
		}
		
		UISysFontLabel detail=mission.transform.FindChild("detail2").GetComponent<UISysFontLabel>();

		detail.MarkAsChanged();
		// Text is reset to the plain detail before the suffix is added, so calling this again does
		// not stack suffixes.
		detail.Text=mInfo.detail;
		
		// Each case appends "(progress/quantity)". A complete mission shows quantity over
		// quantity, e.g. quantity 10 gives "(10/10)". Otherwise the else-if test always holds
		// inside its own case, so the live counter is shown, e.g. 3 of 10 items used gives
		// "(3/10)". Types without a case get no suffix.
		switch(mInfo.type)
		{
		    //使用道具
			case MissionType.UseItem:
				if(mInfo.isComplete)
				{
					detail.Text+="("+mInfo.quantity+"/"+mInfo.quantity+")";
				}else if(mInfo.type==MissionType.UseItem)
				{
					detail.Text+="("+PlayerData.self.GetItemUsed((ItemType)mInfo.targetId)+"/"+mInfo.quantity+")";
				}
				break;
			
			//购买道具
			case MissionType.BuyItem:
				if(mInfo.isComplete)
				{
					detail.Text+="("+mInfo.quantity+"/"+mInfo.quantity+")";
				}else if(mInfo.type==MissionType.BuyItem)
				{
					detail.Text+="("+PlayerData.self.GetBuyItemNum((ItemType)mInfo.targetId)+"/"+mInfo.quantity+")";
				}
				break;
			//攻击某一类障碍物
			case MissionType.AttackObstacle:
				if(mInfo.isComplete)
				{
					detail.Text+="("+mInfo.quantity+"/"+mInfo.quantity+")";
				}else if(mInfo.type==MissionType.AttackObstacle)
				{
					detail.Text+="("+PlayerData.self.GetAttackObstacle((ItemType)mInfo.targetId)+"/"+mInfo.quantity+")";
				}
				break;
				//游戏时间
			case MissionType.PlayTime:
				if(mInfo.isComplete)
				{
					detail.Text+="("+mInfo.quantity+"/"+mInfo.quantity+")";
				}else if(mInfo.type==MissionType.PlayTime)
				{
					detail.Text+="("+PlayerData.self.GetPlayTime()+"/"+mInfo.quantity+")";
				}
				break;
                //收集道具
			case MissionType.CollectProp:
				if(mInfo.isComplete)
				{
					detail.Text+="("+mInfo.quantity+"/"+mInfo.quantity+")";
				}else if(mInfo.type==MissionType.CollectProp)
				{
					detail.Text+="("+PropManager.self.GetPropNum((ItemType)mInfo.targetId)+"/"+mInfo.quantity+")";
				}
				break;
			//滑铲
			case MissionType.SlideObstacle:
				if(mInfo.isComplete)
				{
					detail.Text+="("+mInfo.quantity+"/"+mInfo.quantity+")";
				}else if(mInfo.type==MissionType.SlideObstacle)
				{
					detail.Text+="("+PlayerData.self.GetSlideObstacle()+"/"+mInfo.quantity+")";
				}
				break;
			//击败boss
			case MissionType.DefeatBoss:
				if(mInfo.isComplete)
				{
					detail.Text+="("+mInfo.quantity+"/"+mInfo.quantity+")";
				}else if(mInfo.type==MissionType.DefeatBoss)
				{
					detail.Text+="("+PlayerData.self.GetDefeatBoss()+"/"+mInfo.quantity+")";
				}
				break;
			//解锁角色
			case MissionType.OwnedRoles:
				if(mInfo.isComplete)
				{
					detail.Text+="("+mInfo.quantity+"/"+mInfo.quantity+")";
				}else if(mInfo.type==MissionType.OwnedRoles)
				{
					detail.Text+="("+RoleManager.self.GetRoleUnloack()+"/"+mInfo.quantity+")";
				}
				break;
			case MissionType.Lottery:
				if(mInfo.isComplete)
				{
					detail.Text+="("+mInfo.quantity+"/"+mInfo.quantity+")";
				}else if(mInfo.type==MissionType.Lottery)
				{
					detail.Text+="("+ PlayerData.self.GetDoLotteryNum()+"/"+mInfo.quantity+")";
				}
				break;
			
		}
		
	}
	
	/// <summary>
	/// The clicked object's parent must be named "Mission&lt;N&gt;". The text after the 7-character
	/// prefix is parsed, so "Mission2" gives 2 and completes missions[1]. A non-numeric suffix
	/// makes int.Parse throw.
	/// </summary>
	void JumpMission(GameObject obj)
	{
		Debug.Log(obj.transform.parent.name);
		
		Debug.Log("Missioin".Length);
		
		int index=int.Parse(obj.transform.parent.name.Substring("Mission".Length));
		
		Debug.Log("Complete Mission id: "+index);
		
		MissionManager.self.CompleteMission(curMission.missions[index-1]);
		
		UpdateMission(mission1,0);
		UpdateMission(mission2,1);
		UpdateMission(mission3,2);
		
		CheckMission();
	}
	void CheckMission()
	{
		// True only when curMissionId is at most the number of mission lists and all three
		// missions are complete.
		allComplete=MissionManager.self.curMissionId <= MissionManager.self.totalMissionList.Count && curMission.missions[0].isComplete && curMission.missions[1].isComplete && curMission.missions[2].isComplete;
		
		if(allComplete)
		{
			// Started by name; each call made while the condition holds starts another GetAward
			// chain.
			StartCoroutine("GetAward");
		}
	}
	
	IEnumerator GetAward()
	{
		// Pauses one second so the completed state stays visible before the rows change.
		yield return new WaitForSeconds(1f);
		
		StartCoroutine("ChangeMissions");
	}
	
	IEnumerator ChangeMissions()
	{
		Debug.LogWarning(" Mission UI ChangeMission");
		
		// The award is read from curMission before GotoNextMission replaces it, so this line must
		// come before the switch.
		PlayerData.self.AddItem((ItemType)curMission.awardType,curMission.awardNum);
		
		MissionManager.self.GotoNextMission();
		
		curMission=MissionManager.self.curMission;
		
		// Rows hide in the order 3, 2, 1, 0.2 s apart. The award label and icon are then updated,
		// and rows refill and show in the order 1, 2, 3.
		mission3.SetActiveRecursively(false);
		yield return new WaitForSeconds(0.2f);
		
		mission2.SetActiveRecursively(false);
		yield return new WaitForSeconds(0.2f);
		
		mission1.SetActiveRecursively(false);
		yield return new WaitForSeconds(0.2f);
		
		
		curMission=MissionManager.self.curMission;
		// awardDetail is set only here, not in Reset.
		awardDetail.text="x"+curMission.awardNum.ToString() ;
		awardIcon.spriteName=MissionManager.ItemIcons[curMission.awardType-1];
		
		yield return new WaitForSeconds(0.2f);
		
		UpdateMission(mission1,0);
		mission1.SetActiveRecursively(true);
		yield return new WaitForSeconds(0.2f);
		
		UpdateMission(mission2,1);
		mission2.SetActiveRecursively(true);
		yield return new WaitForSeconds(0.2f);
		
		UpdateMission(mission3,2);
		mission3.SetActiveRecursively(true);
		yield return new WaitForSeconds(0.2f);
		
		
	}
}
