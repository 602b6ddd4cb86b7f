/*
 * Drives the pet's animation each frame: mostly Run, with a random Idle break after five seconds.
 * The pet is hidden once the game state is Die.
 */
using UnityEngine;
using System.Collections;

public class PetControl : MonoBehaviour {

	float upTime = 0;
	bool canPlayRun =true;
	public void Jump(){
		if(animation["Jump"]!=null){
			animation.Play("Jump");
		}
	}
	
	IEnumerator PlayJump(){
		animation.Play("Jump");
		yield return new WaitForSeconds(animation["Jump"].length);
	}

	// Update is called once per frame
	void Update () {
		if(Master.gameState == GameState.Die){
			this.gameObject.SetActive(false);
		}
		Run ();
	}
	public void Run(){
		upTime += Time.deltaTime;
		if(canPlayRun){
			animation.Play("Run");
		}
		if(upTime>5+animation["Idle"].length){
			upTime=0;
			animation.CrossFade("Run");
			canPlayRun=true;
		}else if(upTime>5){
			// Random.Range(0,100) gives 0 to 99, so rolls of 51 to 99 (49 percent) start Idle. A
			// failed roll while running resets the five-second wait.
			if(Random.Range(0,100)>50){
				canPlayRun=false;
				animation.Play("Idle");
			}else{
				if(canPlayRun){upTime = 0;}
			}
		}
	}
	public void Slide(){
		if(animation["Jump"] != null){
			animation.Play("Jump");
		}
	}
}
