/*
 * Monkey that swings the player onward. It stays hidden until the player comes close, then plays
 * Ready followed by Idle. A touch counts only after StartMonkeyJump has set isStartMonkeyJump. The
 * touch runs Swap, which hangs the player from monkeyHand at slowed time and then launches a
 * monkey jump with this component's speeds.
 */
using UnityEngine;
using System.Collections;

public class MonkeyJump : MonoBehaviour {

	public GameObject monkey;
	public SkinnedMeshRenderer monkeyModel;
	public Transform monkeyHand;
	public Transform fruit;
	public MonkeyAction action;
	public float forwardSpeed = 40;
	public float gravity = 40;
	public float upSpeed = 40;
	
	private bool startSwap;
	private MonkeyState state;
	private Quaternion rotation;
	private Vector3 eulerAnger;
	public static bool isReady;
	void Start () {
		Debug.Log(monkeyModel);
		if(monkey != null){
			monkey.animation.Play("Ready");
			// Playing, sampling and then stopping poses the monkey at the first frame of Ready
			// without animating it.
			monkey.animation.Sample();
			monkey.animation.Stop();
		}
	}
	
	void OnEnable(){
		state = MonkeyState.Hide;
	}
	
	// Update is called once per frame
	void Update () {
		switch(state){
		case MonkeyState.Hide:
			// The reveal distance grows with playTime: with playTime 200 it is 500 × (1 + 1) =
			// 1000 units.
			if(Vector3.Distance(monkey.transform.position,PlayerControl.self.transform.position)<500*(1+PlayerControl.self.playTime*0.005f)){
				monkey.SetActive(true);
				Ready();
				state = MonkeyState.Show;
			}else{
				monkey.SetActive(false);
			}
		break;
		case MonkeyState.Show:
		
		break;
		
		}
		
	}
	void OnTriggerEnter(Collider other){
		if(PlayerControl.self.isStartMonkeyJump){
			switch(action){
			
			case MonkeyAction.Swap:
			if(!startSwap){
				// startSwap prevents a second touch from starting another Swap before the first
				// finishes.
				startSwap = true;
				StartCoroutine("Swap");
			}
				
				break;
			
			}
		}
	}
	
	void Ready(){
		monkey.animation.Play("Ready");
		monkey.animation.PlayQueued("Idle");
	}
	
	IEnumerator Swap(){
		PlayerControl.self.isHighJump = true;
		PlayerControl.self.isStartMonkeyJump = false;
		monkey.animation.Play("Swap");
		PlayerControl.self.isMonkeyJumpTempFlag = true;
		Time.timeScale = 0.45f;
		CameraTarget.height = 20f;
		eulerAnger = PlayerControl.self.transform.eulerAngles;
		
		PlayerControl.self.gameObject.transform.parent = monkeyHand;
		PlayerControl.self.gameObject.transform.localRotation = Quaternion.Euler(0,180,0);
		PlayerControl.self.gameObject.transform.localPosition = new Vector3(0,-35.5f,0);
		
		// WaitForSeconds counts scaled time, so at a time scale of 0.45 the wait stretches just as
		// the Swap clip does. The player is released when the clip ends.
		yield return new WaitForSeconds(monkey.animation["Swap"].length);
		isReady = false;
		CameraTarget.height = 11f;
		PlayerControl.self.transform.parent = null;
		PlayerControl.self.transform.localScale = Vector3.one;
		PlayerControl.self.transform.rotation = Quaternion.Euler(eulerAnger.x,eulerAnger.y,eulerAnger.z);
		Time.timeScale = 1;
		PlayerControl.self.isMonkeyJumpTempFlag = false;
		PlayerControl.self.StartMonkeyJump(forwardSpeed,upSpeed,gravity);
		
		PlayerControl.self.UnlockShift();
		StopCoroutine("Swap");
		startSwap = false;
	}
}
