/*
 * Jump pad: touching the player snaps them onto the pad and starts a high jump with this pad's
 * speed and gravity, and the optional mogu object plays Shake.
 */
using UnityEngine;

public class HighJumpItem : MonoBehaviour {
	
	public GameObject spark;
	public float speed = 40f;
	public float gravity = 40f;
	public GameObject mogu;
	// Use this for initialization
	void Start () {
		
	}
	
	public void DoAction(){
		PlayerControl.self.StartHighJump(speed,gravity);
	}
	
	void OnTriggerEnter(Collider other){
	    if(other.tag == "Player"){
			PlayerControl.self.transform.position = transform.position;
			PlayerControl.self.StartHighJump(speed,gravity);
			if(mogu != null){
				mogu.animation.Play("Shake");	
			}
	        
	    }
	}
}
