// The typed commands that stand in for the phone's screen and keys (DESIGN.md): wait, press, key, swipe, tap,
// type, click, screen, quit.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public sealed class Commands
{
    /// <summary>
    /// Every command's messages and the screen dump go to this writer, but only Screen flushes it.
    /// </summary>
    readonly TextWriter output;

    public Commands(TextWriter output) { this.output = output; }

    /// <summary>Runs one command line; false once the game has ended.</summary>
    public bool Run(string line)
    {
        // The split count of 2 keeps everything after the first word together, so "type hello
        // world" passes "hello world" on. Trimming first means a blank line gives no words.
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string rest = words.Length > 1 ? words[1].Trim() : "";
        switch (words.Length == 0 ? "" : words[0])
        {
            case "": break;
            // The seconds are divided by Time.FrameLength and rounded to whole frames; with a
            // frame length of 0.05, "wait 1" runs 20 frames. A missing or non-numeric argument
            // makes Parse throw.
            case "wait": Frames((int)Math.Round(float.Parse(rest, CultureInfo.InvariantCulture) / Time.FrameLength)); break;
            case "press": Press(rest.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries)); break;
            // The key name matches without regard to case, so "key escape" finds KeyCode.Escape,
            // and an unknown name throws.
            case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest, true)); Frames(1); break;
            case "swipe": Swipe(rest); break;
            case "tap": Tap(rest); break;
            // The phone keyboard gets the text first, then an NGUI input field; GUI.Type gets it
            // only when both decline. The following frame lets the game react.
            case "type": if (!iPhoneKeyboard.Type(rest) && !TypeInto(rest)) GUI.Type(rest); Frames(1); break;
            case "click": GUI.Click(rest); Frames(1); break;
            case "screen": Screen(); break;
            case "quit": return false;
            default: output.WriteLine("unknown command: " + line); break;
        }
        // A command can end the game itself, such as a button that quits, so the loop stops on
        // that as well as on "quit".
        return !EngineHost.QuitRequested;
    }

    static void Frames(int count)
    {
        // This stops as soon as a quit is requested, so a long wait runs no frames past the end of
        // the game.
        for (int i = 0; i < count && !EngineHost.QuitRequested; i++) EngineHost.Frame();
    }

    /// <summary>A scene object by path from the root or by name, shown ones first.</summary>
    static GameObject Find(string name)
    {
        // A full path and a bare name match equally. Active objects sort ahead of inactive ones,
        // and the stable OrderBy keeps scene order within each group.
        return EngineHost.SceneObjects().Where(g => Scenes.PathOf(g) == name || g.name == name).OrderBy(g => g.activeInHierarchy ? 0 : 1).FirstOrDefault();
    }

    void Press(string[] words)
    {
        // Both an object and a message name are needed, so "press door" alone reports "no object
        // door".
        GameObject target = words.Length > 1 ? Find(words[0]) : null;
        if (target == null) { output.WriteLine("no object " + (words.Length > 0 ? words[0] : "")); return; }
        // The type comes from the first MonoBehaviour with a one-parameter method of that name,
        // public or not, and is null when none has one.
        Type parameter = target.GetComponents<MonoBehaviour>()
            .Select(b => b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(m => m.Name == words[1] && m.GetParameters().Length == 1))
            .FirstOrDefault(m => m != null)?.GetParameters()[0].ParameterType;
        object argument = null;
        if (words.Length > 2)
        {
            // The GameObject is looked up as a child of the target first, then anywhere in the
            // scene, and is otherwise created under that name.
            if (parameter == typeof(GameObject))
                argument = target.transform.Find(words[2])?.gameObject ?? Find(words[2]) ?? new GameObject(words[2]);
            else argument = words[2];
        }
        // A message that nothing handles passes silently. A third word goes as a string unless the
        // method takes a GameObject.
        target.SendMessage(words[1], argument, SendMessageOptions.DontRequireReceiver);
        Frames(1);
    }

    /// <summary>Text into the shown NGUI input field, as the phone's keyboard fills it; false when none is shown.</summary>
    static bool TypeInto(string text)
    {
        UIInput input = UnityEngine.Object.FindObjectsOfType(typeof(UIInput)).Cast<UIInput>().FirstOrDefault();
        if (input == null) return false;
        input.text = text;
        return true;
    }

    void Swipe(string direction)
    {
        // The swipe starts at the screen centre, and any direction other than left, right or up
        // swipes down.
        Vector2 from = new Vector2(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f);
        Vector2 step = direction == "left" ? new Vector2(-40, 0) : direction == "right" ? new Vector2(40, 0)
            : direction == "up" ? new Vector2(0, 40) : new Vector2(0, -40);
        // Over five frames the touch goes Began at the centre, then Moved at 40, 80 and 120
        // pixels, then Ended at 160.
        for (int i = 0; i <= 4; i++)
        {
            TouchPhase phase = i == 0 ? TouchPhase.Began : i == 4 ? TouchPhase.Ended : TouchPhase.Moved;
            Input.SetTouches(new Touch(from + step * i, phase));
            Frames(1);
        }
    }

    void Tap(string name)
    {
        GameObject target = Find(name);
        // The chosen camera is the first one whose culling mask holds the target's layer. Layer 8,
        // for example, needs bit 256.
        Camera camera = target == null ? null : UnityEngine.Object.FindObjectsOfType(typeof(Camera)).Cast<Camera>()
            .FirstOrDefault(c => (c.cullingMask & (1 << target.layer)) != 0);
        if (target == null || camera == null) { output.WriteLine("cannot tap " + name); return; }
        Vector3 point = camera.WorldToScreenPoint(target.transform.position);
        // Both a touch and a mouse press are given, so code that reads either one sees the tap.
        // The touch ends one frame later.
        Input.SetTouches(new Touch(point, TouchPhase.Began));
        Input.PressMouse(point);
        Frames(1);
        Input.SetTouches(new Touch(point, TouchPhase.Ended));
        Frames(1);
    }

    /// <summary>Prints each shown panel and the text of the active labels under it, then the labels of OnGUI.</summary>
    void Screen()
    {
        foreach (GameObject panel in Scenes.Panels())
        {
            output.WriteLine("[" + panel.name + "]");
            foreach (Component label in panel.GetComponentsInChildren<Component>())
            {
                // Only these three label kinds yield text, and any other component is skipped.
                string text = label is UILabel l ? l.text : label is UISysFontLabel s ? s.Text : label is SysFontText t ? t.Text : null;
                // Newlines are written as \n, so each label stays on one output line.
                if (text != null) output.WriteLine(Scenes.PathOf(label.gameObject) + ": " + text.Replace("\n", "\\n"));
            }
        }
        // The [OnGUI] header is printed only when at least one OnGUI label is non-empty.
        if (GUI.Labels.Any(l => l != "")) output.WriteLine("[OnGUI]");
        foreach (string label in GUI.Labels.Where(l => l != "")) output.WriteLine(label.Replace("\n", "\\n"));
        output.Flush();
    }
}
