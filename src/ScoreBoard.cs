/*
 * Shows the results board at the end of a run. On enable it credits boosted coins and distance
 * experience and records a rank entry for long enough runs. It then starts ScoreAnim, which
 * reveals score, coins and distance in turn and counts the score up from the raw value to the
 * boosted total.
 */
using UnityEngine;
using System.Collections;

public class ScoreBoard : MonoBehaviour {
	public UILabel coin;
	public UILabel distance;
	public UILabel score;
	public UILabel scoreAddLabel;
	public UILabel coinAddLabel;
	public UILabel level;
	public UISprite exp;

	private Color sourceColor;
	void Awake()
	{
		sourceColor = coin.color;
	}

	void OnEnable()
	{

		// Coins credited are PlayCoin × (1 + role bonus) × (1 + fairy bonus), floored, e.g. 100 ×
		// 1.2 × 1.1 = 132.
		PlayerData.self.AddCoin(Mathf.FloorToInt(PlayerControl.self.PlayCoin * (1 + RoleManager.self.GetCoinAdd()) * (1 + FairyManager.self.coinAdd)));
		ExpManager.self.AddExp(PlayerControl.self.Distance);
		// Rank data is recorded only when singleSurvivalCount exceeds 30.
		if (PlayerData.self.singleSurvivalCount > 30) {
			RankManager.self.AddRankData (RoleManager.self.roleId.ToString (), PetManager.self.PetId.ToString (), Mathf.FloorToInt(PlayerControl.self.Score * (1 + (ExpManager.self.curLevel / 100.0f)) * (1 + FairyManager.self.scoreAdd)));
		}
		AchievementManager.self.onGameOver();

		StartCoroutine("ScoreAnim");
		score.GetComponent<TweenScale>().Reset();
		score.GetComponent<TweenScale>().enabled = true;
		coin.GetComponent<TweenScale>().Reset();
		coin.GetComponent<TweenScale>().enabled = true;
		coin.color = sourceColor;
		distance.GetComponent<TweenScale>().Reset();
		distance.GetComponent<TweenScale>().enabled = true;
		// The experience bar is 375.2406 units wide at full progress through the current level;
		// ScoreAnim sets it again after the count-up.
		exp.transform.localScale = new Vector3(375.2406f * ExpManager.self.GetCurLevelPercent(), 43.81f, 0);
		level.text = ExpManager.self.curLevel + "";
	}

	IEnumerator ScoreAnim()
	{
		score.text = string.Empty;
		coin.text = string.Empty;
		distance.text = string.Empty;
		scoreAddLabel.text = string.Empty;		
		float totalScore = PlayerControl.self.Score * (1 + (ExpManager.self.curLevel / 100.0f)) * (1 + FairyManager.self.scoreAdd);
		float curScore = PlayerControl.self.Score;
		// Each tick adds 5% of the bonus gap, so the count-up takes about 20 ticks; with no bonus
		// the gap is zero and the loop is skipped.
		float stepf = (totalScore - curScore) * 0.05f;	
		bool isHigh = RankManager.self.isHighScore(Mathf.FloorToInt(totalScore));
	
		if(isHigh)
		{
			PlatformSDKManager.instance.onGameOver(Mathf.FloorToInt(totalScore),Mathf.FloorToInt(PlayerControl.self.Distance),PlayerData.self.susuivalCount);
		}

		Debug.Log("totalScore:"+totalScore);
		yield return new WaitForSeconds(0.1f);
		score.text = Mathf.FloorToInt(totalScore) + "";
		yield return new WaitForSeconds(0.3f);
		coin.text = Mathf.FloorToInt(PlayerControl.self.PlayCoin  * (1 + RoleManager.self.GetCoinAdd()) * (1 + FairyManager.self.coinAdd)).ToString();
		yield return new WaitForSeconds(0.3f);
		distance.text = Mathf.FloorToInt(PlayerControl.self.Distance).ToString()+ "M";
		yield return new WaitForSeconds(0.3f);

		while(curScore < totalScore) {
			yield return new WaitForSeconds(0.01f);
			curScore += stepf;
			score.text = Mathf.FloorToInt(curScore).ToString();
		}

		float targetFillamount = ExpManager.self.GetCurLevelPercent();
		
		level.text = ExpManager.self.curLevel + "";
		exp.transform.localScale = new Vector3(375.2406f * ExpManager.self.GetCurLevelPercent(), 43.81f, 0);
		// The bonus labels show only what the multipliers added, e.g. raw 1000 boosted to 1155
		// shows +155.
		scoreAddLabel.text = "加成\n+" + Mathf.FloorToInt(totalScore - PlayerControl.self.Score) + "";
		coinAddLabel.text = "加成\n+" + Mathf.FloorToInt(PlayerControl.self.PlayCoin * ((1 + RoleManager.self.GetCoinAdd()) * (1 + FairyManager.self.coinAdd) - 1)) + "";
	}
}
