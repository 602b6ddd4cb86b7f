// Stand-in for the SysFont plugin (text drawn with the phone's system font): UISysFontLabel, an NGUI widget,
// and SysFontText keep their text; nothing is drawn.
using UnityEngine;

public static class SysFont
{
    public enum Alignment { Left }
}

public class UISysFontLabel : UIWidget
{
    public string Text = "";
    public int MaxWidthPixels;
    public SysFont.Alignment Alignment;
}

public class SysFontText : MonoBehaviour
{
    public string Text = "";
}
