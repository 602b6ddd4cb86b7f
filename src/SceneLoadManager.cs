/*
 * Loads a theme's road prefabs from Resources, one per frame. LoadLevel instantiates
 * Road_<theme>_1 to Road_<theme>_N, with N taken from sceneMapNum, and registers each with
 * AssetManager. It then calls OnSceneMapLoaded, which clears the loading flags and shows the map.
 * ChangeScene asks AssetManager to swap maps only when no load is in progress and the theme
 * differs.
 */
using UnityEngine;
using System.Collections;

public class SceneLoadManager : MonoBehaviour
{
    public static SceneLoadManager self;
    public bool startLoading = false;
	private bool isLoading = false;
    private AsyncOperation async = null;  
    public int[] sceneMapNum;
    
    void Start()
    {
        // Set in Start rather than Awake, so it is null for code that runs before this Start.
        self = this;
    }

    public void StartLoading(int themeId)
    {
        startLoading = true;
        StartCoroutine("LoadLevel",themeId);
    }

    IEnumerator LoadLevel(int themeId)
    {
        int k = 1;
		// themeId is 1-based: theme 2 with sceneMapNum {5, 3} loads scene2/Road_2_1 to Road_2_3.
		while(k <= sceneMapNum[themeId-1])
        {
            GameObject prefab = (GameObject)Resources.Load("scene"+ themeId +"/Road_"+ themeId +"_"+ k, typeof(GameObject));
            GameObject road = (GameObject)Instantiate(prefab);
            // Waits one frame between instantiations to spread the loading cost.
            yield return 1;
            AssetManager.self.addObject(road);
            k++;
        }
        
        OnSceneMapLoaded();
    }
    
    /*切换场景地图*/
    public void ChangeScene(int themeId){
		if(!isLoading && MapManager.self.CurThemeId() != themeId){
			// Blocks repeat requests until OnSceneMapLoaded clears the flag.
			isLoading = true;
			AssetManager.self.RemoveAndLoadSceneMap(MapManager.self.CurThemeId(), themeId);
		}
    }
    
    public void OnSceneMapLoaded()
    {
        startLoading = false;
		isLoading = false;
		MapManager.self.ShowTranslateMap();
    }
}
