/*
 * A loading overlay that hides itself 10 s after show if it is still shown. Calling hide
 * deactivates the object, which also stops the pending timer coroutine.
 */
using UnityEngine;
using System.Collections;

public class ShotLoadingUI : MonoBehaviour {
	
	private bool isShow;
	
	public void show()
	{
		gameObject.SetActive(true);
		isShow = true;
		StartCoroutine("closeAfterDelay");
	}
	
	private IEnumerator closeAfterDelay()
	{
		yield return new WaitForSeconds(10);
		Debug.Log("closeAfterDelay");
		if(isShow)
		{
			hide();
		}
	}
	
	public void hide()
	{
		gameObject.SetActive(false);
		isShow = false;
	}
}
