/*
 * Tiger hazard that resets its pose and physics on enable and starts Idle at a random point in the
 * clip, so copies are out of step. It then approaches during play while the player is within
 * distance.
 */
using UnityEngine;

public class TigerControl1 : ItemControl {
	public GameObject tiger;
	
	void OnCollisionEnter(){
		rigidbody.isKinematic = true;
	}
	
	void OnEnable(){
		rigidbody.isKinematic = false;
		Reset();
		tiger.animation.Play("Idle");
		tiger.animation["Idle"].time = Random.Range(0,100)/100f * tiger.animation["Idle"].length;
	}
	
	// Update is called once per frame
	void Update () {
		if(Master.gameState == GameState.Running){
			float dd = Vector3.Distance(transform.position, PlayerControl.self.transform.position);
			if(dd < distance){
				transform.Translate(speed * transform.forward * Time.deltaTime,Space.World);
			}
		}
	}
}
