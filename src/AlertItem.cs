/*
 * Shows one tip on the attached UILabel, then removes it. showTip stores the text and starts a
 * coroutine. The coroutine slides the tip up while fading it in, holds it, slides it further up
 * while fading out, then destroys the object.
 */
using UnityEngine;
using System.Collections;

public class AlertItem : MonoBehaviour {
    private UILabel tipLabel;

    void Awake()
    {
        tipLabel = this.gameObject.GetComponent<UILabel>();
    }

    private string tipStr = string.Empty;

    public void showTip(string tips)
    {
        tipStr = tips;
        StartCoroutine("startAnim");
    }

    IEnumerator startAnim()
    {
        tipLabel.text = tipStr;
        tipLabel.alpha = 0;
        tipLabel.transform.localPosition = new Vector3(0,-50,-500);
        TweenPosition.Begin(gameObject, 0.3f, new Vector3(0, 0, -500));
        TweenAlpha.Begin(gameObject,0.3f,1.0f);
        // The 3.3 s wait includes the 0.3 s fade-in, so the tip stays fully visible for about 3 s.
        yield return new WaitForSeconds(3.3f);
        TweenPosition.Begin(gameObject, 0.3f, new Vector3(0, 50, -500));
        TweenAlpha.Begin(gameObject, 0.3f, 0);
        yield return new WaitForSeconds(0.3f);
        Destroy(gameObject);
    }

	void Update () 
    {
        
	}
}
