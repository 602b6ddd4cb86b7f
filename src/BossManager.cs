/*
 * Singleton that starts and ends boss encounters and plays boss sounds. StartBoss either moves the
 * map into the boss scene or spawns the boss matching MapManager's theme and calls its
 * FlyIntoScreen. The spawned object is kept in boss so EndBoss can destroy it after one second.
 */
using UnityEngine;

public class BossManager : MonoBehaviour {
	public static BossManager self;
	
	public GameObject BossFly;
	public GameObject BossShan;
	
	public AudioClip enter;
	public AudioClip hurt;
	public AudioClip die;
	public AudioClip neverGiveUp;
	
	void Awake(){
		self = this;
	}

	public void StartBoss(BossType type){
		switch(type){
		case BossType.EnterScene:
			MapManager.self.EnterBossScene();
			break;
		case BossType.BossFly:
			Transform target = PlayerControl.self.transform;
			// Theme ids other than 1 and 2 spawn nothing.
			if(MapManager.self.themeId == 1){
				// Spawns 50 units above and 20 behind the player; the theme 2 boss spawns only 20
				// behind.
				boss = (GameObject)Instantiate(BossFly,target.position+target.up*50f-target.forward*20f,target.rotation);
				BossControl bossControl = boss.GetComponent<BossControl>();
				bossControl.FlyIntoScreen();
			}else if(MapManager.self.themeId == 2){
				boss = (GameObject)Instantiate(BossShan,target.position-target.forward*20f,target.rotation);
				BossShanControl shanControl = boss.GetComponent<BossShanControl>();
				shanControl.FlyIntoScreen();
			}
			break;
		}
	}
	
	public GameObject boss;
	public void EndBoss(){
		Master.gameMode = GameMode.NormalRun;
		
		MapManager.self.LeaveBossScene();
		// The defeat is credited only when isDefeatBoss is false and the game is running, and the
		// flag is then set, so repeated EndBoss calls credit it once.
		if(!PlayerControl.self.isDefeatBoss && Master.gameState == GameState.Running){
			AchievementManager.self.defeatBoss();
			PlayerData.self.AddDefeatBoss();
		}
		PlayerControl.self.isDefeatBoss = true;
		if(boss != null)
		Destroy(boss,1f);
	}
	
	void Update () {
	
	}
	
	public void PlayBossEnter(){
		audio.PlayOneShot(enter);
	}
	
	public void PlayBossHurt(){
		audio.PlayOneShot(hurt);
	}
	
	public void PlayBossDie(){
		audio.PlayOneShot(die);
	}
}
