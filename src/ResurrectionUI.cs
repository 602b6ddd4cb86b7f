/*
 * Runs the revive panel shown after a death. On enable it pulses one of two buttons, then either
 * submits the boosted run score or looks up the player's ranking for it. Each frame it refreshes
 * the diamond and score labels and the hint for missing lives. The boosted score is Score × (1 +
 * curLevel/100) × (1 + scoreAdd), so a raw 1000 at level 10 with a 0.05 fairy bonus gives 1155. An
 * SDK ranking reply arrives through onGotBeatOver, which shows it and stores it for later use by
 * getBeatInfo.
 */
using UnityEngine;
using System.Collections;

public class ResurrectionUI : MonoBehaviour {

	public UILabel diamondNum;
	public UISysFontLabel detailStr;
	public UILabel detail;
	public UISprite retryBtn;
	public UILabel score;
	public UISprite levelTip;

	public GameObject upTip;
	public GameObject mask;
	public GameObject upBtn;
	public GameObject saveBtn;
	int flashNum = 5;
	
	/// <summary>
	/// Pulses one button five times, each cycle taking 0.5 s up to 1.1 scale and 0.5 s back, about
	/// five seconds in all. With fewer than three current lives it points at the upgrade button,
	/// otherwise at the save button. Both scales are reset first so a leftover tween does not
	/// linger.
	/// </summary>
	IEnumerator ShowGuideButton() {
		upBtn.transform.localScale = Vector3.one;
		saveBtn.transform.localScale = Vector3.one;
		
		if(RoleManager.self.CurLifes[RoleManager.self.roleId] < 3) {
			for(int i=0;i<flashNum;i++) {
				TweenScale.Begin(upBtn,0.5f, Vector3.one * 1.1f);
				yield return new WaitForSeconds(0.5f);
				TweenScale.Begin(upBtn,0.5f, Vector3.one * 1.0f);
				yield return new WaitForSeconds(0.5f);
			}
		}
		else {
			for(int i=0;i<flashNum;i++) {
				TweenScale.Begin(saveBtn,0.5f, Vector3.one * 1.1f);
				yield return new WaitForSeconds(0.5f);
				TweenScale.Begin(saveBtn,0.5f, Vector3.one * 1.0f);
				yield return new WaitForSeconds(0.5f);
			}
		}
		yield return 1;
	}

	void Update()
	{
		diamondNum.text = PlayerData.Diamond.ToString();
		score.text = Mathf.FloorToInt(PlayerControl.self.Score).ToString();
		int roleId = RoleManager.self.roleId;
		// The upgrade hint and its mask appear only for role 0 at one life with at most three
		// recorded deaths; OnEnable runs the same test so the panel is right before the first
		// frame.
		if (roleId == 0 && RoleManager.self.CurLifes[roleId] == 1 && PlayerData.self.deadNum<=3) {
			upTip.SetActive(true);
			mask.SetActive(true);
		}
		else{
			upTip.SetActive(false);
			mask.SetActive(false);
		}

		if (RoleManager.self.MaxLifes[RoleManager.self.roleId] > RoleManager.self.CurLifes[RoleManager.self.roleId]) {
			levelTip.gameObject.SetActive(true);
			// The sprite is picked by how many lives are short of the maximum, e.g. max 5 and
			// current 3 select "sw-2".
			levelTip.spriteName = "sw-" + (RoleManager.self.MaxLifes[RoleManager.self.roleId] - RoleManager.self.CurLifes[RoleManager.self.roleId]);
		}
		else{
			levelTip.gameObject.SetActive(false);
		}
	}

