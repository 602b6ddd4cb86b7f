/*
 * Rewinds the bus animation to its first frame on enable and plays it once the player comes within
 * distance. It also keeps this object's collider a trigger only while the player is invincible.
 */
using UnityEngine;

public class BusControl : MonoBehaviour {
	
	public GameObject bus;
	
	public string animName = "Idle";
	
	public float distance = 500;

	void OnEnable()
	{
		bus.animation[animName].time = 0;
		bus.animation.Sample();
	}
	
	// Update is called once per frame
	void Update () {
		float dis = Vector3.Distance(transform.position,PlayerControl.self.transform.position);
		if(dis < distance)
		{
			bus.animation.Play(animName);	
		}
		
		if(collider != null)
		{
			if(PlayerControl.self.invincible)
			{
				collider.isTrigger = true;
			}
			else
			{
				collider.isTrigger = false;
			}
		}
	}
}
