/*
 * Enabling the object spawns MaxNum - 1 obstacles from MapManager, one every 0.3 seconds, each
 * parented here and given OnDisableDestroy.
 */
using UnityEngine;
using System.Collections;

public class RandomObstacle : MonoBehaviour
{
	public int MaxNum = 10;
	
	// Use this for initialization
	void Start ()
	{	
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	void OnEnable()
	{
		StartCoroutine("CreateObstacles");
	}
	
	IEnumerator CreateObstacles()
	{
		for(int i=1;i < MaxNum;i++)
		{
			GameObject obstacle = MapManager.self.GetKickItem();
			obstacle.AddComponent<OnDisableDestroy>();
			obstacle.transform.parent = transform;
			// Lane x is -15, 0 or 15, and z moves back as -i*(150-i), giving -149 and then -296.
			obstacle.transform.localPosition = new Vector3((Random.Range(0,3) - 1) * 15,0,- i *(150 - i));
			obstacle.transform.localRotation = Quaternion.Euler(0,180,0);
			yield return new WaitForSeconds(0.3f);
		}
	}
}
