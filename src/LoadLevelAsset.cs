/*
 * Instantiates map prefabs from mapList at x = 1000. CreateMap makes one map on demand; LoadMap
 * makes all of them, one per frame, registers each with AssetManager and then notifies
 * SceneLoadManager.
 */
using System;
using System.Collections;
using UnityEngine;

public class LoadLevelAsset : MonoBehaviour
{
	public GameObject[] mapList;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public GameObject CreateMap(int mapId)
	{
		return (GameObject)UnityEngine.Object.Instantiate(mapList[mapId], new Vector3(1000f, 0f, 0f), Quaternion.identity);
	}

	private IEnumerator LoadMap()
	{
		for (int i = 0; i < mapList.Length; i++)
		{
			GameObject map = (GameObject)UnityEngine.Object.Instantiate(mapList[i], new Vector3(1000f, 0f, 0f), Quaternion.identity);
			yield return 1;
			AssetManager.self.addObject(map);
		}
		SceneLoadManager.self.OnSceneMapLoaded();
	}
}
