/*
 * Shows the daily login reward. PlayerPrefs "loginDay" holds an MD5Code-encoded
 * "dayOfMonth_loginDay_flag" string. getLoginDay treats a stored day that differs from today as a
 * new day and adds one to the streak. On the same day, a flag of 0 still means unclaimed. The
 * streak is capped at 7. show passes straight on to the next pop window when the reward is
 * claimed. OnSure grants the reward and saves today's day with flag 1.
 */
using UnityEngine;

public class SevenDayRewardUI : MonoBehaviour {
	
	private int loginDay = 1;
	private bool isGet = true;
	public UISprite arrowSp;
	
	public GameObject[] items;

	public void show()
	{
		getLoginDay();
		if(isGet)
		{
			UIManager.self.isShowingPopWin = false;
			UIManager.self.showPopWindows();
			return ;
		}
		UIManager.self.isShowingPopWin = true;
		
		gameObject.SetActive(true);
		
		// items needs at least seven entries, because the arrow sits 6.5 to the right of entry
		// loginDay-1.
		arrowSp.transform.localPosition = items[loginDay-1].transform.localPosition + new Vector3(6.5f,0,0);
		
		FairyManager.self.BuyTimes = 0;
		FairyManager.self.DeleteTimes = 0;
	}

	private void OnSure()
	{
		if(loginDay >= 7)
		{
			loginDay = 7;
		}
		
		PlayerPrefs.SetString("loginDay",MD5Code.Encode(System.DateTime.Now.Day+"_"+loginDay+"_1"));
		
		// Day 3 gives 2 honey and day 6 gives 5 honey. Any other day gives loginDay*500 coins, so
		// day 4 gives 2000 and day 7 gives 3500.
		if(loginDay==3)
		{
			ItemDropMgr.SetFoodHoney(ItemDropMgr.GetFoodHoney() + 2);
			UIManager.self.showAlertTip("恭喜获得蜂蜜x2");
		}else if(loginDay==6)
		{
			ItemDropMgr.SetFoodHoney(ItemDropMgr.GetFoodHoney() + 5);
			UIManager.self.showAlertTip("恭喜获得蜂蜜x5");
		}else
		{
			PlayerData.self.AddCoin(loginDay*500);
			UIManager.self.showAlertTip("恭喜获得金币x"+loginDay*500);
		}

		gameObject.SetActive(false);
		UIManager.self.isShowingPopWin = false;
		UIManager.self.showPopWindows();
	}
	
	private void getLoginDay()
	{
		// The default "-1_0_0" never matches today's day, so a first launch yields loginDay 1.
		string loginDayStr = MD5Code.Decode(PlayerPrefs.GetString("loginDay",MD5Code.Encode("-1_0_0")));

		string[] dataArr = loginDayStr.Split("_"[0]);
		
		loginDay = int.Parse(dataArr[1]);
		isGet = true;
		
		if(int.Parse(dataArr[0]) != System.DateTime.Now.Day)
		{
			isGet = false;
			loginDay++;
		}else
		if(int.Parse(dataArr[2]) == 0)//today is not get
		{
			isGet = false;
		}
			
		if(loginDay >= 7)
		{
			loginDay = 7;
		}
	}
}
