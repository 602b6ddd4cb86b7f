/*
 * An NcEffectBehaviour whose Unity message methods are all empty.
 */
using UnityEngine;

public class EffectScriptSample : NcEffectBehaviour
{
	void	Awake ()
	{
	}

	void	Start ()
	{
	}

	void	Update ()
	{
	}

	void	FixedUpdate ()
	{
	}

	public void	LateUpdate ()
	{
	}
	
	void	OnDrawGizmos ()
	{
	}
}
