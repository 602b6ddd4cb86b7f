/*
 * Obstacle that moves against its own forward axis during play while the player is within
 * distance. It becomes a trigger while the player slides or is invincible, and counts a slide
 * obstacle when the player passes through.
 */
using UnityEngine;

public class TwoMonkeyControl : ItemControl {

	// Update is called once per frame
	void Update () {
		if(Master.gameState == GameState.Running && active){
			float dd = Vector3.Distance(transform.position, PlayerControl.self.transform.position);
			if(dd < distance){
				transform.Translate(-transform.forward * Time.deltaTime * speed,Space.World);
			}
		}
		
		if(PlayerControl.self.isSlide || PlayerControl.self.invincible){
			collider.isTrigger = true;
		}else{
			collider.isTrigger = false;
		}
	}
	void OnTriggerEnter(Collider other) {
	    if(other.tag == "Player"){
			PlayerData.self.AddSlideObstacle();
	    }
	}
}
