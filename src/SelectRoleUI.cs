/*
 * Shows one role model at a time from the children of roles. curRoleId is 1-based, so the child
 * index is curRoleId-1, while RoleManager.roleId is 0-based. A switch plays WalkOutMirror and
 * waits for its length, then hides that model, shows its neighbour, and plays WalkIntoMirror with
 * Idle queued after it. Update swaps the select button sprite each frame depending on whether the
 * shown role is the selected one.
 */
using UnityEngine;
using System.Collections;

public class SelectRoleUI : MonoBehaviour {
	
	public GameObject buttons;
	public GameObject roles;
	private int MaxRoles;
	public UISprite selectBtn;
	private int curRoleId = 1;
	
	void Start () 
	{
		// The number of children sets the upper limit of curRoleId.
		MaxRoles = roles.transform.childCount;
	}
	
	void Update () 
	{
		if (curRoleId - 1 == RoleManager.self.roleId) 
		{
			selectBtn.spriteName = "77";
		}
		else
		{
			selectBtn.spriteName = "76";
		}
	}
	
	public void ShowRole()
	{
		
		GameObject role = roles.transform.GetChild (curRoleId - 1).gameObject;
		role.SetActive (true);
		role.animation.Play ("WalkIntoMirror");
		role.animation.PlayQueued("Idle");
	}
	
	public void HideRole()
	{
		GameObject role = roles.transform.GetChild (curRoleId - 1).gameObject;
		role.SetActive (false);
	}
	
	void OnNext()
	{
		
		// StopAllCoroutines cancels any switch still running, so two switches never change
		// curRoleId at once.
		if (curRoleId < MaxRoles) 
		{
			StopAllCoroutines();
			StartCoroutine("SwitchToNextRole");		
		}
	}
	
	IEnumerator SwitchToNextRole()
	{
		GameObject role = roles.transform.GetChild (curRoleId - 1).gameObject;
		role.animation.Play ("WalkOutMirror");
		yield return new WaitForSeconds(role.animation["WalkOutMirror"].length);
		role.SetActive (false);
		
		curRoleId ++;
		role = roles.transform.GetChild (curRoleId - 1).gameObject;
		role.SetActive (true);
		MusicManager.self.PlayRoleMusic (true);
		role.animation.Play ("WalkIntoMirror");
		role.animation.PlayQueued("Idle");
	}
	
	void OnPre()
	{
		if (curRoleId > 1) 
		{
			StopAllCoroutines();
			StartCoroutine("SwitchToPreRole");
		}
	}
	
	IEnumerator SwitchToPreRole()
	{
		GameObject role = roles.transform.GetChild ((curRoleId - 1)).gameObject;
		role.animation.Play ("WalkOutMirror");
		yield return new WaitForSeconds(role.animation["WalkOutMirror"].length);
		role.SetActive (false);
		
		curRoleId --;
		role = roles.transform.GetChild (curRoleId - 1).gameObject;
		role.SetActive (true);
		role.animation.Play ("WalkIntoMirror");
		role.animation.PlayQueued("Idle");
	}
	
	/// <summary>
	/// Converts to RoleManager's 0-based id.
	/// </summary>
	void OnSelect()
	{
		RoleManager.self.roleId = curRoleId - 1;
	}
	
	void OnAttri()
	{
		buttons.SetActive (false);
	}
	
	void CloseRoleInfo()
	{
		buttons.SetActive (true);
	}
}
