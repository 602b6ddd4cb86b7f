/*
 * Hazard whose animation is rewound to its first frame on enable. Type 1 moves like ItemControl
 * and animates only during play. Any other type stays in place and starts animName once the player
 * is within distance.
 */
using UnityEngine;

public class TuitujiControl : ItemControl {
	public GameObject gunmu;
	public string animName = "Idle";
	public int type = 1;
	
	void OnEnable(){
		gunmu.animation[animName].time = 0;
		gunmu.animation.Sample();
		Reset();
	}
	// Update is called once per frame
	void Update () {
		if(type == 1){
			UpdateItem();
			if(Master.gameState == GameState.Running){
				gunmu.animation.Play(animName);
			}else{
				gunmu.animation.Stop();
			}
		}else{
			float dd = Vector3.Distance(transform.position, PlayerControl.self.transform.position);
			if(dd<distance){
				gunmu.animation.Play(animName);
			}
		}
	}
}
