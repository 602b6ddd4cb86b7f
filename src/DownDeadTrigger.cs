/*
 * Keeps the collider solid only while the player is jumping; in every other state it is a trigger.
 */
using UnityEngine;

public class DownDeadTrigger : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if(PlayerControl.self.playerState!=PlayerState.jump){
			collider.isTrigger = true;
		}else{
			collider.isTrigger =false;
		}
	}
}
