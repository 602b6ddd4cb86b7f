// The objects of each scene, as the Unity scene files would hold them (see Scenes.Make for the form of an entry).
public static partial class Scenes
{
    const string UiAnchor = "UI Root/Camera/Anchor";

    static readonly string[] Loading = { };

    static readonly string[] Demo = { };

    static readonly string[] Tools = { };

    static void DemoValues() { }
}
