/*
 * Update keeps replaying the Fly clip while canPlayFly is set. The turn coroutines and PlayFallOff
 * clear that flag so their own clips are not overridden.
 */
using UnityEngine;
using System.Collections;

public class FlyerControl : MonoBehaviour {

	private bool isFallOff;

	private bool canPlayFly = true;

	void Start()
	{
	}

	// Update is called once per frame
	void Update () {
		if(canPlayFly)
		{
			animation.Play("Fly");
		}
	}

	public void PlayFly()
	{	
		if(canPlayFly)
		{
		}
	}

	private void TurnLeft()
	{
		if(animation["FlyLeft"] != null)
		{
			// Restarting by name drops an earlier wait, so a repeated turn does not re-enable Fly
			// partway through the new clip.
			StopCoroutine("FlyLeft");
			StartCoroutine("FlyLeft");
		}
	}

	IEnumerator FlyLeft()
	{
		canPlayFly = false;
		animation.CrossFade("FlyLeft");
		// Waits out the clip's remaining time before letting Update resume Fly.
		yield return new WaitForSeconds(animation["FlyLeft"].length - animation["FlyLeft"].time);
		canPlayFly = true;
	}

	private void TurnRight()
	{
		if(animation["FlyRight"] != null)
		{
			StopCoroutine("FlyRight");
			StartCoroutine("FlyRight");
		}
	}

	IEnumerator FlyRight()
	{
		canPlayFly = false;
		animation.CrossFade("FlyRight");
		yield return new WaitForSeconds(animation["FlyRight"].length - animation["FlyRight"].time);
		canPlayFly = true;
	}

	public void PlayFallOff()
	{
		// FallOff plays from its start at double speed, and PlayFallOff itself does not restore
		// the flag.
		canPlayFly = false;
		animation["FallOff"].time = 0;
		animation["FallOff"].speed = 2;
		animation.Play("FallOff");
	}
}
