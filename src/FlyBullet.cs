using UnityEngine;

public class FlyBullet : MonoBehaviour {
	
	private float time;
	public float speed = 80;
	public float acc = 20;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		time += Time.deltaTime;
		transform.Translate(new Vector3(0,0,speed*Time.deltaTime + time*acc*30*Time.deltaTime),Space.Self);
		if(time > 3)
		{
			Destroy(gameObject);
		}
	}
}
