/*
 * Drives a falling projectile: each frame until its first collision, it pushes the rigidbody along
 * its own down axis and moves it forward at 60 units per second. It removes itself on death, or
 * when it is disabled while the game is not Running.
 */
using UnityEngine;

public class WeaponMove : MonoBehaviour {

	private bool move = true;

	void Start () {
	
	}

	void Update () {

		if(Master.gameState == GameState.Die)
		{
			Destroy(gameObject);
		}

		if(move)
		{
			rigidbody.AddForce(-transform.up * 300f);

			transform.Translate(transform.forward * 60f * Time.deltaTime, Space.World);
		}
	
	}

	void OnDisable()
	{
		if(Master.gameState != GameState.Running)
		{
			Destroy(gameObject);
		}
	}

	void OnCollisionEnter(Collision collision)
	{
		move = false;

	}

}
