/*
 * Trigger zone that, when a Player-tagged collider enters, pushes its distance and height
 * multipliers and its shiftAngle into the CameraFollow.self camera.
 */
using UnityEngine;

public class ChangeCameraAttri : MonoBehaviour {

	public float disMulti;
	public float heightMulti; 
	
	public float shiftAngle = 360;
	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{
			CameraFollow.self.SetCameraAttri(disMulti, heightMulti);
			CameraFollow.self.SetShiftAngle(shiftAngle);
		}
	}
}
