/*
 * Overhead obstacle whose collider turns into a trigger while the player is splining, sliding or
 * invincible. A non-spline item always counts as a slide obstacle. A spline item counts only if
 * the player is sliding and otherwise kills the player, unless a helmet absorbs the hit and the
 * obstacle is hidden.
 */
using UnityEngine;

public class SlideItem : MonoBehaviour {
	
	public bool isSpline;
	
	// Update is called once per frame
	void  Update () {
		if(PlayerControl.self.isSpline || PlayerControl.self.isSlide || PlayerControl.self.invincible){
			collider.isTrigger = true;
		}else{
			collider.isTrigger = false;
		}
	}
	
	void OnTriggerEnter(Collider other) {
	    if(other.tag == "Player"){
			if(isSpline) {
				if(PlayerControl.self.isSlide){
					PlayerData.self.AddSlideObstacle();
				} else {
					SetDead();
				}
			} else {
				PlayerData.self.AddSlideObstacle();
			}
	    }
	}
	
	private void SetDead(){
		if(PropManager.self.isHelmet || FairyManager.self.isFairyHelmet){
			PropManager.self.DestroyHelmet();
			PlayerControl.self.CreateCollisionSmoke();
			
			if(gameObject.transform.parent.GetComponent<MapNode>() != null){
				gameObject.SetActiveRecursively(false);
			}else{
				gameObject.transform.parent.gameObject.SetActiveRecursively(false);
			}
		}else{
			PlayerControl.self.SetDead(DeadMode.Hithead);
		}
	}
}
