/*
 * Moves a figure in and out of view with two states. OnEnable places it at local z -50 in
 * IntoScreen. It closes in along its own z until reaching -25, switches to BackoutScreen once its
 * timer passes 2 seconds, then backs off and deactivates past -50. DoJump and DoSlide play a
 * ModelControl clip and return to running when that clip's length has elapsed.
 */
using UnityEngine;
using System.Collections;

public class HunterControl : MonoBehaviour {
	
	public ModelControl modelControl;
	
	public HunterState hunterState;
	
	private float timer;
	
	void Awake()
	{
		modelControl = GetComponent<ModelControl>();
	}
	
	void OnEnable()
	{
		transform.localPosition = new Vector3(0,0,-50);
		hunterState = HunterState.IntoScreen;
		timer = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if(hunterState == HunterState.IntoScreen)
		{
			// The timer runs only in IntoScreen and is zeroed each frame while the figure is still
			// closing in, so the 2 seconds count from arrival.
			timer += Time.deltaTime;
			if(timer > 2)
			{
				hunterState = HunterState.BackoutScreen;
			}
		}
		switch(hunterState)
		{
			case HunterState.BackoutScreen 	:
				transform.Translate(new Vector3(0,0,Time.deltaTime*10),Space.Self);
				if(transform.localPosition.z < -50)
				{
					gameObject.SetActive(false);
				}
				break;
			case HunterState.IntoScreen 	:
				if(transform.localPosition.z < -25)
				{
					transform.Translate(new Vector3(0,0,Time.deltaTime*-30),Space.Self);
					timer = 0;
				}
				else
				{
					if(Master.gameState == GameState.Die)
					{
						// On player death it crossfades to OnPlayerDie and skips the 3 second
						// check below.
						animation.CrossFade("OnPlayerDie");
						break;
					}
					if(timer > 3)
					{
						hunterState = HunterState.BackoutScreen;
					}
				}
				break;
		}
	}
	
	/// <summary>
	/// Resets the timer so the new state's timing starts fresh.
	/// </summary>
	public void SetState(HunterState state)
	{
		timer = 0;
		hunterState = state;
	}
	
	public void DoJump()
	{
		if(animation["Jump"] != null)
		{
			StartCoroutine("Jump");
		}
	}
	
	IEnumerator Jump()
	{
		modelControl.playJump();
		yield return new WaitForSeconds(animation["Jump"].length);
		modelControl.playRun();
	}
	
	public void DoSlide()
	{
		if(animation["Slide"] != null)
		{
			StartCoroutine("Slide");
		}
	}
	
	IEnumerator Slide()
	{
		modelControl.playSlide();
		yield return new WaitForSeconds(animation["Slide"].length);
		modelControl.playRun();
	}
}
