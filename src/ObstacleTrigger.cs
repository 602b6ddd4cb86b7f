/*
 * Each frame, makes the collider a trigger while the player is invincible.
 */
using UnityEngine;

public class ObstacleTrigger : MonoBehaviour {

	void Update () {
		if(PlayerControl.self.invincible){
			collider.isTrigger=true;
		}else{
			collider.isTrigger = false;
		}
	}
}
