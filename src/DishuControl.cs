/*
 * Switches between two clips depending on how far away the player is, and makes the collider a
 * pass-through trigger whenever the player is invincible; that check runs every frame and also on
 * a half-second poll.
 */
using UnityEngine;
using System.Collections;

public class DishuControl : MonoBehaviour {

	bool active =false;
	public Animation ani;
	public string ani1;
	public string ani2;
	public float activeDis =1000f;
	
	void OnEnable () {
		active =false;
		ani.Play(ani1);

		InvokeRepeating("CheckPlayerState",0.5f,0.5f);
	}

	void CheckPlayerState(){
		//伤害
		if(collider!=null){
			if(PlayerControl.self.invincible){
				collider.isTrigger=true;
			}else{
				collider.isTrigger = false;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		float distance = Vector3.Distance(transform.position,PlayerControl.self.transform.position);
		// With activeDis 1000 and playTime 100, the radius is 1000*(1+0.5) = 1500.
		if(distance<activeDis * (1+PlayerControl.self.playTime*0.005f)){
			// Indexing the Animation by name checks that the clip exists before the coroutine
			// starts it.
			if(ani[ani2]!=null){
				StartCoroutine("Active");
			}
		}else{
			if(ani[ani1]!=null){
				ani.Play(ani1);
			}
		}

		//处理碰撞
		if(PlayerControl.self.invincible){
			collider.isTrigger=true;
		}else{
			collider.isTrigger = false;
		}
	}

	IEnumerator Active(){

		ani.Play(ani2);
		yield return new WaitForSeconds(ani[ani2].length);
	}
}
