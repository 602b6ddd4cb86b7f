/*
 * Base mover for approaching hazards. Awake records the local pose, and Reset, called on enable,
 * restores it and sets active. UpdateItem then moves the item forward during play while the player
 * is within distance. Subclasses that define their own Update must call UpdateItem themselves.
 */
using UnityEngine;

public class ItemControl : MonoBehaviour {
	public int distance = 300;
	public float speed = 20f;
	protected bool active;
	private Vector3 initLocation ;
	private Quaternion  initRot;
	
	void Awake(){
		initLocation = new Vector3(transform.localPosition.x,transform.localPosition.y,transform.localPosition.z);
		initRot = Quaternion.Euler(transform.localEulerAngles.x,transform.localEulerAngles.y,transform.localEulerAngles.z);
		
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
		active = true;
	}
	// Update is called once per frame
	void Update () {
		UpdateItem();
	}
	
	public void UpdateItem(){
		if(Master.gameState == GameState.Running && active){
			float dd = Vector3.Distance(transform.position, PlayerControl.self.transform.position);
			if(dd < distance){
				transform.Translate(speed * transform.forward * Time.deltaTime,Space.World);
				// The dot product turns positive once the item is ahead of the player along its
				// own forward axis; this stops the item only when distance exceeds 300.
				if(Vector3.Dot(transform.position - PlayerControl.self.transform.position,transform.forward) > 0 && distance > 300){
					active = false;
				}
			}
		}
	}
}
