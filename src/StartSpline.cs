/*
 * On player entry, it aligns the player to this trigger and puts it on splineCtrl in spline mode;
 * it never disables its collider, so every entry fires.
 */
using UnityEngine;

public class StartSpline : MonoBehaviour {
	public SplineController	splineCtrl;
	// Use this for initialization
	void Start () {
		
	}
	
	void OnEnable()
	{
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{
			Debug.LogWarning("start spline~~~~~~~~~~~~~"+splineCtrl);
			PlayerControl.self.transform.rotation = transform.rotation;
			PlayerControl.self.SetSplineController(true,splineCtrl);
			PlayerControl.self.AdjustPlayerPos(transform.position);
		}
	}
}
