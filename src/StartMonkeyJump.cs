/*
 * Launch pad for a monkey swing. Touching the player calls LockShift(0), snaps them here, starts a
 * high jump and sets isStartMonkeyJump so that MonkeyJump will accept them.
 */
using UnityEngine;

public class StartMonkeyJump : MonoBehaviour {
	public float gravity = 40;
	public float upSpeed = 40;
	
	void OnEnable(){
		PlayerControl.self.isStartMonkeyJump = false;
	}
	void OnTriggerEnter(Collider other){
		if(other.tag == "Player"){
			PlayerControl.self.LockShift(0);
			PlayerControl.self.transform.position = transform.position;
			PlayerControl.self.StartHighJump(upSpeed,gravity);
			PlayerControl.self.isHighJump = false;
			PlayerControl.self.isStartMonkeyJump = true;
	    }
	}
}
