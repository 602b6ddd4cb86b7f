/*
 * Alternates an egg between Idle1 and Idle2 roughly every 1.5 to 1.9 seconds. Objects whose names
 * start with fen first wait out the BreakEgg clip.
 */
using UnityEngine;
using System.Collections;

public class PetEggAniControl : MonoBehaviour {

	private float time = 0;
	public float[] waitTime = new float[3]{1.5f,1.7f,1.9f};

	// Use this for initialization
	void Start () {
		StartCoroutine(AniOnce());
	}
	
	IEnumerator AniOnce(){
		if(transform.name.Substring(0,3)=="fen"){
			yield return new WaitForSeconds(animation.GetClip("BreakEgg").length);
			ChangeAni();
		}
	}
	
	// Update is called once per frame
	void Update () {
		time += Time.deltaTime;
		// A wait is picked at random each frame, so waitTime needs at least three entries.
		if(time > waitTime[Random.Range(0,3)]){
			ChangeAni();
		}
	}

	void ChangeAni(){
		if(animation.IsPlaying("Idle1")){
			animation.Play("Idle2");
			animation.PlayQueued("Idle1");
		}else{
			animation.Play("Idle1");
		}
		time = 0;
	}
}
