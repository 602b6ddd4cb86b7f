/*
 * Keeps alternating idle animations. Whenever none is pending, Update starts PlayAnim, which
 * cross-fades to ani1 with a 30% chance and to ani2 otherwise, then clears the flag after that
 * clip's length.
 */
using UnityEngine;
using System.Collections;

public class RandomAniControl : MonoBehaviour {
	public string ani1 = "Idle1";
	public string ani2 = "Idle2";
	private bool isPlayAnim;
	
	// Update is called once per frame
	void Update () {
		if(!isPlayAnim){
			isPlayAnim = true;
			StartCoroutine("PlayAnim");
		}
	}
	
	IEnumerator PlayAnim(){
		if(Random.Range(0,100)<30){
			animation.CrossFade(ani1);
		
			yield return new WaitForSeconds(animation[ani1].length);
			isPlayAnim = false;
		}else{
			animation.CrossFade(ani2);
		
			yield return new WaitForSeconds(animation[ani2].length);
			isPlayAnim = false;
		}
	}
}
