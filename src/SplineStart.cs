/*
 * On player entry, it aligns the player to this trigger, hands it to splineCtrl with isSpline as
 * the mode, calls ChangeMap(1) and disables the collider; OnEnable re-arms it.
 */
using UnityEngine;

// P4P5之间过渡trigger
public class SplineStart : MonoBehaviour {
	public SplineController	splineCtrl;
	public bool isSpline = false;	// 是否启用圆形插值
	// Use this for initialization
	void Start () {
		
	}
	
	void OnEnable()
	{
		collider.enabled = true;
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{
			PlayerControl.self.transform.rotation = transform.rotation;
			PlayerControl.self.SetSplineController(isSpline,splineCtrl);
			PlayerControl.self.AdjustPlayerPos(transform.position);	// 解决出现bug直接与spline触发，无过渡
			MapManager.self.ChangeMap(1);				// 一次性
			collider.enabled = false;
		}
	}
}
