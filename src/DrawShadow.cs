using UnityEngine;

public class DrawShadow : MonoBehaviour {

	public RenderTexture t;

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
		renderer.material.mainTexture = t;
	} 
}
