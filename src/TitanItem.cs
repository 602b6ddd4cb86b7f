/*
 * Trigger that starts Titan mode whenever the player enters it; it stays active afterward.
 */
using UnityEngine;

public class TitanItem : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	void OnTriggerEnter(Collider other) {
	    if(other.tag == "Player"){
	        PlayerControl.self.StartTitan();
	    }
	}
}
