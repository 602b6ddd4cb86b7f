/*
 * Prop shop panel. On enable it replays the slide-in tween, and Update shows the owned count of
 * four props each frame. Some buy handlers open a payment with a code, while others add one prop
 * directly without paying. OnClose hides the panel and restores the game state saved in
 * Master.preGameState.
 */
using UnityEngine;

public class PropUI : MonoBehaviour {
	
	public GameObject tweenBoard;
	
	
	public UILabel helmetNum;
	public UILabel playtimeDoubleCoinNum;
	public UILabel startFlyerNum;
	public UILabel magnetNum;
	
	public UISysFontLabel helmetNum1;
	public UISysFontLabel playtimeDoubleCoinNum1;
	public UISysFontLabel startFlyerNum1;
	public UISysFontLabel magnetNum1;

	// Use this for initialization
	void OnEnable () {
	
		TweenPosition tp=tweenBoard.GetComponent<TweenPosition>();
		tp.Reset();
		tp.enabled=true;
	}
	
	// Update is called once per frame
	void Update () {
	
		// Counts come from static PropManager members; the UISysFontLabel fields are not updated
		// here.
		helmetNum.text="已有:"+PropManager.helmetNum.ToString();
		playtimeDoubleCoinNum.text="已有:"+PropManager.playtimeDoubleCoinNum.ToString();
		startFlyerNum.text="已有:"+PropManager.startFlyerNum.ToString();
		magnetNum.text="已有:"+PropManager.magnetNum.ToString();
	}
	
	
	#region//按钮事件
	
	void BuyHelmet()
	{
		PaymentManagerDemo.instance.onPayEquips(801);
		
	}
	
	void BuyRescusive()
	{
		// Adds the prop at once, with no payment step.
		PropManager.self.AddPropNum(PropType.Rescusive,1);
	}
	
	void BuyFlyer()
	{
		PropManager.self.AddPropNum(PropType.StartFlyer,1);
	}
	
	void BuyDoubleCoin()
	{
		PropManager.self.AddPropNum(PropType.PlayTimeDoubleCoin,1);
	}
	
	void OnClose()
	{
		UIManager.self.ShowPanel(UIManager.self.PropUI,false);	
		// Returns the game to the state it was in before this panel opened.
		Master.gameState=Master.preGameState;
	}
	
	
	void BuyParkage()
	{
		
		PaymentManagerDemo.instance.onPayEquips(8);
	}
	
	
	
void BuyStartFly()
	{
		PaymentManagerDemo.instance.onPayEquips(803);
	}
	
	void BuyMagnet()
	{
		PaymentManagerDemo.instance.onPayEquips(802);
	}
	
	
void BuyGoldBox()
	{
		PaymentManagerDemo.instance.onPayEquips(806);
	}
	
void BuyPlaytimeDouble()
	{
		PaymentManagerDemo.instance.onPayEquips(804);
	}
	#endregion
}
