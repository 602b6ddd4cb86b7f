/*
 * As soon as the object starts, hands loading of the "Demo" scene to
 * LevelLoadFade.FadeAndLoadLevel with black as the color.
 */
using UnityEngine;

public class LoadingScene : MonoBehaviour
{

    public Texture2D loadingTexture;
    // Use this for initialization
    void Start()
    {
        LevelLoadFade.FadeAndLoadLevel("Demo", Color.black, 0.5f, 0);
    }
    void Update()
    {
    }
}
