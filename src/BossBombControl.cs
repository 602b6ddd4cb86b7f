/*
 * Drives a boss bomb. Until its first collision it moves 2 units per frame forward and is pushed
 * downward by force; after that it is kinematic and slides 1 unit per frame along negative
 * forward. It destroys itself once its viewport y leaves the 0–1 range. Its animation stops while
 * the game is paused or the player has died.
 */
using UnityEngine;

public class BossBombControl : MonoBehaviour {

	bool move;
	public Animation ani;
	bool drop = true;
	Vector3 vp;
	void Start(){
		ani.Stop();
	}
	
	void Update () {
		if(Master.gameState == GameState.Pause){
			ani.Stop();
		}else if(!ani.IsPlaying("Show")){
			ani.Play("Move");
		}
		
		vp = Camera.mainCamera.WorldToViewportPoint(transform.position);
		if(vp.y < 0f || vp.y > 1f)
			Destroy(gameObject);
		if(Master.gameState == GameState.Die)
			ani.Stop();
		if(Master.gameState != GameState.Running)
			return;
		if(!move)
		rigidbody.AddForce(-transform.up*400f);
		if(move)
		transform.Translate(-transform.forward,Space.World);
		else
		transform.Translate(transform.forward*2f,Space.World);
	}
	
	void OnDisable(){
		// Being disabled outside the Running state removes the bomb.
		if(Master.gameState != GameState.Running)
		Destroy(gameObject);
	}
	
	void OnCollisionEnter(Collision collision){
		rigidbody.isKinematic = true;
		move = true;
	}
	
	void OnTriggerEnter(){
	}
}
