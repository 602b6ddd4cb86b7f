/*
 * Walking monkey that approaches during play once the player is within distance. Touching the
 * player hides it and spawns monkeyPrefab. With inScreen set, the copy is attached to the main
 * camera, plays HitBack at 1.6× speed and is destroyed after the clip length. Otherwise it takes
 * this object's pose and is kicked away by KickFlyaway. Both paths then play the monkey sound,
 * record the obstacle and count the animal-kick achievement.
 */
using UnityEngine;

public class MonkeyWalkControl : ItemControl {
	public Animation ani;
	public GameObject monkeyPrefab;
	public bool inScreen = true;
	private bool kickAway = false;
	private GameObject monkey;
	void Update(){
		if(Master.gameState == GameState.Running){
			float dd = Vector3.Distance(transform.position, PlayerControl.self.transform.position);
			if(dd < distance){
				transform.Translate(transform.forward * Time.deltaTime * speed,Space.World);
			}
		}
	}
	void OnTriggerEnter(Collider other) {
	    if(other.tag == "Player"){
	        this.gameObject.SetActive(false);
			monkey  =  (GameObject) GameObject.Instantiate(monkeyPrefab);
			
			if(inScreen){
				monkey.transform.parent = Camera.mainCamera.transform;		
				monkey.transform.localPosition = new Vector3(7.5f,-8,24.48f);
				monkey.transform.localRotation = new Quaternion(0,180,0,1);
				
				monkey.animation["HitBack"].speed = 1.6f;
				monkey.animation.Play("HitBack");
				
				Destroy(monkey,monkey.animation["HitBack"].length);
			}else{
				monkey.transform.position = gameObject.transform.position;
				monkey.transform.rotation = gameObject.transform.rotation;
				
				PlayerControl.self.KickObject();
				monkey.AddComponent<KickFlyaway>();
			}
			
			//music
			MusicManager.self.PlayMonkeySound();
			
			PlayerData.self.AttackObstacle(ItemType.Monkey);
			
			//achievement
			AchievementManager.self.kickAnimal();
	    }
	}
}
