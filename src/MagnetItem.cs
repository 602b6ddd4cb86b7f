/*
 * Magnet pickup that, with isRandom set, stays shown on about one enabling in five. Touching the
 * player hides it, plays the award effect and coin sound, and starts the magnet.
 */
using UnityEngine;

public class MagnetItem : MonoBehaviour {
	
	public bool isRandom = true; //在开始的时候是不是随机显示
	//每次显示的时候随机是不是显示
	void OnEnable () {
		if(isRandom){
			if(Random.Range(0,100) < 20)
				this.gameObject.SetActive(true);
			else
				this.gameObject.SetActive(false);
		}
	}
	void Start () {
		
	}
void OnTriggerEnter(Collider other) {
    if(other.tag == "Player"){
		this.gameObject.SetActive(false);
 		PlayerControl.self.createAwardSpard();
		MusicManager.self.PlayCoin();
		
		PlayerControl.self.StartMagnet();
    }
}
}
