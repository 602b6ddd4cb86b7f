/*
 * Pools and hands out the road segments and coins of a runner level. Awake indexes MapList by
 * theme and starts filling the coin pool, and OnEnable then loads the first theme's road prefabs
 * from Resources. addObject parks a segment inactive far from play, under a per-map parent, and
 * files it by name in dicArrys, which holds one dictionary per theme. getObject takes a segment
 * from that pool, or else copies a boss, scene-transition or Resources prefab.
 * RemoveAndLoadSceneMap swaps one theme's pooled roads for another's over several frames. Segment
 * names must look like "Prefix_theme_index", because the theme number is parsed from the second
 * underscore-separated part.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AssetManager: MonoBehaviour
{
	/// <summary>
	/// Per-theme count of MapList prefabs whose transitionType is 0, indexed by ThemeID - 1, so
	/// themes 1 to 6 fit.
	/// </summary>
	private int[] countInTheme = new int[6];
	/// <summary>
	/// Per-theme count of MapList prefabs with a non-zero transitionType.
	/// </summary>
	private int[] circleInTheme = new int[6];
	public bool isDebug;
	public bool isLoop;
	/// <summary>
	/// Set in Awake; other managers reach the pools through it.
	/// </summary>
	public static AssetManager self;
	public GameObject[] MapList;
	public GameObject[] GuideMapList;
	public GameObject[] BossMapList;
	public GameObject[] TranslateMapList;
	public GameObject[] SceneTranslateList;
	public GameObject PropCoin;
	public GameObject puzzlePrefab;
	/// <summary>
	/// Number of coins InitCoin creates ahead of use.
	/// </summary>
	private static int MaxCoinNum = 100;
	private int countThemes;
	/// <summary>
	/// Curve road names keyed by theme number as a string, "1" to "6".
	/// </summary>
	private Dictionary<string,List<string>> curveRoadNames;
	/// <summary>
	/// MapList index of each theme's map whose ID is 1; GetMap adds a sub id to it.
	/// </summary>
	private int[] indexStart = new int[6];
	/// <summary>
	/// MapList index of each theme's first transition map; a zero entry counts as not yet found, so
	/// the Awake loop keeps looking.
	/// </summary>
	private int[] indexTransition = new int[6];
	private GameObject[] Coins;
	private bool[] CoinUsed;
	public Dictionary<string,List<GameObject>> dics;
	/// <summary>
	/// One pool per theme at index theme - 1, mapping a segment name to its idle instances.
	/// </summary>
	public Dictionary<string,List<GameObject>> [] dicArrys;
	public int startThemeId = 1;
	private Vector3 initLocation;
	private int id=-1;
	private List<GameObject> tmpList;
	private Transform trans;
	private List<GameObject> coinList;
	public int curMapId;
	private GameObject CoinsTR;
	
	public static int createIndex;
	public static int destroyIndex;
	private int[] ids = {0, 7, 1};
	public int guideMapId = 0;
	private int preThemeId;
	private int nextThemeId;
	/// <summary>
	/// Number of Road_theme_i prefabs per theme, indexed by theme - 1; it bounds both the load loop
	/// and the unload loop.
	/// </summary>
	public int[] sceneMapNum;

	void Awake()
	{
		self = this;


		int i = 0;
		// Each theme key gets an empty list up front, so the MapList loop can Add without checking
		// for the key.
		curveRoadNames = new Dictionary<string, List<string>>();
		for (i = 1; i <= countInTheme.Length; i++) {
			List<string> list = new List<string> ();
			curveRoadNames.Add (i.ToString (), list);
		}

		for (i = 0; i < MapList.Length; ++i) {
			MapNode node = MapList [i].GetComponent<MapNode> ();
			if (node.ID == 1) {
				indexStart [node.ThemeID - 1] = i;
			}
            
			if (node.transitionType != 0 && indexTransition[node.ThemeID - 1] == 0) {
                indexTransition[node.ThemeID - 1] = i;
				print ("indexTransition:" + indexTransition [node.ThemeID - 1]);
			}

			if (node.isCurve) {
				curveRoadNames [node.ThemeID.ToString ()].Add (node.name);
			}

			if (node.transitionType == 0) {
				if (node.ThemeID == 2) {
                    Debug.Log(node.gameObject.name);
				}
				countInTheme [node.ThemeID - 1]++;
			} else {
					circleInTheme [node.ThemeID - 1]++;
			}
		}
        
		// Ends as the highest theme number that has plain maps; for counts {5,0,3,0,0,0} it is 3.
		for (i = 0; i < countInTheme.Length; ++i) {
			if (countInTheme [i] != 0) {
				countThemes = i + 1;
			}
		}

		dics = new Dictionary<string, List<GameObject>> ();
		dicArrys = new Dictionary<string, List<GameObject>>[6];
        
		for (i = 0; i < 6; ++i) {
			dicArrys [i] = new Dictionary<string, List<GameObject>> ();
		}

		initLocation = Vector3.one * 1000;
		trans = transform;
		// The coin pool fills one coin per frame, so GetCoin can run before it is full.
		StartCoroutine (InitCoin ());
	}

	void OnEnable()
	{
		// Debug runs start on startThemeId, all others on theme 1.
		if (isDebug) {
			StartCoroutine ("LoadSceneAsset",startThemeId);
		} else{
			StartCoroutine ("LoadSceneAsset",1);
		}
	}

	/// <summary>
	/// Loads Road_&lt;id&gt;_1 to Road_&lt;id&gt;_len from the Resources folder "scene&lt;id&gt;",
	/// pools each one and waits a frame between them. The progress bar moves from 0.7 to 1.0; with
	/// len 10, after i = 5 it shows 0.85.
	/// </summary>
	IEnumerator LoadSceneAsset (int sceneId)
	{
		int len = sceneMapNum [sceneId - 1];
		for (int i = 1; i <= len; i++) {
			GameObject prefab = Resources.Load ("scene" + sceneId + "/Road_" + sceneId + "_" + i, typeof(GameObject)) as GameObject;
			GameObject obj = GameObject.Instantiate (prefab) as GameObject;
			addObject (obj);
			yield return 1;
			MapLoading.self.SetProgress (0.7f + 0.3f * i / len);
		}

        // Guide segments are pooled only while the tutorial flag is set.
        if(PlayerData.self.isGuide)
        {
    		for (int i = 0; i < GuideMapList.Length; ++i) {
    			GameObject obj = GameObject.Instantiate (GuideMapList [i]) as GameObject;
    			addObject (obj);
    			yield return 1;
    		}
        }

        for (int i = 0; i < TranslateMapList.Length; ++i) {
            GameObject obj = GameObject.Instantiate (TranslateMapList [i]) as GameObject;
            addObject (obj);
            yield return 1;
        }
        // Runs once every pool above is filled: SDK setup, then the switch from the loading panel
        // to the main menu and its pop-up windows.
        PlatformSDKManager.instance.initSDKManager(null, new PlatformSDKManager.MCallback(PlayerData.self.opendGameCenter));
        
        UIManager.self.ShowPanel (UIManager.self.LoadingUI, false);
        UIManager.self.ShowPanel (UIManager.self.MainUI, true);
        UIManager.self.addPopWindow (UIManager.self.sevenDayRewardUI.show);
        UIManager.self.showPopWindows();
		MusicManager.self.PlayHouseMusic ();
	}

	/// <summary>
	/// Creates guide, boss and main map copies at the park position, one frame apart, with the copy
	/// count per main map taken from InstantiateNum.
	/// </summary>
	IEnumerator initObjects ()
	{
		int i = 0;
		for (i = 0; i < GuideMapList.Length; ++i) {
			MapNode node = GuideMapList [i].GetComponent<MapNode> ();
			GameObject obj =  GameObject.Instantiate (GuideMapList [i], initLocation, Quaternion.identity) as GameObject;
			yield return 1;
			addObject (obj);
		}

		for (int j = 0; j < BossMapList.Length; ++j) {
			MapNode node = BossMapList [j].GetComponent<MapNode> ();
			GameObject obj = GameObject.Instantiate (BossMapList [j], initLocation, Quaternion.identity) as GameObject;
			yield return 1;
			addObject (obj);
		}

		int len = MapList.Length;
		int copyCount = 0;
		for (int j = 0; j < len; ++j) {
			MapNode node = MapList [j].GetComponent<MapNode> ();
			copyCount = InstantiateNum (node);
			for (int k = 0; k < copyCount; ++k) {
				GameObject obj = GameObject.Instantiate (MapList [j], initLocation, Quaternion.identity) as GameObject;
				yield return 1;
				addObject (obj);
			}
			yield return 1;
		}

		UIManager.self.ShowPanel (UIManager.self.MainUI, true);
		yield return 0;
	}

	/// <summary>
	/// Returns 1 for every node, so each MapList entry gets one copy.
	/// </summary>
	private int InstantiateNum (MapNode mapnode)
	{
		int id = 1;

		return id;
	}

	/// <summary>
	/// Creates a "Coins" holder under this object and fills the pool with MaxCoinNum coins.
	/// </summary>
	IEnumerator InitCoin ()
	{
		CoinsTR = new GameObject ("Coins");
		CoinsTR.transform.parent = transform;
		coinList = new List<GameObject> ();
		for (int j = 0; j < MaxCoinNum; ++j) {
			GameObject coin = GameObject.Instantiate (PropCoin, initLocation, Quaternion.identity) as GameObject;
			PutbackCoin (coin);
			yield return 1;
		}
		yield return 1;
	}

	/// <summary>
	/// Renames, hides, parks and reparents the coin, then queues it for reuse; the caller must stop
	/// using it afterwards.
	/// </summary>
	public void PutbackCoin (GameObject coin)
	{
		coin.name = "coin";
		coin.SetActive (false);
		coin.transform.position = initLocation;
		coin.transform.parent = CoinsTR.transform;
		coinList.Add (coin);
	}

	/// <summary>
	/// Hands out the oldest pooled coin. If the pool is empty it creates a new coin, which stays
	/// outside the holder until PutbackCoin is called on it.
	/// </summary>
	public GameObject GetCoin ()
	{
		GameObject coin;
		if (coinList.Count > 0) {
			coin = coinList [0];
			coinList.RemoveAt (0);
			coin.SetActive (true);
		} else {
			coin = GameObject.Instantiate (PropCoin)as GameObject;
		}
		return coin;
	}

	public void addObject (GameObject _obj)
	{
		if (_obj.name == "startScene") {
			Destroy (_obj);
		}
		_obj.SetActiveRecursively (false);
		_obj.transform.position = initLocation;
		// Strips the suffix Unity adds on Instantiate so the key matches the prefab name, e.g.
		// "Road_2_5(Clone)" becomes "Road_2_5".
		if (_obj.name.IndexOf ("(") > 0) {
			_obj.name = _obj.name.Substring (0, _obj.name.IndexOf ("("));
		}
		string tag = _obj.name;
		string[] location = tag.Split ('_');

		// A name with no underscore is left inactive at the park position and is not pooled.
		if (location.Length == 1) {
			return;
		}

		// "Road_2_5" gives mapId 2, so the object goes under the child "Map2" and into
		// dicArrys[1]. A non-numeric second part throws FormatException.
		int mapId = int.Parse (location [1]);

		Transform mapParent = trans.FindChild ("Map" + mapId);
		if (mapParent == null) {
			mapParent = new GameObject ("Map" + mapId).transform;
			mapParent.parent = trans;
		}
		_obj.transform.parent = mapParent;

		if (dicArrys [mapId - 1].TryGetValue (tag, out tmpList)) {
			// Adding the same instance twice is logged and ignored, so it can't be handed out
			// twice.
			if (tmpList.Contains (_obj)) {
				print (_obj + "already exist");
			} else {
				tmpList.Add (_obj);
			}
		} else {
			tmpList = new List<GameObject> ();
			tmpList.Add (_obj);
			dicArrys [mapId - 1].Add (tag, tmpList);
		}
	}

	/// <summary>
	/// Looks in this order: a pooled instance with that name, a copy of the BossMapList or
	/// SceneTranslateList prefab with exactly that name, then the Resources prefab
	/// "scene&lt;mapId&gt;/&lt;tag&gt;". Every path returns an active object.
	/// </summary>
	public GameObject getObject (string _tag)
	{
		GameObject obj;
		int mapId = int.Parse (_tag.Split ('_') [1]);

		print ("getObject tag:" + _tag + " mapId:" + mapId);
		if (dicArrys [mapId - 1].TryGetValue (_tag, out tmpList)) {
			if (tmpList.Count > 0) {
				obj = tmpList [0];
				tmpList.RemoveAt (0);
				// Detached from its Map parent so the caller can place it in world space.
				obj.transform.parent = null;
				obj.SetActiveRecursively (true);
				return obj;
			}
		}

		int i = MapList.Length;

		i = BossMapList.Length;
		for (int j = 0; j < i; ++j) {
			if (BossMapList [j].name == _tag) {
				obj = GameObject.Instantiate (BossMapList [j], initLocation, Quaternion.identity) as GameObject;
				obj.SetActiveRecursively (true);
				return obj;
			}
		}

		i = SceneTranslateList.Length;
		for (int j = 0; j < i; ++j) {
			if (SceneTranslateList [j].name == _tag) {
				obj = GameObject.Instantiate (SceneTranslateList [j], initLocation, Quaternion.identity) as GameObject;
				obj.SetActiveRecursively (true);
				return obj;
			}
		}

		GameObject prefab = Resources.Load ("scene" + mapId + "/" + _tag, typeof(GameObject)) as GameObject;

		obj = GameObject.Instantiate (prefab) as GameObject;
        obj.SetActive(true);

		if (obj != null) {
			return obj;
		} else {
			return null;
		}
	}

	public void removeObject ()
	{
	}

	public GameObject GetMap (int type ,int id)
	{
		// The index is the theme's start plus id; if theme 2 starts at 10, id 3 returns
		// MapList[13].
		int index = indexStart [type - 1] + id;
        Debug.Log(index);
		return MapList [index];
	}

	public int GetMaxTheme ()
	{
		return 6;
	}

	public int GetMaxSubID (int type)
	{
		return countInTheme [type - 1];
	}

	/// <summary>
	/// Random.Range's int maximum is exclusive, so fly mode picks 1 to 3 and other modes pick 1 to
	/// the theme's plain-map count.
	/// </summary>
	public int GetNextMapId (int theme)
	{
		print ("GetNextMapId:"+theme);
		int id = 0;
		if (Master.gameMode == GameMode.Fly) {
			id = UnityEngine.Random.Range (1, 4);
		}else{
			id = UnityEngine.Random.Range (1, GetMaxSubID (theme) + 1);
		}
		return id;
	}
	
	/// <summary>
	/// Stores the pick in the id field. A negative id from MapRandom ends the theme's run: scene
	/// loading is flagged and the scene-transition map is returned instead.
	/// </summary>
	public GameObject GetNormalMap (int themeId)
	{
		if (Master.gameMode == GameMode.Fly) {
			id = UnityEngine.Random.Range (1, 4);
		} else {
			id = MapRandom.self.GetNextMapId (themeId);
			if (id < 0) {
				SceneLoadManager.self.startLoading = true;
				return self.GetSceneTranslateMap (themeId);
			}
		}

        Debug.Log("Get map name:Road_"+themeId+"_"+(id+1));
		return getObject ("Road_" + themeId + "_" + id);
	}
	
	public GameObject GetNormalMapById(int themeId, int id = 1)
	{
		return getObject ("Road_" + themeId + "_" + id);
	}
	
	/// <summary>
	/// Hands out guide maps in list order; once guideMapId reaches the list length, it switches to
	/// normal maps of the current theme.
	/// </summary>
	public GameObject GetGuideMap()
	{
		if (guideMapId == GuideMapList.Length) {
			return GetNormalMap (MapManager.self.CurThemeId ());
		}
		return getObject (GuideMapList [guideMapId++ % GuideMapList.Length].name);
	}
	
	/// <summary>
	/// Picks a random curve of the theme, or returns null when the theme has none.
	/// </summary>
	public GameObject GetCurveMap(int themeId)
	{
		List<string> list;
		string id = themeId.ToString ();
		curveRoadNames.TryGetValue (id, out list);
		if (list != null && list.Count > 0) {
			string mapName = list [UnityEngine.Random.Range (0, list.Count)];
			return getObject (mapName);
		}
		return null;
	}

	/// <summary>
	/// BossMapList holds two entries per theme, the start map at an even index and the boss map at
	/// the next; theme 2 uses 2 and 3.
	/// </summary>
	public GameObject GetBossMap( int themeId)
	{
		return getObject (BossMapList[(themeId - 1) * 2 + 1].name);
	}

	public GameObject GetBossStartMap(int themeId)
	{
		return getObject (BossMapList[(themeId - 1) * 2].name);
	}

	public GameObject GetSceneTranslateMap( int themeId)
	{
		return getObject (SceneTranslateList[themeId - 1].name);
	}

    public GameObject GetTransitionMap(int curType, int nextType)
    {
        return getObject(TranslateMapList[curType - 1].name);
    }

	public GameObject CreatePuzzle()
	{
		return GameObject.Instantiate (puzzlePrefab) as GameObject;
	}

	/// <summary>
	/// The coroutine reads these fields while it runs, across many frames.
	/// </summary>
	public void RemoveAndLoadSceneMap (int _pre, int _next)
	{
		preThemeId = _pre;
		nextThemeId = _next;
		StartCoroutine ("RemoveAndLoadMapAsset");

	}


	/// <summary>
	/// Destroys the old theme's pooled instances one per frame, then loads and pools the new
	/// theme's roads one per frame, then tells SceneLoadManager. Only idle pooled instances are
	/// destroyed, not segments in play.
	/// </summary>
	IEnumerator RemoveAndLoadMapAsset ()
	{
		Dictionary<string, List<GameObject>> objDic = dicArrys [preThemeId - 1];
		for (int i = 1; i <= sceneMapNum[preThemeId - 1]; i ++) {
			List<GameObject> objList;
            if (objDic.TryGetValue("Road_"+preThemeId+"_"+i, out objList)) {
                while (objList.Count > 0) {
					GameObject obj = objList [0];
					objList.RemoveAt (0);
					GameObject.Destroy (obj);
					obj = null;
					yield return 1;
				}
			}
		}

		System.GC.Collect ();

		for (int i = 1; i <= sceneMapNum[nextThemeId - 1]; i++) {
			GameObject prefab = Resources.Load ("scene" + nextThemeId + "/Road_" + nextThemeId + "_" + i, typeof(GameObject)) as GameObject;
			GameObject obj = GameObject.Instantiate (prefab) as GameObject;
			yield return 1;
			self.addObject (obj);
		}
		
		SceneLoadManager.self.OnSceneMapLoaded ();
	}
}
