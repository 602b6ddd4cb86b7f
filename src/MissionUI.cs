/*
 * Mission screen wrapper. On enable it replays its board's slide-in tween, and its buttons switch
 * to the rank list or back to the main menu. JumpMission completes a mission and sends "Reset" to
 * missionPanel so that panel redraws its rows. When all three missions are complete it grants the
 * award, waits 0.5 s, advances to the next set, and hides then reshows the rows and award board in
 * turn.
 */
using UnityEngine;
using System.Collections;

public class MissionUI : MonoBehaviour {
	
	private MissionList curMission;
	public GameObject missionPanel;
	public UILabel missionName;
	public UILabel awardDetail;
	public UISprite awardIcon;
	
	public GameObject mission1;
	public GameObject mission2;
	public GameObject mission3;
	
	private bool allComplete;
	
	public GameObject tweenBoard;
	public GameObject awardBoard;
	// Use this for initialization
	void Start () {
	
		
		// Read only here and in ChangeMissions; JumpMission and CheckMission depend on it being
		// current.
		curMission=MissionManager.self.curMission;
	}
	
	void OnEnable()
	{
		TweenPosition tp=tweenBoard.GetComponent<TweenPosition>();
		// Resetting before enabling replays the slide-in from its start each time the panel opens.
		tp.Reset();
		tp.enabled=true;
		}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	#region //按钮事件
	
	void OnRank()
	{
		UIManager.self.ShowPanel(UIManager.self.MissionUI,false);
		UIManager.self.ShowPanel(UIManager.self.RankListUI,true);
	}
	
	void OnBack()
	{
		UIManager.self.ShowPanel(UIManager.self.MissionUI,false);
		
		UIManager.self.MissionBackMain();
	}
	
	
	#endregion
	
	
	
	void JumpMission(GameObject obj)
	{
		Debug.Log(obj.transform.parent.name);
		
		Debug.Log("Missioin".Length);
		
		// Same "Mission<N>" name parsing as in MissionInfoUI: "Mission3" completes missions[2].
		int index=int.Parse(obj.transform.parent.name.Substring("Mission".Length));
		
		Debug.Log("Complete Mission id: "+index);
		
		MissionManager.self.CompleteMission(curMission.missions[index-1]);
		
		// SendMessage calls any method named Reset on missionPanel's components; with the default
		// options Unity reports an error if none exists.
		missionPanel.SendMessage("Reset");
		
		CheckMission();
	}
	void CheckMission()
	{
		allComplete=MissionManager.self.curMissionId <= MissionManager.self.totalMissionList.Count && curMission.missions[0].isComplete && curMission.missions[1].isComplete && curMission.missions[2].isComplete;
		
		if(allComplete)
		{
			StartCoroutine("GetAward");
		}
	}
	
	IEnumerator GetAward()
	{
		// The award is added before the 0.5 s wait and before GotoNextMission changes curMission.
		PlayerData.self.AddItem((ItemType)curMission.awardType,curMission.awardNum);
		
		yield return new WaitForSeconds(0.5f);
		
		StartCoroutine("ChangeMissions");
	}
	
	IEnumerator ChangeMissions()
	{
		Debug.LogWarning(" Mission UI ChangeMission");
		
		MissionManager.self.GotoNextMission();
		
		curMission=MissionManager.self.curMission;
		
		mission3.SetActiveRecursively(false);
		yield return new WaitForSeconds(0.2f);
		
		mission2.SetActiveRecursively(false);
		yield return new WaitForSeconds(0.2f);
		
		mission1.SetActiveRecursively(false);
		yield return new WaitForSeconds(0.2f);
		
		awardBoard.SetActiveRecursively(false);
		yield return new WaitForSeconds(0.2f);
		
		
		
		
		// Sent while the rows are hidden, so they reappear already showing the new set.
		missionPanel.SendMessage("Reset");
		
		awardBoard.SetActiveRecursively(true);
		yield return new WaitForSeconds(0.2f);
		
		mission1.SetActiveRecursively(true);
		yield return new WaitForSeconds(0.2f);
		
		mission2.SetActiveRecursively(true);
		yield return new WaitForSeconds(0.2f);
		
		mission3.SetActiveRecursively(true);
		yield return new WaitForSeconds(0.2f);
		
	}
}
