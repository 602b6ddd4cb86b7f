/*
 * Flight pickup that, with isRandom set, may hide itself each time it is enabled; on touching the
 * player it destroys itself, starts a timed flight, prepares the next map for flying and records
 * the collection.
 */
using UnityEngine;

public class FlyerItem : MonoBehaviour {
	
	public bool isRandom = true; //在开始的时候是不是随机显示
	//每次显示的时候随机是不是显示
	void OnEnable () {
		if(isRandom){
			// The integer Range(0,100) returns 0 to 99, so 20 of the 100 values keep the item
			// shown: a 20% chance.
			if(Random.Range(0,100) < 20)
				this.gameObject.SetActive(true);
			else
				this.gameObject.SetActive(false);
		}
	}
	void OnTriggerEnter(Collider other) {
	    if(other.tag == "Player"){
	 		PlayerControl.self.createAwardSpard();
			MusicManager.self.PlayCoin();
	        GameObject.Destroy(this.gameObject);
			PropManager.self.StartFlyer();
			PlayerControl.self.StartFly(50f,30f,PropManager.self.GetPropTime(), 1);
			MapManager.self.CheckNextMapForFly();
			PropManager.self.CollectProp(PropType.Flyer);
			
			MusicManager.self.PlayFly();
	    }
	}
}
