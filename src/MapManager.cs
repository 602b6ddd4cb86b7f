/*
 * Keeps three live segments, preMap, curMap and nextMap, chained end to start. ChangeMap runs as
 * the player crosses a segment: it recycles the old preMap into AssetManager's pool, shifts the
 * other two, and gets a new one from GetNextMap. GetNextMap chooses a guide, boss, transition or
 * normal map from flags and counters. AddMapAtMap turns and moves the new segment so its
 * StartPoint lies on the chosen end point. Init must run before AddFirstMap.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MapManager : MonoBehaviour
{

	public static MapManager self;
	private int MapCountPerScene = 18;
	public GameObject preMap;
	public GameObject curMap;
	public GameObject nextMap;
	public GameObject startScene;
	public GameObject[] KickItems;
	/// <summary>
	/// ChangeMap passes this minus 1 to MapRandom to get the speed; a theme transition resets it to
	/// 0.
	/// </summary>
	public int totalMapCount;
	private bool isInbossScene = false;
	public bool isAwardMap = false;
	public int themeId = 1;
	private int mapId;
	private int normalMapCount = 0;
	/// <summary>
	/// Counts segments of the current theme; GetNextMap compares it against mapIndexTable1 to start
	/// the boss.
	/// </summary>
	public int themeMapCount = 0;
    private bool isShowTranslate = false;

	void Start ()
	{
		self = this;
	}

	public void Init ()
	{
		// The name has no underscore, so addObject does not pool this segment when it is recycled.
		curMap = GameObject.Instantiate (startScene, Vector3.zero, Quaternion.identity) as GameObject;
		curMap.name = "startScene";
		curMap.SetActive (true);

		if (AssetManager.self.isDebug) {
			themeId = AssetManager.self.startThemeId;
		} else {
			themeId = 1;
		}
		isInbossScene = false;
		totalMapCount = 1;
		themeMapCount = 0;
		normalMapCount = 0;
		isAwardMap = false;
		AssetManager.self.guideMapId = 0;
		MapRandom.self.ResetMapRandom ();
	}

	public void AddFirstMap ()
	{
		if(PlayerData.self.isGuide)
        {
            nextMap = GetNextMap ();
        }else
        {
            nextMap = AssetManager.self.GetNormalMapById(themeId, MapRandom.self.GetNextMapId(themeId));
        }
		AddMapAtMap (curMap, nextMap);
	}

	public int CurThemeId ()
	{
		return themeId;
	}
	
	public void EnterBossScene()
	{
		isInbossScene = true;
	}

	public void LeaveBossScene()
	{
		isInbossScene = false;
	}

	public GameObject ChangeMap (int type = 1)
	{
		// The old preMap goes back to the pool before the shift, so at most three segments are
		// live.
		if (preMap != null) {
			DestroyMap (preMap);
			Debug.LogWarning (preMap.name);
		}
		preMap = curMap;
		curMap = nextMap;
		// Speed is set from the table only while it is below the maximum.
		if (PlayerControl.self.curSpeed < PlayerControl.self.speedMax) {
			PlayerControl.self.curSpeed = MapRandom.self.GetMapSpeed(themeId, totalMapCount - 1);
		}

		// While a scene load is pending, transition maps keep being attached.
		if (SceneLoadManager.self.startLoading) {
			nextMap = AssetManager.self.GetSceneTranslateMap(themeId);
		} else {
			nextMap = GetNextMap (); 
		}

		AddMapAtMap (curMap, nextMap, type);
		return curMap;
	}

	/// <summary>
	/// Returns current and next to the pool and chains two fresh normal maps after preMap.
	/// </summary>
	public void ChangeCurMap ()
	{
		DestroyMap (curMap);
		DestroyMap (nextMap);
		curMap = AssetManager.self.GetNormalMap (themeId);
		nextMap = AssetManager.self.GetNormalMap (themeId);
		AddMapAtMap (preMap, curMap);
		AddMapAtMap (curMap, nextMap);
	}

	/// <summary>
	/// Cycles the theme 1→2→3→1 and stores the result in themeId.
	/// </summary>
	public int GetNextTheme ()
	{
		themeId = themeId + 1;
		if (themeId > 3) {
			themeId = 1;
		}
		return themeId;
	}

	public void AddTranslateMap (int themeId)
	{
		if (preMap != null) {
			DestroyMap (preMap);
			Debug.LogWarning (preMap.name);
		}
		preMap = curMap;
		curMap = nextMap;
		totalMapCount++;

		nextMap = AssetManager.self.GetSceneTranslateMap (themeId);


		if (nextMap == null) {
			nextMap = GetNextMap ();
		}
        
		AddMapAtMap (curMap, nextMap);
		
	}

	public void AddMapAtMap (GameObject cur, GameObject next, int type = 1)
	{
		MapNode map1 = cur.GetComponent<MapNode> ();
		MapNode map2 = next.GetComponent<MapNode> ();
		Vector3 pos = Vector3.zero; 

		Transform endPoint = null;
		if (type == 1) {
			endPoint = map1.EndPoint;
		} else if (type ==2) {
			endPoint = map1.EndPoint2;
		}

        // The new rotation is the end point's local angles plus cur's rotation minus the start
        // point's local angles; the move then puts StartPoint exactly on endPoint.
        next.transform.rotation = Quaternion.Euler( endPoint.localEulerAngles + map1.transform.rotation.eulerAngles - map2.StartPoint.localEulerAngles);
		pos = endPoint.position;

		Vector3 startPos = map2.StartPoint.position;
		next.transform.position = next.transform.position + pos - startPos;
        InitMapComponent(next);
		// Award maps are theme 1 IDs 26 to 28 and theme 2 IDs 17 to 18, judged by the segment
		// being attached to.
		if( themeId == 1 && map1.ID >= 26 && map1.ID <= 28)
		{
			isAwardMap = true;
		}else if(themeId == 2 && map1.ID >= 17 && map1.ID <= 18)
		{
			isAwardMap = true;
		}else {
			isAwardMap = false;
		}
	}

	public void InitMapComponent(GameObject map)
	{
		ObjectUtil obj = map.GetComponent<ObjectUtil>();
		if(obj != null)
		{
			obj.ShowCoins();
			obj.ShowPuzzle();
			obj.ShowItemDrap();
		}
		// Calls MapNode.EnableStartPoint on the root's components.
		map.SendMessage("EnableStartPoint");
	}

	GameObject GetNextMap ()
	{
		GameObject map;
		if(PlayerData.self.isGuide)
        {
            map = AssetManager.self.GetGuideMap();
        }else if (isInbossScene) {
			map = AssetManager.self.GetBossMap (themeId);
			themeMapCount++;
		}else if(isShowTranslate){
            totalMapCount = 0;
            // GetNextTheme moves themeId forward before the check below, so that check sees the
            // new theme.
            map = AssetManager.self.GetTransitionMap(themeId, GetNextTheme());
            if (themeId == 2)
            {
                PlayerControl.self.minHeight -= 1200;
            }
            
            isShowTranslate = false;
        } else {
			// In theme 1, once themeMapCount reaches the row count of mapIndexTable1 minus 1, the
			// boss start map comes next unless the boss is already beaten.
			if( themeMapCount >= (MapRandom.self.mapIndexTable1.GetLength(0)-1) && themeId == 1 && !PlayerControl.self.isDefeatBoss )
			{
				map = AssetManager.self.GetBossStartMap(themeId);
				BossManager.self.StartBoss(BossType.EnterScene);
			}else{
				totalMapCount ++;
				map = AssetManager.self.GetNormalMap (themeId);
			}
			normalMapCount ++;
			themeMapCount ++;
		}
        if (map == null)
        {
            // If nothing was found, falls back to a random normal map with an id from 1 to 9.
            map = AssetManager.self.GetNormalMapById(themeId, Random.Range(1, 10));
        }
		return map;
	}

	void EnterBossMode ()
	{

	}
	
	/// <summary>
	/// The inverse of GetNextTheme: theme 1 gives 3.
	/// </summary>
	public int PreThemeId ()
	{
		if (themeId > 1) {
			return themeId - 1;
		} else {
			return 3;
		}
	}

	public void DestroyAll ()
	{
		DestroyMap (preMap);
		DestroyMap (curMap);
		DestroyMap (nextMap);
		themeId = 1;
		totalMapCount = 0;
		preMap = curMap = nextMap = null;
	}

	void DestroyMap (GameObject map)
	{
		if (map != null) {
			AssetManager.self.addObject(map);
		} 
		// Only clears the local parameter; the caller's field keeps its value.
		map = null;
	}

	IEnumerator DestroyMapDelay (GameObject map)
	{
		yield return new WaitForSeconds (1.0f);
		AssetManager.self.addObject(map);
		map = null;
	}

	public void CheckNextMapForFly()
	{
		// Fly mode uses only IDs 1 to 3, so a next map above that is swapped for ID 1.
		if (nextMap.GetComponent<MapNode> ().ID > 3) {
			DestroyMap (nextMap);
			nextMap = AssetManager.self.GetNormalMapById(themeId, 1);
			AddMapAtMap (curMap, nextMap);
		}
	}

	public GameObject GetKickItem()
	{
		return GameObject.Instantiate (KickItems [Random.Range (0, KickItems.Length)]) as GameObject;
	}

    /// <summary>
    /// The next GetNextMap call returns a transition map and moves to the next theme.
    /// </summary>
    public void ShowTranslateMap()
    {
        isShowTranslate = true;
    }
}
