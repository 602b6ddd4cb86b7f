/*
 * Runs a sliding image banner for an exchange offer. show() stores the offer id and count, asks
 * PlatformSDKManager for recharge info, puts up the first image and starts a three-second
 * auto-advance; refresh() later fills the key and description text. next() and last() move curImg
 * with wrap-around and hand off to changeImg, which slides the images and recolors the dots.
 * Update turns horizontal swipes into the same calls.
 */
using UnityEngine;
using System.Collections;

public class ExchangeBannerPanel : MonoBehaviour {

    public GameObject[] imgs;
    public UISprite[] points;
    public UILabel keyLabel;
    public TextMesh desText;
    public GameObject exchangeBtn;

    private Vector2 startPos;
    private bool isPress = false;
    /// <summary>
    /// Index of the image sliding out; -1 means none, so changeImg skips the outgoing tween.
    /// </summary>
    private int lastImg = -1;
    private int curImg = -1;
    /// <summary>
    /// Direction of the latest move: true brings the new image in from the right.
    /// </summary>
    private bool formRight = true;
    private int exchangeId = -1;
    private int exchangeCount = -1;

    public ExchangeBannerPanel() {
    }

    void Start() {
        exchangeBtn.SetActive(false);
    }

    public void show(int imgId, int count) {

        exchangeId = imgId;
        exchangeCount = count;
        gameObject.SetActive(true);
        PlatformSDKManager.instance.getRechangeInfo(string.Empty, imgId, count);
        // Resetting to -1 makes next() land on image 0 with lastImg at -1, so a reopened banner
        // starts at the first image with nothing sliding out.
        curImg = -1;
        next();
        // Clears any earlier repeat, so reopening does not stack two timers advancing the banner.
        CancelInvoke();
        InvokeRepeating("next", 3.0f, 3.0f);
        StartCoroutine(loadImgs());
    }

    IEnumerator loadImgs() {
        string[] imgPath = {"5054", "5055", "5056", "5057", "5059" };
        // imgs must not hold more entries than the five paths above, since both are indexed by i;
        // the yield spreads the loads one per frame.
        for (int i = 0; i < imgs.Length; i++) {
            var texture = Resources.Load("exchangeImgs/" + imgPath[i]) as Texture; yield return 1;
            imgs[i].renderer.material.mainTexture = texture;
        }
    }

    public void refresh(string key, string des) {
        // Ignores results that arrive after the banner was closed.
        if (!gameObject.activeInHierarchy)
            return;
        Debug.Log("refreshExchange.");
        keyLabel.text = key;
        desText.text = des;
    }

    public void onCloseClick() {
        CancelInvoke();
        gameObject.SetActive(false);
    }

    public void onExchangeClick() {
    }

    public void onImageClick(GameObject obj) {
        // The object's name must be at least 11 characters long; everything after that is taken as
        // the code.
        string code = obj.name.Substring(11);
        Debug.Log(code);
    }

    void next() {
        if (!gameObject.activeInHierarchy)
            return;
        lastImg = curImg;
        curImg++;
        // Wraps around: with five images, stepping past index 4 returns to 0, and last() wraps
        // from 0 to 4.
        if (curImg >= imgs.Length) {
            curImg = 0;
        }
        formRight = true;
        changeImg();
    }

    void last() {
        if (!gameObject.activeInHierarchy)
            return;
        lastImg = curImg;
        curImg--;
        if (curImg < 0) {
            curImg = imgs.Length - 1;
        }
        formRight = false;
        changeImg();
    }

    void changeImg() {
        if (curImg < 0 || curImg > imgs.Length)
            return;
        // A forward move pushes the old image off the left edge and places the new one just past
        // the right edge; the backward branch mirrors this.
        if (formRight) {
            //下一个
            if (lastImg != -1) {
                points[lastImg].color = new Color(255, 255, 255, 255);
                TweenPosition.Begin(imgs[lastImg], 0.3f, new Vector3(-Screen.width - imgs[lastImg].transform.localScale.x * 0.5f, imgs[lastImg].transform.localPosition.y, imgs[lastImg].transform.localPosition.z));
            }
            imgs[curImg].transform.localPosition = new Vector3(Screen.width + imgs[curImg].transform.localScale.x * 0.5f, imgs[curImg].transform.localPosition.y, imgs[curImg].transform.localPosition.z);
        } else {
            //上一个
            if (lastImg != -1) {
                points[lastImg].color = new Color(255, 255, 255, 255);
                TweenPosition.Begin(imgs[lastImg], 0.3f, new Vector3(Screen.width + imgs[lastImg].transform.localScale.x * 0.5f, imgs[lastImg].transform.localPosition.y, imgs[lastImg].transform.localPosition.z));
            }
            imgs[curImg].transform.localPosition = new Vector3(-Screen.width - imgs[curImg].transform.localScale.x * 0.5f, imgs[curImg].transform.localPosition.y, imgs[curImg].transform.localPosition.z);
        }
        points[curImg].color = Color.green;
        // The new image always ends at local zero, the banner's center, after 0.3 seconds.
        TweenPosition.Begin(imgs[curImg], 0.3f, Vector3.zero);
    }

    void Update() {

        if (Input.touchCount > 0) {
            if (Input.touches[0].phase == TouchPhase.Began) {
                startPos = Input.touches[0].position;
                isPress = true;
            } else if (Input.touches[0].phase == TouchPhase.Moved) {
                if (!isPress)
                    return;
                // A swipe counts once the finger travels more than a fifth of the screen width,
                // e.g. 216 pixels on a 1080-wide screen; a rightward swipe goes back.
                if (Input.touches[0].position.x - startPos.x > Screen.width * 0.2f) {
                    startPos = Input.touches[0].position;
                    last();
                    // Restarting the timer keeps auto-advance from firing right after a manual
                    // swipe.
                    CancelInvoke();
                    InvokeRepeating("next", 3.0f, 3.0f);
                    // Clearing isPress allows one swipe per touch until a new Began phase.
                    isPress = false;
                } else if (Input.touches[0].position.x - startPos.x < -Screen.width * 0.2f) {
                    startPos = Input.touches[0].position;
                    next();
                    CancelInvoke();
                    InvokeRepeating("next", 3.0f, 3.0f);
                    isPress = false;
                }
            }
        }
    }
}
