/*
 * Component with empty Start and Update; attaching it adds no behaviour.
 */
using UnityEngine;

public class PhysicControl : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
