/*
 * Handles the shop tab buttons. Each one sets UIManager's mirror and prop views and the role
 * panel. OnBack closes both views, hides the role, closes the shop and returns to the main screen.
 */
using UnityEngine;

public class ShopUI : MonoBehaviour {
	
	public GameObject RolePanel;
	public GameObject PropPanel;
	public UIHouse uiHouse;
	void Start () {
	
	}
	
	void Update () {
	
	}

	void OnRole()
	{
		uiHouse.CloseMirror ();
		uiHouse.CloseProp ();
		RolePanel.SetActive (true);
	}

	void OnProp()
	{
		uiHouse.OpenMirror ();
		uiHouse.CloseProp ();
		RolePanel.SetActive (false);
	}

	/// <summary>
	/// Leaves RolePanel as it is.
	/// </summary>
	void OnSkill()
	{
		uiHouse.OpenMirror ();
		uiHouse.OpenProp ();
	}

	void OnPet()
	{

	}

	void OnBack()
	{
		uiHouse.CloseProp ();
		uiHouse.CloseMirror ();
		uiHouse.selectRole.HideRole ();
		UIManager.self.ShowPanel (UIManager.self.ShopUI, false);
		UIManager.self.ShopBackMain ();
	}
}
