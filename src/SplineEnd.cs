/*
 * Any collider entering this trigger sets the player's rotation to this trigger's rotation.
 */
using UnityEngine;

public class SplineEnd : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnTriggerEnter()
	{
		PlayerControl.self.transform.rotation = transform.rotation;
	}
}
