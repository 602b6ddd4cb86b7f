/*
 * Collectible coin that spins each frame and shows the xigua1_2 child only while either
 * double-coin flag is on. With the magnet active, it glides toward the player from within 100
 * units. Touching the player pays out its value and deactivates it.
 */
using UnityEngine;

public class Coins : MonoBehaviour {

	public GameObject xigua1_2;
	public GameObject xigua1_4;

	private float offset;
	
	private float start;
	
	private bool isMove2Player;
	
	public static float activeTime;
	
	private bool canRotate;
	
	public int coinValue;
	
	public Transform tr;

	private float startTime;

	private int coinId;

	public Vector3 target;

	public bool isParachuteActive;
	
	void Start () {
		collider.isTrigger = true;
		canRotate = true;
		tr = transform;
	}

	void OnEnable()
	{
		startTime = 0;
	}
	
	// Update is called once per frame
	void Update () {

		if(PropManager.self.isDoubleCoin || PropManager.self.isPlaytimeDoubleCoin)
		{
			if(!xigua1_2.activeSelf)
			{
				xigua1_2.SetActiveRecursively(true);
			}
		}
		else
		{
			if(xigua1_2.activeSelf)
			{
				xigua1_2.SetActiveRecursively(false);
			}
		}

		tr.RotateAround(tr.position,tr.up,5);
		if(PropManager.self.isMagnet && Vector3.Distance(transform.position,PlayerControl.self.transform.position) < 100)
		{
			MoveToPlayer();
		}
	}

	void MoveToPlayer()
	{
		// The target sits 10 units ahead of and 5 above the player. Lerp with deltaTime*10 times
		// the speed multiplier closes that fraction of the gap each frame, so a faster player
		// pulls harder.
		target = PlayerControl.self.transform.position + PlayerControl.self.transform.forward * 10 + PlayerControl.self.transform.up * 5;
		transform.position = Vector3.Lerp(transform.position, target, Time.deltaTime * 10 * PlayerControl.self.speedMulti());
	}
	
	void selfRotate()
	{
		canRotate = true;
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{
			MusicManager.self.PlayCoin();
			PlayerControl.self.createAwardSpard();
			if(PropManager.self.isDoubleCoin || PropManager.self.isPlaytimeDoubleCoin)
			{
				PlayerControl.self.AddCoin(coinValue*2);
				PlayerControl.self.AddScore(coinValue*2);
			}
			else
			{
				PlayerControl.self.AddCoin(coinValue);
				PlayerControl.self.AddScore(coinValue);
			}
			// Deactivated rather than destroyed, so CreateCoins can later hand it back to
			// AssetManager.
			gameObject.SetActive(false);
		}
	}
}
