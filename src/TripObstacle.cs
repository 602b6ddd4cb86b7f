/*
 * Trips the player when a collider tagged Player enters this trigger.
 */
using UnityEngine;

public class TripObstacle : MonoBehaviour {

	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player"){
			Debug.Log("TripByObstacle");
			PlayerControl.self.TripByObstacle();
		}
	}
}
