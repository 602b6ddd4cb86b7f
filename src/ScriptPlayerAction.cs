/*
 * A trigger that runs one configured PlayerAction when an object tagged Player enters it, mostly
 * by calling PlayerControl. param carries the lane, path, boss, scene or map number for the
 * actions that need one.
 */
using UnityEngine;

public class ScriptPlayerAction : MonoBehaviour {
	public  PlayerAction action;
	public int param;

	void OnTriggerEnter (Collider other) {
		if(other.tag=="Player"){

			switch(action){
					case PlayerAction.MoveLeft:
						PlayerControl.self.MoveLeft();
						break;
					case PlayerAction.MoveRight:
						PlayerControl.self.MoveRight();
						break;
					case PlayerAction.LockShift:
						PlayerControl.self.LockShift(param);
						break;
					case PlayerAction.DeletePath:
						PlayerControl.self.DeletePath(param);
						break;
					case PlayerAction.UnDeletePath:
						PlayerControl.self.UnDeletePath();
						break;
					case PlayerAction.UnlockShift://解除轨道锁定
						PlayerControl.self.UnlockShift();
						break;	
					case PlayerAction.PlayAnim://播放动画
						// PlayAnim, HideStartUI and PauseGame are matched but do nothing.
						break;
					case PlayerAction.StartBoss://开始战斗(Boss战)
						PlayerControl.self.StartBoss(param);
							break;	
					// Switches to guide mode and opens GuideUI.
					case PlayerAction.StartGuide:
						Master.gameMode=GameMode.Guide;
						PlayerData.self.isGuide=true;
						UIManager.self.ShowPanel(UIManager.self.GuideUI, true);
						break;
				case PlayerAction.EndGuide:
						PlayerData.self.isGuide=false;
						Master.gameMode=GameMode.NormalRun;
						GuideUI.self.Hide();
						// Records the current position as preLocation, then stores isGuide=1 in
						// PlayerPrefs before unlocking player input.
						PlayerControl.self.preLocation=PlayerControl.self.transform.position;
						PlayerPrefs.SetInt("isGuide",1);
						PlayerControl.self.UnLockAction();
						break;
				case PlayerAction.HideStartUI:
					break;
				case PlayerAction.ShowStartUI:
					UIManager.self.ShowStartGameUI();
					break;	
				case PlayerAction.PauseGame:
					break;
					case PlayerAction.EndDriverTiger:

						PlayerControl.self.EndDriverTiger();
						break;
				case PlayerAction.LoadMap:
					SceneLoadManager.self.ChangeScene(param);
					break;
				case PlayerAction.AddTranslateMap:			
					MapManager.self.AddTranslateMap(param);
					break;
				case PlayerAction.HideGuide:
					GuideUI.self.Hide();
					break;

			}
		}
	}
}
