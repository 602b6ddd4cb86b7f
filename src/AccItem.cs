/*
 * Pickup trigger that passes its speed and duration to the player's acceleration on contact.
 */
using UnityEngine;

public class AccItem : MonoBehaviour {

	public float accTime = 2f;

	public float accSpeed = 3f;

	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{
			PlayerControl.self.StartAcc(accSpeed,accTime);
		}
	}
}
