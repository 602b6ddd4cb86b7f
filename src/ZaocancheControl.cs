/*
 * Slides the obstacle toward the player from its saved spawn pose, restoring that pose on every
 * enable, and turns its collider into a trigger while the player is invincible.
 */
using UnityEngine;

public class ZaocancheControl : MonoBehaviour {

	private Vector3 initLocation;
	private Quaternion initRot;
	public int distance = 300;
	public float speed = 20;

	private bool active =false;

	void Awake(){
		// Captured once in Awake so that OnEnable can restore the spawn pose each time the object
		// is reused.
		initLocation = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
		initRot = Quaternion.Euler(transform.localEulerAngles.x, transform.localEulerAngles.y, transform.localEulerAngles.z);
	}

	// Use this for initialization
	void Start () {
	
	}

	void OnEnable(){
		Reset();
	}

	public void Reset(){
		transform.localPosition = initLocation;
		transform.localRotation = initRot;
		active =true;
	}
	// Update is called once per frame
	void Update () {
		UpdateItem();

		if(PlayerControl.self.invincible){
			collider.isTrigger=true;
		}else{
			collider.isTrigger = false;
		}
	}
	
	public void UpdateItem()
	{
		if(Master.gameState != GameState.Running){
			return;
		}
		if(!active){
			return;
		}

		float dis = Vector3.Distance(transform.position,PlayerControl.self.transform.position);
		if(dis < distance){
			transform.Translate(speed*(-transform.forward) * Time.deltaTime,Space.World);
			// The dot product turns positive once the object lies beyond the player along its
			// travel direction. Movement stops then, but only when distance exceeds 300, so with
			// the default of 300 it keeps moving.
			if(Vector3.Dot(transform.position - PlayerControl.self.transform.position,-transform.forward)>0 && distance >300){
				active =false;
			}
		}
	}
}
