/*
 * Moves a start-scene character along a SplineController set through SetSplineRun, playing the run
 * animation every frame. Touching an object named shoot plays Start and a gunshot, then starts the
 * scene camera animation. While the coroutine runs, an isGuangTou character stops advancing along
 * the spline.
 */
using UnityEngine;
using System.Collections;

public class StartPlayerCtrl : MonoBehaviour {
	
	private float playTime = 0.0f;
	private SplineController splineCtrl;
	
	private bool isPause = false;
	
	public bool isGuangTou;
	public bool isXiongEr;

	void Start () {

	}

	public void SetSplineRun(SplineController _splineCtrl){

		splineCtrl = _splineCtrl;
	}
	
	void Update () {
		if(splineCtrl != null&&!isPause){
			// playTime counts only unpaused time, so a paused character resumes from the same
			// spline point.
			playTime +=Time.deltaTime;
			SplineRun();
		}
	}
	
	private void SplineRun(){

		transform.position = splineCtrl.getPointAtTime(playTime);
		if(isGuangTou){
			transform.rotation = splineCtrl.getQuaternionAtTime(playTime)*Quaternion.Euler(0,180,0);
		}else{
			// With a factor of deltaTime*80, any frame longer than 1/80 s makes the rotation snap
			// straight to the spline.
			transform.rotation = Quaternion.Lerp(transform.rotation, splineCtrl.getQuaternionAtTime (playTime), Time.deltaTime* 80);
		}

		if(!isXiongEr){
			animation.Play("Run");
		}else{
			animation.Play("Bear2Run");
		}

	}
	
	void OnTriggerEnter(Collider other) {
		if(other.gameObject.name=="shoot"){
			if(isGuangTou){
				isPause=true;
			}
			StartCoroutine("PlayShoot");
		}
	}
	
	IEnumerator  PlayShoot() {
		animation.Play("Start");
		//延时
		yield return new WaitForSeconds(0.8f);
		MusicManager.self.PlayGunShoot();	
		// The two waits together last the length of the Start clip, so the pause ends when the
		// clip ends.
		yield return new WaitForSeconds(animation["Start"].length-0.8f);
		isPause=false;
		transform.parent.gameObject.GetComponent<StartScene>().sceneCamera.animation.Play("sceneCamera2");
	}
}
