/*
 * Panel switching helpers. The parent must carry a UIHouse. Entering the shop hides XiongDa.
 * Returning from it shows XiongDa again and stops the UI camera's animation before the main UI
 * opens.
 */
using UnityEngine;

public class UICameraControl : MonoBehaviour {
	
	void Start () {
	
	}
	
	void Update () {
	
	}
	
	public void ShowShopUI()
	{
		transform.parent.GetComponent<UIHouse>().HideXiongDa();
		
		UIManager.self.ShowPanel(UIManager.self.ShopUI,true);
	}

	public void ShowMissionUI()
	{
		UIManager.self.ShowPanel(UIManager.self.MissionUI,true);
	}

	public void ShopBackMain()
	{
		transform.parent.GetComponent<UIHouse>().ShowXiongDa();
		UIManager.self.UICamera.animation.Stop ();

		UIManager.self.ShowPanel(UIManager.self.MainUI, true);
	}

	public void ShowMainUI()
	{
		UIManager.self.ShowPanel (UIManager.self.MainUI, true);
	}
}
