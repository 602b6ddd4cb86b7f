/*
 * Pickup that hides itself and starts tiger driving when the player touches it.
 */
using UnityEngine;

public class TigerDriveItem : MonoBehaviour {
	
// Use this for initialization
	void Start () {
		
	}
	void OnTriggerEnter(Collider other) {
	    if(other.tag == "Player"){
			gameObject.SetActive(false);
	        PlayerControl.self.StartTigerDrive();
	    }
	}
}
