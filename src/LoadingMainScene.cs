/*
 * Defines a component whose Start and Update do nothing.
 */
using UnityEngine;

public class LoadingMainScene : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
