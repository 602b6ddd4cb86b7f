/*
 * Loading screen that starts loading scene 1 asynchronously. Its bar follows either a slow
 * time-based creep or the real load progress, whichever is larger, and is capped at 70%.
 * SetProgress scales the bar to 340 units wide at a value of 1.
 */
using UnityEngine;
using System.Collections;

public class LoadingUI : MonoBehaviour
{
    public GameObject progressBar;
    public static LoadingUI self;
    AsyncOperation async;
    float uptime;

    void Awake()
    {
        self = this;
    }

    void Start()
    {
        SetProgress(0.1f);
        uptime = 0;

        StartCoroutine(loadScene());
    }

    IEnumerator loadScene()
    {
        async = Application.LoadLevelAsync(1);
        yield return async;
    }

    void Update()
    {
        // uptime grows by 0.1 per second, so after 5 seconds the bar shows 0.5*0.7 = 35%.
        uptime += Time.deltaTime * 0.1f;
        SetProgress(Mathf.Clamp01(Mathf.Max(uptime, async.progress)) * 0.7f);
    }

    public void SetProgress(float p)
    {
        progressBar.transform.localScale = new Vector3(340 * p, 31, 0);
    }
}
