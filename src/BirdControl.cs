/*
 * Flies an object forward with a vertical bob while the player is within activeDis, and OnEnable
 * restores the local position captured in Awake.
 */
using UnityEngine;

public class BirdControl : MonoBehaviour {

	private float time = 0;
	
	private Vector3 initLocation;
	
	public float speed = 100;
	
	public float activeDis = 500;
	
	void Awake()
	{
		initLocation = new Vector3(transform.localPosition.x,transform.localPosition.y,transform.localPosition.z);
	}
	
	void OnEnable()
	{
		transform.localPosition = initLocation;
	}
	
	// Use this for initialization
	void Start () {
		time = Random.Range(0,10);
	}
	
	// Update is called once per frame
	void Update () {
		if(Vector3.Distance(transform.position, PlayerControl.self.transform.position) < activeDis)
		{
			time += Time.deltaTime;
			transform.Translate(transform.forward*Time.deltaTime*speed,Space.World);
			// The vertical step is sin(time*4) units per frame and is not scaled by deltaTime; the
			// random start time offsets the phase for each instance.
			transform.Translate(transform.up*Mathf.Sin(time*4),Space.World);
		}
	}
}
