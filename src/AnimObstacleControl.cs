/*
 * Poses the obstacle clip on enable, then plays it once the player is within a radius that widens
 * as playTime grows.
 */
using UnityEngine;

public class AnimObstacleControl : MonoBehaviour {

	public Animation ani;
	public bool isRandom;
	public string animName="Idle";
	public float distance =500;
	void OnEnable () {
		if(isRandom){
			ani[animName].time = Random.Range(0,100)/100.0f*ani[animName].length;
		}else{
			ani[animName].time =0;
		}
		ani.Sample();
	}
	
	// Update is called once per frame
	void Update () {
		float d = Vector3.Distance(transform.position,PlayerControl.self.transform.position);
		// The radius grows with playTime: a distance of 500 at playTime 200 gives 500*(1+1) =
		// 1000.
		if(d<distance*(1+PlayerControl.self.playTime*0.005f)){
			ani.Play(animName);
		}
	}
}
