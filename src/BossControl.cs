/*
 * A flying boss repositioned every frame relative to the player: 60 units up, distance ahead, and
 * shifted by negative curOffX so it stays over the track. FlyIntoScreen must be called first to
 * set the target and leave state None; until then Update matches no case. FlyInto eases toward 350
 * for one second. Attack then launches volleys through coroutines that aim at one or two lanes.
 * GetHurt counts six hits down to Die, which plays the fall animation and calls
 * BossManager.EndBoss.
 */
using UnityEngine;
using System.Collections;

public class BossControl : MonoBehaviour {
	enum State{
		None,
		FlyInto,
		Attack,
		Die,
		OutScreen,
	}
	public Transform target;
	public GameObject boss;
	public GameObject bomb;
	public GameObject weapon;
	State state = State.None;
	float distance;
	float targetDis;
	int blood = 6;
	float time;
	int bombNum;
	int TotalBomb;
	float attackGap;
	bool fallen;
	public GameObject flyer;
	void Start () {
	}
	
	void Update () {
		if(Master.gameState != GameState.Running)
			return;
		switch(state){
		case State.FlyInto:
			time+= Time.deltaTime;
			if(time > 1f){
				time = 0f;
				state = State.Attack;
				BossManager.self.PlayBossEnter();
			}
			// Starting from 0 at about 60 fps, each frame closes roughly 1/30 of the gap. After
			// one second distance is near 350 * (1 - e^-2) ≈ 304, and it stays there during
			// Attack.
			distance = Mathf.Lerp(distance,targetDis,Time.deltaTime*2f);
			transform.position = target.position - PlayerControl.self.curOffX*Vector3.Normalize(target.right) + target.up * 60f + target.forward * distance ;
			break;
		case State.Attack:
			transform.position = target.position - PlayerControl.self.curOffX*Vector3.Normalize(target.right) + target.up * 60f + target.forward * distance ;
			time+= Time.deltaTime;
			if(time > attackGap){
				bombNum ++;
				// The gap goes 2.0, 1.95, and so on, reaching the 1.2 s floor after 16 volleys.
				attackGap -= 0.05f;
				attackGap = Mathf.Max(1.2f,attackGap);
				// TotalBomb / 2 uses integer division, giving 10 to 14. With TotalBomb 25 the half
				// is 12: volleys 11–12 use CreateBomb2 and 13 onward use CreateBomb3. With
				// TotalBomb 20 or 21 the half is 10, so CreateBomb2 never runs.
				if(bombNum> TotalBomb/2 )
				{
					boss.animation.Play("DoubleBomb");
					boss.animation.PlayQueued("FlyIdle");
										
					StartCoroutine("CreateBomb3");
				}
				else if(bombNum> 10)
				{	
					if(Random.Range(0,2)==0)
					{
						boss.animation.Play("LeftBomb");
					}
					else
					{
						boss.animation.Play("RightBomb");
					}	
					boss.animation.PlayQueued("FlyIdle");
					StartCoroutine("CreateBomb2");
				}
				else 
				{
					if(Random.Range(0,2)==0)
					{
						boss.animation.Play("LeftBomb");
					}
					else
					{
						boss.animation.Play("RightBomb");
					}
					StartCoroutine("CreateBomb1");
				}
				time = 0f;	
			}
			break;
		case State.OutScreen:
			Master.gameMode = GameMode.NormalRun;
			Destroy(gameObject,2f);
			break;
		case State.Die:
			transform.position = target.position - PlayerControl.self.curOffX*Vector3.Normalize(target.right) + target.up * 60f + target.forward * distance ;
			// The Die case runs every frame until destruction; fallen makes the fall animation,
			// destroy and EndBoss happen once.
			if(fallen)
				break;
			fallen = true;
			flyer.animation.Play("FallOff");
			// The delay equals the FallOff clip length, so the object lives until the animation
			// ends.
			Destroy(gameObject,flyer.animation["FallOff"].length);
			BossManager.self.EndBoss();
			break;
		}
	}
	public void FlyIntoScreen(){
		target = PlayerControl.self.transform;
		state = State.FlyInto;
		targetDis = 350f;
		attackGap = 2f;
		// The integer overload excludes the maximum, giving 20 to 29.
		TotalBomb = Random.Range(20,30);
	}
	
