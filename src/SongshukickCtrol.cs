/*
 * Runner that plays Idle on enable. While speed is positive and the game is running, it plays Run
 * and approaches once the player is within distance. A trigger contact hides it and spawns
 * monkeyPrefab at its pose to be kicked away. The contact also plays the sound and score
 * animation, records the obstacle and counts the achievement.
 */
using UnityEngine;

public class SongshukickCtrol : MonoBehaviour {
	public Animation ani;
	public GameObject monkeyPrefab;
	public float speed;
	private GameObject monkey;
	public float distance;
	private Vector3 initLocation ;
	private Quaternion  initRot;
	
	void Awake(){
		initLocation = new Vector3(transform.localPosition.x,transform.localPosition.y,transform.localPosition.z);
		initRot = Quaternion.Euler(transform.localEulerAngles.x,transform.localEulerAngles.y,transform.localEulerAngles.z);
	}
	
	void OnEnable(){
		if(ani["Idle"]!=null){
			ani.Play("Idle");
		}
	}
	// Update is called once per frame
	void Update () {
		if(speed > 0f && Master.gameState == GameState.Running){
			
			float dd = Vector3.Distance(transform.position, PlayerControl.self.transform.position);
			
			if(dd < distance){
				ani.Play("Run");
				transform.Translate(transform.forward * Time.deltaTime * speed,Space.World);	
			}
		}
	}
	
	/// <summary>
	/// This overload takes no Collider, so anything entering the trigger, not only the player, sets
	/// off the kick.
	/// </summary>
	void OnTriggerEnter() {
			this.gameObject.SetActive(false);
			monkey  =  (GameObject) GameObject.Instantiate(monkeyPrefab);
			monkey.transform.position = gameObject.transform.position;
			monkey.transform.rotation = gameObject.transform.rotation;
		
			PlayerControl.self.KickObject();
			monkey.AddComponent<KickFlyaway>();
			
			//music
			MusicManager.self.PlayMonkeySound();
			
			GameRunUI.self.PlayScoreAni();
					
			PlayerData.self.AttackObstacle(ItemType.Monkey);
			
			//achievement
			AchievementManager.self.kickAnimal();
	}
}
