/*
 * Logs a debug line when the mouse is pressed and when it is released over this object.
 */
using UnityEngine;

public class HelfScreenImage : MonoBehaviour {


	public GameObject recieveTarget;
	public string onClickFunc;
	

	void Start () {
	}

	void OnMouseDown()
	{
		Debug.Log("OnMouseDown");
	}

	void OnMouseUp()
	{
		Debug.Log("OnMouseUp");
	}
	
	void Update () {
	}
}
