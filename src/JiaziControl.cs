/*
 * Plays Idle, then polls every half second to make the collider a trigger while the player is
 * invincible.
 */
using UnityEngine;

public class JiaziControl : MonoBehaviour {

	void OnEnable () {
		animation.Play("Idle");

		InvokeRepeating("CheckPlayerState",0.5f,0.5f);
	}
	void CheckPlayerState(){
		//伤害
		if(PlayerControl.self.invincible){
			collider.isTrigger = true;
		}else{
			collider.isTrigger = false;
		}
	}

	void OnDisable(){
		CancelInvoke("CheckPlayerState");
	}
}
