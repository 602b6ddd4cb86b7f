/*
 * Destroys the GameObject it sits on during Awake.
 */
using UnityEngine;


public class NcDontActive : NcEffectBehaviour
{
	void Awake()
	{
		Destroy( this.gameObject );
	}

	void OnEnable()
	{
	}
}
