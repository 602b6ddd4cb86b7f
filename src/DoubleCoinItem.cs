/*
 * Double-coin pickup. With isRandom set, each enable keeps it only on a 20 in 100 roll while no
 * prop time remains. Touching the player plays feedback, destroys it and starts double coins.
 */
using UnityEngine;

public class DoubleCoinItem : MonoBehaviour {

	public bool isRandom = true;

	void OnEnable () {
		if(isRandom){
			if(Random.Range(0, 100) < 20 && PropManager.self.GetPropTime() == 0)
			{
				gameObject.SetActive(true);
			}
			else
			{
				gameObject.SetActive(false);
			}
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{
			gameObject.SetActive(false);
			PlayerControl.self.createAwardSpard();
			MusicManager.self.PlayCoin();
			Destroy(gameObject);
			PropManager.self.StartDoubleCoin();
		}
	}
}
