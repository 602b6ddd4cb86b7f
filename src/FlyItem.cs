/*
 * On player contact outside fly mode, hides itself, starts the player's flight with its speed,
 * gravity, time and type, and plays the fly sound.
 */
using UnityEngine;

public class FlyItem : MonoBehaviour
{
	public float flySpeed = 40f;
	public float flyGravity = 40f;
	public float flyTime = 5.0f;
	public int type = 1;
	
	void Start ()
	{
		
	}
	
	void OnTriggerEnter (Collider other)
	{
		if (other.tag == "Player" && Master.gameMode != GameMode.Fly)
		{
			gameObject.SetActive (false);
			PlayerControl.self.StartFly (flySpeed, flyGravity, flyTime,type);
			MusicManager.self.PlayFly ();
		}
	}
}
