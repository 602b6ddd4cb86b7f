/*
 * Reports obstacleId to the player when a Player-tagged collider enters this trigger.
 */
using UnityEngine;

public class AvoidObstacle : MonoBehaviour {
	public int obstacleId;	// 对应坑物体id
	
	private void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("Player"))
		{
			PlayerControl.self.AvoidObstacles(obstacleId);	// 避开监听
		}
	}
	
}
