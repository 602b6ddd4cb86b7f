/*
 * On player contact, ends spline following: the player takes this rotation, drops its spline
 * controller and snaps here.
 */
using UnityEngine;

public class EndSpline : MonoBehaviour {
	
	void OnTriggerEnter(Collider other){
		if(other.tag == "Player"){
			PlayerControl.self.transform.rotation = transform.rotation;
			PlayerControl.self.SetSplineController(false, null);
			PlayerControl.self.AdjustPlayerPos(transform.position);
		}
	}
}
