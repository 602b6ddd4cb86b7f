/*
 * In SinglePlankBridge mode, reads the swing value each frame and clamps it to [-1, 1]. The
 * pointer moves to x = value*MaxOff, so 0.5 with MaxOff 183 gives 91.5. The player's role tilts
 * -value*20 degrees on z, up to ±20.
 */
using UnityEngine;

public class SingleplankBridge : MonoBehaviour {
	
	public UISprite pointer;
	
	private GravityController gravityCtrl;
	private float curX = 0f;
	private float dir = 0f;
	public float damp = 30f;
	public float MaxOff = 183;
	
	void Start () 
	{
		gravityCtrl = gameObject.GetComponent<GravityController>();
	}
	
	void Init()
	{
		damp = 50f;
		curX = 0f;
		dir = 0f;
	}
	
	void Update () 
	{
		
		if (Master.gameMode == GameMode.SinglePlankBridge) 
		{
			
			float x =  gravityCtrl.getSwingValue();
			x = Mathf.Clamp(x, -1f, 1f);
			Debug.Log(x);
			curX =  x*MaxOff;
			curX = Mathf.Clamp(curX, -MaxOff,MaxOff);
			
			pointer.transform.localPosition = new Vector3(curX, pointer.transform.localPosition.y, pointer.transform.localPosition.z);
			
			PlayerControl.self.role.transform.localRotation = Quaternion.Euler(0,0,-x*20);
		}
	}
}
