/*
 * Obstacle that moves like ItemControl and plays Idle only while the game runs; its collider
 * becomes a pass-through trigger whenever the player is invincible.
 */
using UnityEngine;

public class GunMuControll : ItemControl {
	public GameObject gunmu;
	public string animName = "Idle";
	void OnEnable () {
		Reset();
	}
	// Update is called once per frame
	void Update () {
		UpdateItem();
		if(Master.gameState == GameState.Running){
			gunmu.animation.Play("Idle");
		}else{
			gunmu.animation.Stop();
		}
		collider.isTrigger = PlayerControl.self.invincible;
	}
}
