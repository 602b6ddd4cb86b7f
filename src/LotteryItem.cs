/*
 * Lottery ticket pickup: touching the player shows the award spark, adds one ticket to the
 * player's data and destroys the pickup.
 */
using UnityEngine;

public class LotteryItem : MonoBehaviour {
	
	
	// Use this for initialization
	void Start () {
		
	}
	void OnTriggerEnter(Collider other) {
	    if(other.tag == "Player"){
	 		PlayerControl.self.createAwardSpard();
			PlayerData.self.AddLotteryNum(1);
	        GameObject.Destroy(this.gameObject);
	    }
	}
}
