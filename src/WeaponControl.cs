/*
 * Projectile child that is destroyed along with its parent once it leaves the view vertically, or
 * when it hits the player outside BossFly mode. In BossFly mode, touching the player turns it into
 * a homing shot that closes on the boss; when it reaches a BossFly collider, it hurts the boss and
 * spawns HitFire.
 */
using UnityEngine;

public class WeaponControl : MonoBehaviour {

	private bool isActive;

	private Transform target;

	public GameObject HitFire;

	private Vector3 vp;

	private float distance;

	void Start () {
	
	}

	void Update () {

		if(isActive && target != null)
		{

			// Exponential close-in: at a distance of 100 and a deltaTime of 0.02, t is 0.1, which
			// leaves a distance of 90.
			distance = Mathf.Lerp(distance, 0f, Time.deltaTime * 5f);

			// Places the parent on the line from the boss through the parent's current spot, at
			// the shrinking distance.
			transform.parent.position = target.position - (target.position - transform.parent.position).normalized * distance;
		}

		vp = Camera.mainCamera.WorldToViewportPoint(transform.position);

		// Allows a 20% margin beyond the top and bottom of the screen before destroying.
		if(vp.y < -0.2f || vp.y > 1.2f)
		{
			Destroy(transform.parent.gameObject);
		}



	}

	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{
			isActive = true;

		if(Master.gameMode != GameMode.BossFly)
		{
			Destroy(transform.parent.gameObject);
			Debug.LogError("Destroy 2");
		}
		else
		{
			target = BossManager.self.boss.transform;
			distance = Vector3.Distance(transform.parent.transform.position, target.position);


		}







		}
		else if(isActive && other.tag == "BossFly")
		{
			Destroy(transform.parent.gameObject);
			BossManager.self.boss.SendMessage("GetHurt");
			Instantiate(HitFire, transform.position, Quaternion.identity);

		}



	}
}
