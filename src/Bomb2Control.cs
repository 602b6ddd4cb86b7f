/*
 * Moves this projectile along its own forward axis and loops its child's Idle animation, only
 * while the game is running. While the player is invincible its collider is a trigger, so it
 * passes through instead of colliding.
 */
using UnityEngine;

public class Bomb2Control : MonoBehaviour {

	public GameObject gunmu;
	public float speed = 20f;

	void Update () {
		if(Master.gameState == GameState.Running)
		transform.Translate(speed*transform.forward*Time.deltaTime);
		if(Master.gameState == GameState.Running)
			gunmu.animation.Play("Idle");
		else gunmu.animation.Stop();
		collider.isTrigger = PlayerControl.self.invincible;
	}
	
	void OnDisable (){
		// Disabling this object destroys it, so it cannot be reactivated.
		Destroy(gameObject);
	}
	
	void OnCollisionEnter () {
		rigidbody.isKinematic = true;
	}
}