	IEnumerator CreateBomb1()
	{
		// The lane is read after the 0.5 s wait, so the bomb lands in the player's lane at that
		// moment. Parenting to the current map keeps it moving with the map.
		yield return new WaitForSeconds(0.5f);
		GameObject obj = (GameObject)Instantiate(bomb,gameObject.transform.position + PlayerControl.self.curPath * PlayerControl.self.MaxShift * Vector3.Normalize(target.right),Quaternion.identity);
		obj.transform.parent = MapManager.self.curMap.transform;
		obj.transform.localRotation = Quaternion.identity;
		if(Random.Range(0,10)<3)
		CreateWeapon();
	}
	
	IEnumerator CreateBomb2()
	{
		yield return new WaitForSeconds(0.5f);
		GameObject obj = (GameObject)Instantiate(bomb,gameObject.transform.position + PlayerControl.self.curPath * PlayerControl.self.MaxShift * Vector3.Normalize(target.right),Quaternion.identity);
		obj.transform.parent = MapManager.self.curMap.transform;
		obj.transform.localRotation = Quaternion.identity;

		int path = 0;
		int p = Random.Range(0,2);
		// The second bomb always takes a lane other than the player's. From the center it picks an
		// edge; from an edge it picks the center or the opposite edge. Any other curPath leaves
		// path at 0.
		if(PlayerControl.self.curPath == 0){
			path = p==0? -1 : 1;
		}else if(PlayerControl.self.curPath == 1){
			path = p==0? 0 : -1;
		}else if(PlayerControl.self.curPath == -1){
			path = p==0? 0 : 1;
		}

		GameObject sideBomb = (GameObject)Instantiate(bomb,gameObject.transform.position + path * PlayerControl.self.MaxShift * Vector3.Normalize(target.right),Quaternion.identity);
		sideBomb.transform.parent = MapManager.self.curMap.transform;
		sideBomb.transform.localRotation = Quaternion.identity;

		if(Random.Range(0,10)<3)
		CreateWeapon();
	}
	
	IEnumerator CreateBomb3()
	{
		yield return new WaitForSeconds(0.5f);
		GameObject obj = (GameObject)Instantiate(bomb,gameObject.transform.position + PlayerControl.self.curPath * PlayerControl.self.MaxShift * Vector3.Normalize(target.right),Quaternion.identity);
		obj.transform.parent = MapManager.self.curMap.transform;
		obj.transform.localRotation = Quaternion.identity;
		
		int path = 0;
		int p = Random.Range(0,2);
		if(PlayerControl.self.curPath == 0){
			path = p==0? -1 : 1;
		}else if(PlayerControl.self.curPath == 1){
			path = p==0? 0 : -1;
		}else if(PlayerControl.self.curPath == -1){
			path = p==0? 0 : 1;
		}
		
		GameObject sideBomb = (GameObject)Instantiate(bomb,gameObject.transform.position + path * PlayerControl.self.MaxShift * Vector3.Normalize(target.right),Quaternion.identity);
		sideBomb.transform.parent = MapManager.self.curMap.transform;
		sideBomb.transform.localRotation = Quaternion.identity;
		// Double volleys here drop a weapon 70% of the time, against 30% in the other two
		// patterns.
		if(Random.Range(0,10)<7)
		CreateWeapon();
	}
	
	void CreateWeapon(){
		// Lane is -1, 0 or 1 with equal chance; the weapon spawns 50 units ahead of the boss.
		int lane = Random.Range(0,3) - 1;
		GameObject obj = (GameObject)Instantiate(weapon,gameObject.transform.position + lane* PlayerControl.self.MaxShift * Vector3.Normalize(target.right)+transform.forward*50,Quaternion.identity);
		obj.transform.parent = MapManager.self.curMap.transform;
		obj.transform.localRotation = Quaternion.identity;
	}
	
	public void GetHurt(){
		// Starting from 6, the sixth call enters Die; earlier calls only play the hurt sound.
		blood--;
		if(blood <= 0){
			state = State.Die;
			BossManager.self.PlayBossDie();
		}
		else{
			BossManager.self.PlayBossHurt();
		}
	}
}
