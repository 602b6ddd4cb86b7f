/*
 * Empty component with no behaviour of its own.
 */
using UnityEngine;

public class JiaziItem : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
