/*
 * While the game is running and the player is within distance, moves the parent against this
 * object's forward. OnEnable restores this object's local position, which was captured in Awake,
 * so each reuse starts from the same spot.
 */
using UnityEngine;

public class CarControl : MonoBehaviour {
	
	private Vector3 initLocation;
	
	public int distance = 300;
	
	public float speed = 20;
	
	void Awake()
	{
		initLocation = new Vector3(transform.localPosition.x,transform.localPosition.y,transform.localPosition.z);
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	void OnEnable()
	{
		transform.localPosition = initLocation;
	}
	
	// Update is called once per frame
	void Update () {
		if(Master.gameState == GameState.Running)
		{
			if(Vector3.Distance(transform.position,PlayerControl.self.transform.position) < distance)
			{
				transform.parent.Translate(-speed*transform.forward*Time.deltaTime);
			}
		}
	}
}