	void OnEnable()
	{
		StartCoroutine("ShowGuideButton");

		int roleId = RoleManager.self.roleId;
		if (roleId == 0 && RoleManager.self.CurLifes[roleId] == 1 && PlayerData.self.deadNum<=3) {
			upTip.SetActive(true);
			mask.SetActive(true);
		}
		else{
			upTip.SetActive(false);
			mask.SetActive(false);
		}
		
		// A new high score is pushed to the platform SDK; other scores are not submitted here.
		bool isHigh = RankManager.self.isHighScore(Mathf.FloorToInt(PlayerControl.self.Score * (1 + (ExpManager.self.curLevel / 100.0f)) * (1 + FairyManager.self.scoreAdd)));
		if (isHigh) {
			string score = Mathf.FloorToInt(PlayerControl.self.Score * (1 + (ExpManager.self.curLevel / 100.0f)) * (1 + FairyManager.self.scoreAdd)).ToString();
			PlatformSDKManager.instance.aldeniaSdk.addRankData(score);
		}
		RankManager.self.saveDistance();
		
		if(!PaymentManagerDemo.instance.paymentSdk.isHaveInternet) {			
			detail.text =  "网络不通，无法获取您的排行信息！";
		}
		else {
			Debug.Log("getBeatRatStart.");
			// Non-high scores get a local estimate from getBeatInfo; high scores ask the SDK,
			// whose answer comes back through onGotBeatOver and replaces the label text.
			if(!RankManager.self.isHighScore(Mathf.FloorToInt(PlayerControl.self.Score * (1 + (ExpManager.self.curLevel / 100.0f)) * (1 + FairyManager.self.scoreAdd))))
			{
				detail.text =  "恭喜你成功打败全国[ff0000]"+ Mathf.FloorToInt(getBeatInfo(Mathf.FloorToInt(PlayerControl.self.Score * (1 + (ExpManager.self.curLevel / 100.0f)) * (1 + FairyManager.self.scoreAdd)))) + "%的玩家[-].";
			}
			else{
				PlatformSDKManager.instance.aldeniaSdk.getBeatRat(Mathf.FloorToInt(PlayerControl.self.Score * (1 + (ExpManager.self.curLevel / 100.0f)) * (1 + FairyManager.self.scoreAdd)));

			}
			
		}		
		
	}

	/// <summary>
	/// Estimates the beaten percentage from the last stored ranking pair, drawing random defaults
	/// (percent 30–94, remaining 20000–39999) when none is stored. The pair gives points per
	/// percent, e.g. 50% and 20000 give a factor of 400, so a score of 10000 maps to 25; the result
	/// is clamped to 1–100.
	/// </summary>
	public float getBeatInfo(int score)
	{
		float[] beatInfo = new float[2];
		
		beatInfo[0] = PlayerPrefs.GetInt("beat_percent",Random.Range(30,95));
		beatInfo[1] = PlayerPrefs.GetInt("beat_leaveScore",Random.Range(20000,40000));
		float factor = beatInfo[1]/beatInfo[0];
		
		return Mathf.Min(100f, Mathf.Max(1f, score / factor));
	}

	public void onGotBeatOver(string info)
	{
		 Debug.Log("onGotBeatOver.");
		 // Expects "percent_remaining", where the percent part may carry a "%" that is stripped
		 // before storing. Strings without an underscore are ignored, and non-numeric parts make
		 // int.Parse throw. A remaining score of zero or less means first place.
		 if(info!= null && info.Length > 0)
		 {
		 	string[] parts = info.Split('_');
			if(parts.Length > 1)
			{
				if(int.Parse(parts[1]) <= 0)
				{
					detail.text = "恭喜你成功打败全国[ff0000]所有玩家[-].\n成为第一名！";
				}
				else{
					detail.text = "你已经超过了全国[ff0000]"+ parts[0] + "[-]的玩家.\n距离第一名还差" + parts[1] + "积分.";
				}
				
				setBeatInfo(int.Parse(parts[0].Replace("%",string.Empty)),int.Parse(parts[1]));
			}
		 }
	}

	void setBeatInfo(int percent,int leaveScore)
	{
		 PlayerPrefs.SetInt("beat_percent",percent);
		 PlayerPrefs.SetInt("beat_leaveScore",leaveScore);
	}

	void OnSave()
	{
		PaymentManagerDemo.instance.onPayEquips(6);
	}

	void OnClose()
	{
		UIManager.self.ShowPanel(UIManager.self.RescurrectionUI, false);
		UIManager.self.ShowPanel(UIManager.self.ScoreCountUI, true);
		RankManager.self.AddRankData(RoleManager.self.roleId.ToString(), PetManager.self.PetId.ToString(), Mathf.FloorToInt(PlayerControl.self.Score * (1 + (ExpManager.self.curLevel / 100.0f)) * (1 + FairyManager.self.scoreAdd)));
		ScoreCountPanel.self.UpdatePlayerData();
    }

	void OnUpgrade()
	{
		upTip.SetActive(false);
		UIManager.self.ShowPanel(UIManager.self.UpgradeUI, true);
	}

	void OnAward()
	{
		UIManager.self.ShowPanel(UIManager.self.PuzzleUI, true);
	}
	
	void onRankClick()
	{
		SDKLinkUIManager.instance.showRank();
	}

}
