/*
 * When the player enters, it drops spline control, aligns rotation and position to this trigger,
 * calls ChangeMap(type) and disables the collider, which Start re-enables.
 */
using UnityEngine;

// 直线开始trigger，判断进入直线mesh
public class RoadStart : MonoBehaviour {
	public int type = 1;
	// Use this for initialization
	void Start () {
		Debug.Log("Set collider true");
		collider.enabled = true;	// 解决一开始直线模块进入屏幕，有bug
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{
			PlayerControl.self.SetSplineController(false, null);
			PlayerControl.self.transform.rotation = transform.rotation;
			PlayerControl.self.AdjustPlayerPos(transform.position);
			MapManager.self.ChangeMap(type);
			collider.enabled = false;
		}
	}
}
