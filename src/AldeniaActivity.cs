/*
 * Plain data holders for an activity record: a status plus type, image and value, where -1 and
 * empty strings mark unset fields. The file also holds an empty MonoBehaviour for an activity
 * image.
 */
using UnityEngine;

public class AldeniaActivity {
    public AldeniatActivityData data;
    public int status = -1;
    public AldeniaActivity() {
    }
}

public class AldeniatActivityData {
    public int type = -1;
    public string image = string.Empty;
    public string value = string.Empty;

    public AldeniatActivityData() {
    }
}

public class AldeniaActivityImage : MonoBehaviour {

    public AldeniaActivityImage() {
    }

    void Start() {
    }

    void OnMouseUp() {
    }

    void Update() {

    }
}
