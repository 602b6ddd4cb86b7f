/*
 * Moves the obstacle along its own z axis at speed units per second, but only while the game is
 * running and the player is within 100 units.
 */
using UnityEngine;

public class MoveObstacle : MonoBehaviour {

	public float speed = 0;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(Master.gameState != GameState.Running){
			return;
		}
		if(Vector3.Distance(transform.position,PlayerControl.self.transform.position)<100){
			transform.Translate(new Vector3(0,0,speed*Time.deltaTime));
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
	}
}
