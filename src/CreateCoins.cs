/*
 * Lays out coins on a map segment, either as a row from AssetManager between the MapNode start and
 * end points or, when isSplined, along the first spline controller after a one second delay. Every
 * placed coin is parented here and recorded in coins so DestroyCoins can return it. Lane choice
 * for straight rows lives in statics shared by every instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CreateCoins : MonoBehaviour
{
	
	public int CoinNums;
	
	public SplineController[] splineControllers;
	
	public bool isFixed;
	
	private SplineController sc;
	
	private GameObject[] coins;
	
	private int coinIndex;

	public bool isSplined;

	private static int offSetId;

	private static bool isCreate;
	
	private int coinNum;

	public bool isCoexist = true;

	/// <summary>
	/// Lane offsets applied along the segment's forward axis; offSetId starts at 0, so 2.6 is used
	/// until the first reroll.
	/// </summary>
	private float[] offsetX = new float[]{2.6f,0,-2.6f};
	void Start ()
	{

	}

	public void CreateCoin()
	{
		isFixed = true;

		// Integer Random.Range excludes 100, so values 0 to 74 out of 0 to 99 give a 75% chance of
		// coins.
		if(Random.Range(0,100) < 75)
		{
			CreateCoinsCoroutine();
		}
	}

	public void CreateCoinsCoroutine()
	{
		// Sized to at least 50 so the fixed layouts, which use up to 30 coins, fit; the fresh
		// array is filled from slot 0.
		coins = new GameObject[Mathf.Max(50, CoinNums)];
		coinIndex = 0;
		if(!isSplined)
		{
			// turnType is set to Straight here, so the straight layout with 10 coins is the branch
			// that runs.
			TurnMode turnType = TurnMode.Straight;
			switch (turnType)
			{
				case TurnMode.Straight	:
				case TurnMode.Down	:
					CreateStraightCoin(10);
					break;
				case TurnMode.Jump	:
					CreateJumpCoin(20);
					break;
				case TurnMode.Right	:
				case TurnMode.Left	:
					CreateLeftCoin(20);
					break;
				case TurnMode.LeftHalf 	 :
					CreateLeftHalfCoin(30);
					break;
				case TurnMode.RightHalf	 :
					CreateRightHalfCoin(30);
					break;
				default	:
					break;
			}
		}
		else
		{
			coinNum = CoinNums;
			StartCoroutine(Coin(0));
		}
	}

	/// <summary>
	/// Shared call counter: calls 1 to 3 only advance it, and every fourth call resets it and
	/// rerolls the lane, so each lane holds for four straight rows after the first three.
	/// </summary>
	private static int offsetCount = 1;
	private void CreateStraightCoin(int count)
	{
		GameObject go;
		
		Vector3 s_p = gameObject.GetComponent<MapNode>().StartPoint.position;
		
		Vector3 e_p = gameObject.GetComponent<MapNode>().EndPoint.position;

		if(offsetCount <= 3)
		{
			offsetCount ++;
		}
		else
		{
			offsetCount = 1;
			offSetId = Random.Range(0,3);
		}

		// Two units up plus the chosen lane shift; with offSetId 2, the coins sit 2.6 units
		// against forward.
		Vector3 offset = new Vector3(0,2,0) + gameObject.transform.forward.normalized * offsetX[offSetId];

		for (int i = 0; i < count; i++)
		{
			go = AssetManager.self.GetCoin();
			if(go != null)
			{
				coins[coinIndex] = go;
				coinIndex ++;
				go.transform.parent = transform;
				// Coin i sits i/count of the way from start to end; with count 10, the last coin
				// is at 90%, short of the end point.
				go.transform.position = s_p + (e_p - s_p)/count* i + offset;
				go.transform.localRotation = Quaternion.Euler(0,30 * i,0);
				go.name = (i+1).ToString();
			}
		}
	}

	private void CreateLeftHalfCoin(int count)
	{
		GameObject go;
		
		Vector3 s_p = gameObject.GetComponent<MapNode>().StartPoint.position;
		
		Vector3 e_p = gameObject.GetComponent<MapNode>().EndPoint.position;
		
		for (int i = 0; i < count; i++)
		{
			go = AssetManager.self.GetCoin();
			if(go != null)
			{
				coins[coinIndex] = go;
				coinIndex ++;
				go.transform.parent = transform;
				// Same spacing as the straight row, shifted a fixed 2.8 units along forward; the
				// right half mirrors this against forward.
				go.transform.position = s_p + (e_p - s_p)/count* i + new Vector3(0,2,0) + gameObject.transform.forward.normalized*2.8f;
				go.transform.localRotation = Quaternion.Euler(0,30 * i,0);
				go.name = (i+1).ToString();
			}
		}
	}

	private void CreateRightHalfCoin(int count)
	{
		GameObject go;
		
		Vector3 s_p = gameObject.GetComponent<MapNode>().StartPoint.position;
		
		Vector3 e_p = gameObject.GetComponent<MapNode>().EndPoint.position;
		
		for (int i = 0; i < count; i++)
		{
			go = AssetManager.self.GetCoin();
			if(go != null)
			{
				coins[coinIndex] = go;
				coinIndex ++;
				go.transform.parent = transform;
				go.transform.position = s_p + (e_p - s_p)/count* i + new Vector3(0,2,0) - gameObject.transform.forward.normalized*2.8f;
				go.transform.localRotation = Quaternion.Euler(0,30 * i,0);
				go.name = (i+1).ToString();
			}
		}
	}

	private void CreateJumpCoin(int count)
	{
		GameObject go;
		
		Vector3 s_p = gameObject.GetComponent<MapNode>().StartPoint.position;
		
		Vector3 e_p = gameObject.GetComponent<MapNode>().EndPoint.position;
		
		for (int i = 0; i < count; i++)
		{
			go = AssetManager.self.GetCoin();
			if(go != null)
			{
				coins[coinIndex] = go;
				coinIndex ++;
				go.transform.parent = transform;
				// The first two and last two coins stay flat at height 2; for count 20, those are
				// i 0, 1, 18 and 19.
				if(i < 2 || i > count - 3)
				{
					go.transform.position = s_p + (e_p - s_p)/count* i + new Vector3(0,2,0);
				}
				else
				{
					// Middle coins follow half a sine wave: for count 20, i=2 gives height 2 and
					// i=10 peaks at 2+5*sin(π/2)=7.
					go.transform.position = s_p + (e_p - s_p)/count* i + new Vector3(0,2+5*Mathf.Sin((i-2)*1.0f/(count-4)*Mathf.PI),0);
				}
				go.transform.localRotation = Quaternion.Euler(0,30 * i,0);
				go.name = (i+1).ToString();
			}
		}
	}
	
	private void CreateLeftCoin(int count)
	{
		GameObject go; 
		int i = 0;
		
		Vector3 s_p = gameObject.GetComponent<MapNode>().StartPoint.position;
		
		Vector3 e_p = gameObject.GetComponent<MapNode>().EndPoint.position;
		
		// Turn midpoint; as set, it is the world origin.
		Vector3 m_p = Vector3.zero;
		
		i = 0;
		for (; i < count/2; i ++)
		{
			go = AssetManager.self.GetCoin();
			if(go != null)
			{
				coins[coinIndex] = go;
				coinIndex ++;
				go.transform.parent = transform;
				// The first half steps from s_p toward m_p, reaching i/(count/2) of the way; with
				// count 20, i=5 is halfway.
				go.transform.position = s_p + new Vector3(0,2,0) + (m_p - s_p)/count*2* i;
				go.transform.localRotation = Quaternion.Euler(0,30 * i,0);
				go.name = (i+1).ToString();
			}
		}
		
		i = count/2;
		for (; i < count; i ++)
		{
			go = AssetManager.self.GetCoin();
			if(go != null)
			{
				coins[coinIndex] = go;
				coinIndex ++;
				go.transform.parent = transform;
				go.transform.position = m_p + new Vector3(0,2,0) + (e_p - m_p)/count*2* (i - count/2);
				go.transform.localRotation = Quaternion.Euler(0,30 * i,0);
				go.name = (i+1).ToString();
			}
		}
	}
	
	/// <summary>
	/// Returns every recorded coin to AssetManager, then drops the array so a repeat call does
	/// nothing.
	/// </summary>
	public void DestroyCoins()
	{
		if(coins != null)
		{
			for (int i = 0; i < coins.Length; i++)
			{
				if(coins[i] != null)
				{
					AssetManager.self.PutbackCoin(coins[i]);
				}
			}
			coins = null;
		}
	}

	/// <summary>
	/// Waits one second, then places CoinNums coins evenly along the chosen spline by percent, from
	/// 0 to 1 inclusive.
	/// </summary>
	IEnumerator Coin(int index)
	{
		AssetManager asset = AssetManager.self;
		sc = splineControllers[index];
		yield return new WaitForSeconds(1f);
		int start = 0;
		int end = CoinNums - 1;
		// Step between percents; with CoinNums 5, the coins land at 0, 0.25, 0.5, 0.75 and 1.
		float space = 1.0f / (CoinNums - 1);
		Debug.Log("start:"+start+" end:"+end);
		for(int i = start; i <= end; i ++)
		{
			float perc = i * space;
			Vector3 point = sc.getPointAtPercent(perc);
			GameObject obj = Instantiate(asset.PropCoin, point, Quaternion.Euler(0, 0, 0)) as GameObject;
			
			if(obj != null)
			{
				coins[coinIndex] = obj;
				coinIndex ++;
				obj.transform.parent = transform;
				obj.transform.position = point;
				obj.transform.localRotation = Quaternion.Euler(0, 30 * i, 0);
				obj.name = (i + 1 + index*100).ToString();
			}
		}
		yield return 1;
	}
	
	/// <summary>
	/// Editor preview: when selected, draws a coin icon at each percent the spline layout would
	/// use, for every assigned controller.
	/// </summary>
	void OnDrawGizmosSelected()
	{
		SplineController[] sc = gameObject.GetComponents<SplineController>();
		
		SplineController spline = null;
		if (splineControllers == null)
			return;
		for(int k = 0; k < splineControllers.Length; k ++)
		{
			spline = splineControllers[k];
			if (spline)
			{
				int c = CoinNums;
				for (int i = 0; i < c; i++)
				{
					float perc = i * 1.0f / (c - 1);
					Vector3 point = spline.getPointAtPercent(perc);
					Gizmos.DrawIcon(point , "coin.jpg");
				}
			}
		}
	}
}
