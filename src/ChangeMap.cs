/*
 * When the player enters, MapManager advances one segment using end point type.
 */
using UnityEngine;

public class ChangeMap : MonoBehaviour {

	public int type = 1;

	void OnTriggerEnter(Collider other){
		if(other.tag == "Player"){
			MapManager.self.ChangeMap(type);

		}
	}

}
