/*
 * Tracks achievement progress for a run and for the player's lifetime. Gameplay calls bump per-run
 * counters, and onGameOver works out the run's coin, distance and score. checkAchievement then
 * adds the run into the lifetime totals, marks newly met achievements complete, queues them for
 * the UI tip and saves the totals to PlayerPrefs. initAchieveData rebuilds the AchievementData
 * from storage at Start, at playGame and after every game over. readConfigData must run before any
 * check, because achievementList is built from the config asset.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class AchievementManager : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake, so other components can use it from their Start onward.
	/// </summary>
	public static AchievementManager self;
	public TextAsset achievementTxt;
	[HideInInspector]
	public AchievementData achieveData;
	[HideInInspector]
	public AchievementInfo[] achievementList;
	[HideInInspector]
	public List<AchievementInfo> completeAchieveList;
	
	[HideInInspector]
	public int[] rewardNeed ={50,150,250,500,800,1000};
	[HideInInspector]
	public string[] rewardStr ={"2_3000,1_1_5",
		                        "2_5000,1_1_5,1_2_5",
		                        "2_8000,1_1_5,1_2_5,1_3_5",
		                        "2_10000,3_50",
		                        "2_10000,3_80",
		                        "4_7"};
	
	/// <summary>
	/// Removes the tip just shown from the head of the queue and shows the next one if any remain,
	/// so tips appear one at a time in completion order. On an empty list it does nothing.
	/// </summary>
	public void delectOneCompleteAchieve(){
		if(completeAchieveList.Count > 0){
			completeAchieveList.RemoveAt(0);
		}
		if(completeAchieveList.Count> 0)
			UIManager.self.showAchieveCompleteTip();
	}
	
	/// <summary>
	/// initAchieveData recounts owned roles from RoleManager, so this increment only matters until
	/// the next reload.
	/// </summary>
	public void getNewRole(){
		achieveData.totalOwnRoleCount++;
		checkAchievement();
	}
	
	public void onGameOver(){
		// Coins are scaled by the role bonus and then floored: 200 coins with a 0.25 bonus gives
		// 250.
		achieveData.curCollectCoin = Mathf.FloorToInt(PlayerControl.self.PlayCoin*(1+RoleManager.self.GetCoinAdd()));
		achieveData.curDistance = Mathf.FloorToInt(PlayerControl.self.Distance);
		// The level acts as a percentage bonus: a score of 1000 at level 20 gives 1000 * 1.2 =
		// 1200.
		achieveData.curScore = Mathf.FloorToInt(PlayerControl.self.Score*(1+ExpManager.self.curLevel/100f));
		checkAchievement();
		// Reloading after the save replaces the object, which discards this run's counters before
		// the next run.
		initAchieveData();
	}
	
	/// <summary>
	/// The incremented play count is only written to storage the next time checkAchievement runs.
	/// </summary>
	public void playGame(){
		initAchieveData();
		achieveData.totalPlayGameCount++;
	}
	
	public void useItem(){
		achieveData.curUseItemCount++;
	}
	
	public void defeatBoss(){
		achieveData.curKillBossCount++;
	}
	
	public void kickAnimal(){
		achieveData.curKickCount++;
	}
	
	/// <summary>
	/// Each call adds the current run values to the totals again. The run counters must therefore
	/// be reset by initAchieveData between calls, or the same run is counted twice.
	/// </summary>
	public void checkAchievement(){
		freshAchieveData();
		if(completeAchieveList!=null)
			completeAchieveList.Clear();
		// A fresh list on every call means only achievements met in this check are queued for
		// tips.
		completeAchieveList = new List<AchievementInfo>();

		AchievementInfo am;
		int curNum = 0;
		for(int i = 0,imax = achievementList.Length; i < imax;i++){
			am = achievementList[i];
			// Completed achievements are skipped, so each one completes at most once.
			if(am.isComplete)
				continue;
			else{
				// isTotal selects the lifetime total; otherwise this run's value is compared.
				switch(am.type){
					case AchievementType.RUN_SCORE:
						if(am.isTotal)
							curNum = achieveData.totalScore;
						else curNum = achieveData.curScore;
						break;
					case AchievementType.COLLECT_COIN:
						if(am.isTotal)
							curNum = achieveData.totalCollectCoin;
						else curNum = achieveData.curCollectCoin;
						break;
					case AchievementType.RUN_DISTANCE:
						if(am.isTotal)
							curNum = achieveData.totalDistance;
						else curNum = achieveData.curDistance;
						break;
					case AchievementType.START_GAME_COUNT:
						if(am.isTotal)
							curNum = achieveData.totalPlayGameCount;
						else curNum = achieveData.curPlayGameCount;
						break;
					case AchievementType.OWN_ROLE_COUNT:
						if(am.isTotal)
							curNum = achieveData.totalOwnRoleCount;
						else curNum = achieveData.curOwnRoleCount;
						break;
					case AchievementType.KICK_ANIMAL_COUNT:
						if(am.isTotal)
							curNum = achieveData.totalKickCount;
						else curNum = achieveData.curKickCount;
						break;
					case AchievementType.USE_ITEM_COUNT:
						if(am.isTotal)
							curNum = achieveData.totalUseItemCount;
						else curNum = achieveData.curUseItemCount;
						break;
					case AchievementType.DEFEAT_BOSS_COUNT:
						if(am.isTotal)
							curNum = achieveData.totalKillBossCount;
						else curNum = achieveData.curKillBossCount;
						break;
				}
				// For example, quantity 1000 against a totalDistance of 1200 completes the
				// achievement.
				if(curNum >= am.quantity){//完成任务
					missionComplete(i);
				}
			}
		}
		if(completeAchieveList.Count> 0)
			UIManager.self.showAchieveCompleteTip();
		// Totals are saved even when nothing completed.
		saveAchieveData();
	}
	
	
	/// <summary>
	/// id is the index into achievementList, not the config's id field. The completion flag is
	/// stored under that index.
	/// </summary>
	private void missionComplete(int id){
		achievementList[id].isComplete = true;
		completeAchieveList.Add(achievementList[id]);
		achieveData.achievementPoint +=achievementList[id].achievePoint;
		achievementComplete(id);
		Debug.Log("完成成就" + id);
	}

	
	/// <summary>
	/// Only six counters are folded in here. The play-count and owned-role totals are maintained
	/// directly by playGame and initAchieveData.
	/// </summary>
	public void freshAchieveData(){
		achieveData.totalCollectCoin+=achieveData.curCollectCoin;
		achieveData.totalDistance+=achieveData.curDistance;
		achieveData.totalKickCount+=achieveData.curKickCount;
		achieveData.totalKillBossCount+=achieveData.curKillBossCount;
		achieveData.totalScore+=achieveData.curScore;
		achieveData.totalUseItemCount+=achieveData.curUseItemCount;
	}
	
	/// <summary>
	/// Each value is turned into a string and passed through MD5Code.Encode. Keys must match those
	/// read in initAchieveData exactly, including the spelling of the coin key.
	/// </summary>
	public void saveAchieveData(){
		PlayerPrefs.SetString("achievement_totalCollecetCoin",MD5Code.Encode(achieveData.totalCollectCoin+""));
		PlayerPrefs.SetString("achievement_totalDistance",MD5Code.Encode(achieveData.totalDistance+""));
		PlayerPrefs.SetString("achievement_totalKickCount",MD5Code.Encode(achieveData.totalKickCount+""));
		PlayerPrefs.SetString("achievement_totalKillBossCount",MD5Code.Encode(achieveData.totalKillBossCount+""));
		PlayerPrefs.SetString("achievement_totalOwnRoleCount",MD5Code.Encode(achieveData.totalOwnRoleCount+""));
		PlayerPrefs.SetString("achievement_totalPlayGameCount",MD5Code.Encode(achieveData.totalPlayGameCount+""));
		PlayerPrefs.SetString("achievement_totalScore",MD5Code.Encode(achieveData.totalScore+""));
		PlayerPrefs.SetString("achievement_totalUseItemCount",MD5Code.Encode(achieveData.totalUseItemCount+""));
		PlayerPrefs.SetString("achievement_achievementPoint",MD5Code.Encode(achieveData.achievementPoint+""));
	}
	
	/// <summary>
	/// Missing keys default to an encoded "0", so a first launch parses to 0. A stored value that
	/// does not decode to an integer makes int.Parse throw.
	/// </summary>
	private void initAchieveData(){
		achieveData = new AchievementData();
		achieveData.totalCollectCoin = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("achievement_totalCollecetCoin",MD5Code.Encode("0"))));
		achieveData.totalDistance = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("achievement_totalDistance",MD5Code.Encode("0"))));
		achieveData.totalKickCount = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("achievement_totalKickCount",MD5Code.Encode("0"))));
		achieveData.totalKillBossCount = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("achievement_totalKillBossCount",MD5Code.Encode("0"))));
		
		//求已拥有人数
		int tempCount = 0;
		// The owned-role count is never stored; it is recounted from unlocked roles on every load.
		for(int i = 0; i < RoleManager.self.MaxRoleNum; i++){
			if(RoleManager.self.IsRoleUnlock(i))
				tempCount++;
		}
		achieveData.totalOwnRoleCount = tempCount;
		
		achieveData.totalPlayGameCount = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("achievement_totalPlayGameCount",MD5Code.Encode("0"))));
		achieveData.totalScore = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("achievement_totalScore",MD5Code.Encode("0"))));
		achieveData.totalUseItemCount = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("achievement_totalUseItemCount",MD5Code.Encode("0"))));
		achieveData.achievementPoint = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("achievement_achievementPoint",MD5Code.Encode("0"))));
	}
	
	/// <summary>
	/// Splits the asset on '\r' and drops the last piece, so text like "a\rb\r" gives three pieces
	/// and two achievements. Each line is passed through ProjectUtil.self.uncode before being
	/// parsed as JSON.
	/// </summary>
	private void readConfigData(){
		string content;
		string allContent = achievementTxt.text;
		string[] lines = allContent.Split(new char[]{'\r'});
		achievementList = new AchievementInfo[lines.Length-1];
		for(int i =0 ;i < lines.Length -1;i ++){
			content = lines[i];
			JsonData jd = JsonMapper.ToObject(ProjectUtil.self.uncode(content));
			AchievementInfo am = new AchievementInfo();
			am.id = int.Parse(jd["id"] + "");
			am.name = jd["name"] + "";
			am.type =(AchievementType)(int.Parse(jd["type"] + ""));
			am.quantity =int.Parse(jd["quantity"] + "");
			am.achievePoint = int.Parse(jd["achievePoint"] + "");
			am.reward = jd["reward"] + "";
			am.explain = jd["explain"] + "";
			// Only the value 1 means the achievement counts lifetime totals.
			am.isTotal =int.Parse(jd["isTotal"] + "") == 1;
			// Completion is restored by array index, which is the same key missionComplete writes.
			am.isComplete =isAchievementComplete(i);
			achievementList[i] = am;
		}
	}
		
	private void achievementComplete(int id){
		PlayerPrefs.SetString("achievement_complete" +id,MD5Code.Encode("1"));
	}
	
	private bool isAchievementComplete(int id){
		return int.Parse(MD5Code.Decode(PlayerPrefs.GetString("achievement_complete" +id,MD5Code.Encode("0")))) == 1;
	}
	
	/// <summary>
	/// The reward-claimed flag is stored separately from completion under its own per-index key.
	/// </summary>
	public bool isGotReward(int id){
		return int.Parse(MD5Code.Decode(PlayerPrefs.GetString("achievement_gotReward" +id,MD5Code.Encode("0")))) == 1;
	}
	
	/// <summary>
	/// Only records the claim; nothing is granted here.
	/// </summary>
	public void getReward(int id){
		PlayerPrefs.SetString("achievement_gotReward" +id,MD5Code.Encode("1"));
	}
	
	void Awake(){
		self = this;
	}
	
	void Start () {
		readConfigData();
		initAchieveData();
	}
	

}
