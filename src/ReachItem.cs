/*
 * Passes itemId to the player's ReachItems when a Player-tagged collider enters.
 */
using UnityEngine;

public class ReachItem : MonoBehaviour {
	public int itemId;	// 任务标示id
	
	private void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("Player"))
		{
			PlayerControl.self.ReachItems(itemId);
		}
	}
}
