/*
 * Moves the texture offset by 1/7 at most 25 times a second. It shows frames 0 to 6, setting 6/7
 * on the last frame, and then disables itself.
 */
using UnityEngine;

public class TextureMove : MonoBehaviour {
	
	float time = 0;
	float offset = 0;
	float offX = 0;
	float offY = 0;
	float fps = 25;
	
	void Start () {
		
	}
	
	void Update()
	{
		time += Time.deltaTime;
		if(time > 1/fps)
		{
			offset = offset + 1;
			time = 0;
		}
		if(offset == 6)
		{
			this.enabled = false;
		}
		renderer.material.mainTextureOffset = new Vector2(offset/7,0);
	}
}
