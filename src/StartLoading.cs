/*
 * Plays the intro movie on black with hidden controls, then begins loading build scene 1
 * asynchronously.
 */
using UnityEngine;

public class StartLoading : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
		iPhoneUtils.PlayMovie("let_2.mp4", Color.black, iPhoneMovieControlMode.Hidden,iPhoneMovieScalingMode.AspectFit);
        Application.LoadLevelAsync(1);
    }
}
