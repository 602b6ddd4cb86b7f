/*
 * While the player is invincible, shows this object and enables its collider, scrolls its texture
 * along V and pulses its tint alpha. At all other times it stays hidden and its collider is
 * disabled.
 */
using UnityEngine;

public class HoleCover : MonoBehaviour {

	private float timeElapsed=0;
	private float timeElapsedLast=0;
	
	private float speed=1;

	private float percent=0.3f;
	
	private int flashFrame=0;
	
	
	private float offY;
	// Use this for initialization
	void Start () {

		renderer.material.SetColor("_TintColor",new Color(0.5f,0.5f,0.5f,1f) );
	}
	
	// Update is called once per frame
	void Update () {
		
		if(!PlayerControl.self.invincible){
			collider.enabled=false;
			renderer.enabled=false;
			flashFrame=0;
		}else{
			collider.enabled=true;
			renderer.enabled=true;

			offY+=Time.deltaTime*0.4f;
			if (offY>1f)
			{
				offY--;
			}
			
			renderer.material.mainTextureOffset = new Vector2(0,offY);
			
			timeElapsed+=Time.deltaTime*speed;
			
			if(timeElapsed>1){
				timeElapsed--;
			}
			// The alpha is sin(PI*t)*percent with t wrapping over 0..1. It peaks at 0.3 when t=0.5
			// and falls back to 0, so each pulse lasts 1/speed seconds.
			renderer.material.SetColor("_TintColor",new Color(0.5f,0.5f,0.5f,Mathf.Sin(Mathf.PI*timeElapsed)*percent) );
		}
	}
}
