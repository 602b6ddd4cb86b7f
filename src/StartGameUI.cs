/*
 * Start prompt shown for showTime seconds (3 by default), offering a start flyer and double coins.
 * OnEnable restarts the timer and starts flying at once for the monkey king role. Update refreshes
 * the flyer count and closes the panel once the timer passes showTime.
 */
using UnityEngine;

public class StartGameUI : MonoBehaviour {

	public static StartGameUI self;
	public UILabel doubleCoinNum;
	public UILabel flyerNum;
	public GameObject flyButton;
	public GameObject doubleCoinBtn;
	private float upTime = 0f;
	public bool isActive = true;
	public static float showTime = 3;
	
	/// <summary>
	/// self stays null until this component's Start has run.
	/// </summary>
	void Start () {
		self = this;
	}
	
	void OnEnable () {
		upTime = 0f;

		if (RoleManager.self.isMonkeyKing ()) 
		{
			flyButton.SetActive(false);
			MusicManager.self.PlayFly();
			PlayerControl.self.StartFly (50, 40, PropManager.self.GetStartFlyerTime (), 2);
		}
	}
	
	void Update () {
		
		flyerNum.text = PropManager.self.GetPropNum ( PropType.StartFlyer ).ToString ();

		upTime += Time.deltaTime;

		if (upTime > showTime) 
		{
			UIManager.self.ShowPanel (UIManager.self.StartGameUI, false);
		}
	}
	
	/// <summary>
	/// With a flyer in stock, it spends one, records the use and the achievement, starts the flight
	/// and hides the button. With none, it saves the current state in Master.preGameState, pauses
	/// the game and opens PropUI.
	/// </summary>
	void OnFly()
	{
		if (PropManager.self.GetPropNum (PropType.StartFlyer) > 0) 
		{
			PropManager.self.AddPropNum (PropType.StartFlyer, -1);
			MusicManager.self.PlayFly();
			PlayerData.self.UseItem(ItemType.StartFlyer, 1);
			PlayerControl.self.StartFly( 50, 40, PropManager.self.GetStartFlyerTime (), 3);
			AchievementManager.self.useItem ();
			flyButton.SetActive(false);
		}
		else
		{
			Master.preGameState = Master.gameState;
			Master.gameState = GameState.Pause;
			UIManager.self.ShowPanel (UIManager.self.PropUI, true);
		}
		
	}
	
	/// <summary>
	/// Does nothing when no double-coin item is left.
	/// </summary>
	void OnDouble()
	{
		if (PropManager.self.GetPropNum (PropType.PlayTimeDoubleCoin) > 0) 
		{
			PropManager.self.AddPropNum (PropType.PlayTimeDoubleCoin, -1);
			PlayerData.self.UseItem(ItemType.PlaytimeDoubleCoin, 1);
			PropManager.self.StartPlayTimeDoubleCoin();
			doubleCoinBtn.SetActive(false);
		}
	}
}
