// Stand-in for LevelLoadFade: a fader kept across the load fades to a colour over fadeLength seconds, loads the
// level, fades back over fadeLength and goes away. Nothing is drawn; the fades are their time.
using System.Collections;
using UnityEngine;

public class LevelLoadFade : MonoBehaviour
{
    public static void FadeAndLoadLevel(string level, Color color, float fadeLength, int guiDepth)
    {
        LevelLoadFade fader = new GameObject("Fader").AddComponent<LevelLoadFade>();
        DontDestroyOnLoad(fader);
        fader.StartCoroutine(fader.DoFade(level, fadeLength));
    }

    IEnumerator DoFade(string level, float fadeLength)
    {
        yield return new WaitForSeconds(fadeLength);
        Application.LoadLevel(level);
        yield return null;
        yield return new WaitForSeconds(fadeLength);
        Destroy(gameObject);
    }
}
