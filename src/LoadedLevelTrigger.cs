/*
 * Calls GameManager.StartGame when this object starts and whenever a level finishes loading.
 */
using UnityEngine;

public class LoadedLevelTrigger : MonoBehaviour
{
	private void Start()
	{
		GameManager.self.StartGame();
	}

	private void Update()
	{
	}

	private void OnLevelWasLoaded()
	{
		GameManager.self.StartGame();
	}
}
