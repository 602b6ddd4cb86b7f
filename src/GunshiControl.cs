/*
 * Obstacle that returns to its starting local pose each time it is enabled. While the game runs
 * and the player is within distance, it advances along its own forward axis at speed units per
 * second. Its collider becomes a trigger while the player is invincible.
 */
using UnityEngine;

public class GunshiControl : MonoBehaviour {
	public GameObject gunshi;
	public int distance = 300;
	public float speed = 20f;
	public string animName = "Idle";
	private Vector3 initLocation ;
	private Quaternion  initRot;
	
	void Awake(){
		initLocation = new Vector3(transform.localPosition.x,transform.localPosition.y,transform.localPosition.z);
		initRot = Quaternion.Euler(transform.localEulerAngles.x,transform.localEulerAngles.y,transform.localEulerAngles.z);
		Debug.Log("initLocation:" + initLocation);
	}
	void OnEnable(){
		transform.localPosition = initLocation;
		transform.localRotation = initRot;
		// Integer division makes Range(0,100)/50 either 0 or 1, so upTime starts at 0 or π.
		upTime = Random.Range(0,100)/50*Mathf.PI;
	}
	private float upTime;
	void Update(){
		if(Master.gameState == GameState.Running){
			gunshi.animation.Play("Idle");
			float dd = Vector3.Distance(transform.position, PlayerControl.self.transform.position);
			if(dd < distance){
				upTime += Time.deltaTime * 2;
				transform.Translate(speed * transform.forward * Time.deltaTime,Space.World);
			}
		}else{
			gunshi.animation.Stop();
		}
		collider.isTrigger = PlayerControl.self.invincible;
	}
}
