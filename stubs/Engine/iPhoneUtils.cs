// Stand-in for UnityEngine.iPhoneUtils.PlayMovie (the old name of Handheld.PlayFullScreenMovie) and its modes:
// the movie is logged, as if it had been shown to its end.
namespace UnityEngine
{
    public static class iPhoneUtils
    {
        public static void PlayMovie(string path, Color bgColor, iPhoneMovieControlMode controlMode, iPhoneMovieScalingMode scalingMode)
        {
            Debug.Log("PlayMovie " + path + " (" + controlMode + ", " + scalingMode + ")");
        }
    }

    public enum iPhoneMovieControlMode { Hidden = 3 }

    public enum iPhoneMovieScalingMode { AspectFit = 1 }
}
