/*
 * Billboard that turns each frame to face the main camera, using Vector3.back as its up direction.
 */
using UnityEngine;

public class SlinkPlane : MonoBehaviour {
	
	private float alpha;
	private float time;
	private float tAlpha = 0.2f;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		transform.LookAt(Camera.mainCamera.transform,Vector3.back);
	}
}
