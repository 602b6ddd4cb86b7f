/*
 * Eases this object's local height from 0 toward the shared static height at damp times deltaTime
 * per frame, holding it 15 units ahead on local Z.
 */
using UnityEngine;

public class CameraTarget : MonoBehaviour {

	public static float height = 11f;
	public Transform player;
	private float curY;
	public float damp = 5f;

	private float heightMulti = 1f;

	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
		curY = Mathf.Lerp(curY, height * heightMulti, Time.deltaTime * damp);
		transform.localPosition = new Vector3(0,curY,15);	
	}

}
