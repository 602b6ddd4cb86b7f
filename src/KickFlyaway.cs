/*
 * Flings a kicked object away and awards 100 points with a score animation. The object destroys
 * itself after one second, spins at a small random rate about its forward axis, and flies along
 * the player's forward direction, pitched by 5 to 9 degrees.
 */
using UnityEngine;

public class KickFlyaway : MonoBehaviour {
	
	private float kickDir;
	
	private float flytime;
	
	private float rot =1f;
	
	private float speed = 200f;
	
	
	
	// Use this for initialization
	void Start () {
		
		Destroy(gameObject,1f);
		if(gameObject.animation != null){
			rot = Random.Range(-10,10) / 5f;
		}else{
			rot = Random.Range(10,45) * (Random.Range(0,10) < 5 ?1:-1);
		}
		rot = Random.Range(-10,10) / 5f ;
		
		kickDir = Random.Range(5,10);
		
		GameRunUI.self.PlayScoreAni();
        PlayerControl.self.AddScore(100);
		
	}
	
	
	// Update is called once per frame
	void Update () {
		
		if(gameObject.animation != null && gameObject.animation["KickAway"] != null){
			gameObject.animation.Play("KickAway");
		}
		
		flytime += Time.deltaTime;
		// Speed is 1000 × (1 + flytime), so the object starts at 1000 units per second and reaches
		// about 2000 by its destruction at one second.
		transform.Translate( Quaternion.AngleAxis(-kickDir,PlayerControl.self.gameObject.transform.right) * PlayerControl.self.gameObject.transform.forward * Time.deltaTime * 1000 * (1 + flytime),Space.World);
		
		transform.RotateAroundLocal(gameObject.transform.forward, Time.deltaTime * rot);
	}
	
	
}
