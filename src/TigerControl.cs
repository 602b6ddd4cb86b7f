/*
 * Tiger hazard that moves like ItemControl and shows its tiger model only while the player is
 * within distance during play. Its first collision makes it kinematic so physics stops pushing it,
 * and enabling it makes it non-kinematic again.
 */
using UnityEngine;

public class TigerControl : ItemControl {
	public GameObject tiger;
	
	void OnCollisionEnter(){
		rigidbody.isKinematic = true;
	}
	
	void OnEnable(){
		rigidbody.isKinematic = false;
		Reset();
	}
	
	// Update is called once per frame
	void Update () {
		UpdateItem();
		if(Master.gameState == GameState.Running){
			float dd = Vector3.Distance(transform.position, PlayerControl.self.transform.position);
			if(dd > distance){
				tiger.SetActive(false);
			}else{
				tiger.SetActive(true);
			}
			
			if(Master.gameState == GameState.Die && dd < 100 ){
				transform.Translate(speed * transform.forward * Time.deltaTime,Space.World);
			}
		}
	}
}
