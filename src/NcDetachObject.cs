/*
 * Create adds this component to parentObj and links linkObject, so runtime effect speed changes
 * are passed on to the linked object.
 */
using UnityEngine;


public class NcDetachObject: NcEffectBehaviour
{
	public GameObject m_LinkGameObject = null;

	public static void Create(GameObject parentObj, GameObject linkObject)
	{
		NcDetachObject ndt = parentObj.AddComponent<NcDetachObject>();
		ndt.m_LinkGameObject = linkObject;
	}

	public override	void OnUpdateEffectSpeed( float fSpeedRate, bool bRuntime )
	{
		if ( bRuntime == true )
			AdjustSpeedRuntime( m_LinkGameObject, fSpeedRate );
	}
}
