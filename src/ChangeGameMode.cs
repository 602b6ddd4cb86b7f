/*
 * When the player's collider enters this trigger, switches the global game mode and resets the
 * role's local rotation.
 */
using UnityEngine;

public class ChangeGameMode : MonoBehaviour
{
	public GameMode mode;

	private void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player")
		{
			Debug.LogError("ChangeGameMode:" + this.mode);
			Master.gameMode = this.mode;
			PlayerControl.self.role.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
		}
	}
}
