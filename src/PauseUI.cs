/*
 * Pause panel. On enable it replays every child slide tween and shows score, coins and distance;
 * Update keeps the score current. Menu returns to the main menu and hides the guide when it is
 * active. Resume and Close hide this panel, show the run UI and resume through GameManager. Each
 * Buy handler adds one prop and refreshes its label.
 */
using UnityEngine;

public class PauseUI : MonoBehaviour {
	
	public UILabel score;
	public UILabel coin;
	public UILabel distance;//飞行距离
	public UILabel level;//等级
	public UISprite exp;//经验值
	
	public UILabel helmetNum;
	public UILabel playtimeDoubleCoinNum;
	public UILabel startFlyerNum;
	
	public UILabel rescusiveNum;
	
	
	
	
	#region //按钮事件
	private void OnMenu()
	{
		UIManager.self.ShowPanel(UIManager.self.PauseUI, false);
		UIManager.self.ShowPanel(UIManager.self.GameRunUI,false);
		GameManager.self.OnMenu();
		
		
		if (PlayerData.self.isGuide)
		{
			GuideUI.self.Hide();
		}
		
	}
	
	private void OnEnable()
	{
		TweenPosition []tween=GetComponentsInChildren<TweenPosition>();
		foreach(TweenPosition tp in tween)
		{
			tp.Reset();
			tp.enabled=true;
			
		}
		
		
		// Values are floored, so a score of 123.9 shows "123" and a distance of 45.6 shows "45M".
		score.text=Mathf.FloorToInt(PlayerControl.self.Score).ToString();
		coin.text=PlayerControl.self.PlayCoin.ToString();
		distance.text=Mathf.FloorToInt(PlayerControl.self.Distance).ToString()+"M";
	}
	
	private void OnResume()
	{
		UIManager.self.ShowPanel(UIManager.self.PauseUI,false);
		UIManager.self.ShowPanel(UIManager.self.GameRunUI,true);
		// Started on GameManager rather than here, because Unity stops a coroutine when its own
		// object is deactivated, and this panel is hidden on the line above.
		GameManager.self.StartCoroutine("ResumeGameThread");
	}
	
	void OnClose()
	{
		OnResume();
	}
	
	
	void Update()
	{
		// Only the score is refreshed per frame; coins and distance keep their OnEnable values.
		score.text=Mathf.FloorToInt(PlayerControl.self.Score).ToString();
	}
	
	#endregion
	
	void BuyDoublecoin()
	{
		PropManager.self.AddPropNum(PropType.PlayTimeDoubleCoin,1);
		playtimeDoubleCoinNum.text=PropManager.PlaytimeDoubleCoinNum.ToString();
	}
	
	void BuyStartFlyer()
	{
		PropManager.self.AddPropNum(PropType.StartFlyer,1);
		startFlyerNum.text=PropManager.StartFlyerNum.ToString();
	}
	
	//购买救援道具
	void BuyRescusive()
	{
		PropManager.self.AddPropNum(PropType.Rescusive,1);
		// Unlike the other counts, which are static, this one is read from the instance.
		rescusiveNum.text=PropManager.self.rescusiveNum.ToString();
	}
	void BuyHelmet()
	{
		PropManager.self.AddPropNum(PropType.Helmet,1);
		helmetNum.text=PropManager.HelmetNum.ToString();
	}

}
