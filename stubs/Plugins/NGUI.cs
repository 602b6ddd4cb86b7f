// Stand-in for NGUI 2.x's widgets and controls (UIWidget, UILabel, UISprite, UISlider, UIInput, UIButton,
// UIButtonMessage) and NGUITools: nothing is drawn; the widgets keep the text, colour and fill that the game sets.
using UnityEngine;

public abstract class UIWidget : MonoBehaviour
{
    public Color color = new Color(1f, 1f, 1f, 1f);
    public int depth;

    public float alpha { get { return color.a; } set { color.a = value; } }

    // Nothing is drawn, so there is no geometry to rebuild.
    public void MarkAsChanged() { }

    public virtual void MakePixelPerfect()
    {
        Vector3 p = transform.localPosition, s = transform.localScale;
        transform.localPosition = new Vector3(Round(p.x), Round(p.y), Round(p.z));
        transform.localScale = new Vector3(Round(s.x), Round(s.y), 1f);
    }

    static float Round(float f) { return (float)System.Math.Round(f); }
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget
{
    public string spriteName;
    float fill = 1f;

    public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }

    internal override Component CloneFor(GameObject owner)
    {
        var copy = (UISprite)base.CloneFor(owner);
        copy.fill = fill;
        return copy;
    }
}

public class UISlider : MonoBehaviour
{
    float rawValue = 1f;

    public float sliderValue { get { return rawValue; } set { rawValue = Mathf.Clamp01(value); } }
}

/// <summary>A text field: what is typed shows on its label, which shows its first text while the field is empty.</summary>
public class UIInput : MonoBehaviour
{
    string typed = "", defaultText;

    public string text
    {
        get { return typed; }
        set
        {
            typed = value ?? "";
            UILabel label = GetComponentInChildren<UILabel>();
            if (label == null) return;
            if (defaultText == null) defaultText = label.text;
            label.text = typed.Length == 0 ? defaultText : typed;
        }
    }
}

/// <summary>A button takes touches through its collider.</summary>
public class UIButton : MonoBehaviour
{
    public bool isEnabled
    {
        get { return collider != null && collider.enabled; }
        set { if (collider != null) collider.enabled = value; }
    }
}

/// <summary>Sends functionName to target (its own object when unset), with the button as argument, when clicked.</summary>
public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;

    void OnClick()
    {
        if (!enabled || string.IsNullOrEmpty(functionName)) return;
        if (target == null) target = gameObject;
        target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}

public static class NGUITools
{
    /// <summary>Activates the object and, when none of its children is active, its children in turn.</summary>
    public static void SetActive(GameObject go, bool state)
    {
        if (state) Activate(go.transform); else go.SetActive(false);
    }

    static void Activate(Transform t)
    {
        t.gameObject.SetActive(true);
        foreach (Transform child in t) if (child.gameObject.activeSelf) return;
        foreach (Transform child in t) Activate(child);
    }

    public static Camera FindCameraForLayer(int layer)
    {
        foreach (Camera cam in Object.FindObjectsOfType(typeof(Camera)))
            if ((cam.cullingMask & (1 << layer)) != 0) return cam;
        return null;
    }
}
