/*
 * Puzzle-piece pickup: touching the player shows the award spark, plays the box animation on the
 * run UI and destroys the pickup.
 */
using UnityEngine;

public class PuzzleItem : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	void OnTriggerEnter(Collider other) {
	    if(other.tag == "Player"){
	 		PlayerControl.self.createAwardSpard();
		    GameRunUI.self.PlayBoxAni();
	        GameObject.Destroy(this.gameObject);
	    }
	}
}
