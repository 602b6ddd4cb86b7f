/*
 * When the player enters this guide trigger, it chooses by type whether GuideUI shows a gesture,
 * sets the player's respawn point, and arms itself. While the game is unpaused and running, Update
 * then waits for the expected gesture, or an active helmet for the Helmet guide, before unlocking
 * player actions and hiding the guide.
 */
using UnityEngine;

public class ShowGuide : MonoBehaviour {
	
	public Gesture gestrue;
	public int targetPath;
	public int type;
	private bool isActive;
	
	void Start () {
		
	}
	
	void Update () {
		if(isActive)
		{
			if(!UIManager.self.PauseUI.activeSelf && Master.gameState == GameState.Running)
			{
				if(gestrue == Gesture.Helmet && PropManager.self.isHelmet)
				{
					PlayerControl.self.UnLockAction();
					Master.gameState = GameState.Running;
					GuideUI.self.Hide();
					isActive = false;
				}
				else if(PlayerControl.self.GetGestureId() == gestrue)
				{
					PlayerControl.self.UnLockAction();
					Master.gameState = GameState.Running;
					GuideUI.self.Hide();
					isActive = false;
				}
			}
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{
			isActive = true;
			if(type == 1)
			{
				// Type 1 points the player toward targetPath: with target 1, path 2 shows left,
				// path 0 shows right, and being on target hides the guide.
				if(PlayerControl.self.curPath > targetPath)
				{
					GuideUI.self.Show(Gesture.left);
				}
				else if(PlayerControl.self.curPath < targetPath)
				{
					GuideUI.self.Show(Gesture.right);
				}
				else
				{
					GuideUI.self.Hide();
				}
				GuideUI.self.SetData(type,targetPath);
			}
			else if(type == 2)
			{
				if(PlayerControl.self.curPath == targetPath)
				{
					GuideUI.self.Show(gestrue);
				}
				else
				{
					GuideUI.self.Hide();
				}
				GuideUI.self.SetData(type,targetPath);
			}
			else if(type == 3)
			{
				// Type 3 behaves like type 2 but does not pass data to GuideUI.
				if(PlayerControl.self.curPath == targetPath)
				{
					GuideUI.self.Show(gestrue);
				}
				else
				{
					GuideUI.self.Hide();
				}
			}
			else if(type == 4)
			{
				// Type 4 shows the prompt only when the player is off targetPath.
				if(PlayerControl.self.curPath != targetPath)
				{
					GuideUI.self.Show(gestrue);
				}
				else
				{
					GuideUI.self.Hide();
				}
			}
			else
			{
				GuideUI.self.Show(gestrue);
			}
			// The respawn point is 10 units back along world z, on the player's current path.
			PlayerControl.self.surrectionPoint = PlayerControl.self.transform.position - new Vector3(0,0,10);
			PlayerControl.self.surrectionPath = PlayerControl.self.curPath;
		}
	}
}
