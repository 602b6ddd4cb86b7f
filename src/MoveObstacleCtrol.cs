/*
 * Obstacle that restores its starting local pose on enable and approaches during play while the
 * player is within distance.
 */
using UnityEngine;

public class MoveObstacleCtrol : MonoBehaviour {

	public int distance = 300;
	public float speed = 20f;
	private Vector3 initLocation ;
	private Quaternion  initRot;
	
	void Awake(){
		initLocation = new Vector3(transform.localPosition.x,transform.localPosition.y,transform.localPosition.z);
		initRot = Quaternion.Euler(transform.localEulerAngles.x,transform.localEulerAngles.y,transform.localEulerAngles.z);
	}
	
	void OnEnable(){
		Reset();
	}
	public void Reset(){
			transform.localPosition = initLocation;
			transform.localRotation = initRot;
			active = true;
	}
	// Update is called once per frame
	void FixedUpdate () {
		if(Master.gameState == GameState.Running){
			float dd = Vector3.Distance(transform.position, PlayerControl.self.transform.position);
			if(dd < distance){
				// Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so speed stays in
				// units per second.
				transform.Translate(speed * transform.forward * Time.deltaTime,Space.World);
			}
			
			collider.isTrigger = PlayerControl.self.invincible;
		}
	}
}
