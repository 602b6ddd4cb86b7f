using UnityEngine;

public class SkyBall : MonoBehaviour 
{

	public Transform player;

	// Use this for initialization
	void Start ()
	{
	
	}

	// Update is called once per frame
	void Update () 
	{
		transform.position = new Vector3(player.transform.position.x, -10f, player.transform.position.z);
	}
}
