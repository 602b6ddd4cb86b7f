/*
 * Obstacle moved through a CharacterController. On enable it returns to its starting local pose.
 * During play it keeps gunshi playing Idle. While the player is within distance, it moves each
 * frame by speed along its local forward axis and 100 downward, converted to world space so Move
 * can resolve collisions.
 */
using UnityEngine;

public class MutongCtrol : MonoBehaviour {
	public GameObject gunshi;
	public CharacterController ctrol;
	public int distance = 300;
	public float speed = 20f;
	public string animName = "Idle";
	private Vector3 initLocation ;
	private Quaternion  initRot;
	
	private Vector3 moveDirectionWorld = Vector3.zero;
	private Vector3 moveDirection = Vector3.zero;
	
	void Awake(){
		initLocation = new Vector3(transform.localPosition.x,transform.localPosition.y,transform.localPosition.z);
		initRot = Quaternion.Euler(transform.localEulerAngles.x,transform.localEulerAngles.y,transform.localEulerAngles.z);
		upTime = Random.Range(0,100)/50*Mathf.PI;
		ctrol = GetComponent<CharacterController>();
	}
	void OnEnable(){
		transform.localPosition = initLocation;
		transform.localRotation = initRot;
		upTime = Random.Range(0,100)/50*Mathf.PI;
	}
	private float upTime;
	void Update(){
		if(Master.gameState == GameState.Running){
			gunshi.animation.Play("Idle");
			float dd = Vector3.Distance(transform.position, PlayerControl.self.transform.position);
			if(dd < distance){
				upTime += Time.deltaTime * 2;
				
				// Move applies no gravity of its own; the constant -100 on y keeps the controller
				// pressed downward.
				moveDirection = new Vector3(0, -100, speed);
				
				moveDirectionWorld = transform.TransformDirection(moveDirection);
				
				ctrol.Move(moveDirectionWorld * Time.deltaTime);
			}
		}else{
			gunshi.animation.Stop();
		}
	}
}
