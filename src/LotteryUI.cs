/*
 * Runs the prize wheel. OnStart only asks for payment 805 while the wheel is idle. StartLottery
 * begins a spin: it picks a weighted target slot, sets startRot and counts the draw. Update turns
 * the needle on a speed curve every frame. Once the needle slows below 5 degrees per frame, Update
 * hands off to the AdjustNeedle coroutine, which creeps the needle into the chosen slot; GetAward
 * then reads the slot under the needle and grants it. startRot and isAdjust are the shared state
 * that blocks a new spin until both are false.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LotteryUI : MonoBehaviour
{
    public GameObject lagan1;
    public GameObject lagan2;
    public GameObject light1;
    public GameObject light2;
    public GameObject needle;
    public GameObject awardBlock;
    public UILabel coinNum;
    public UILabel lotteryNum;
    private bool startRot = false;
    private bool isAdjust = false;
    public UILabel awardInfo;
    public UISysFontLabel awardInfoSys;
    public GameObject coinIcon;
    public GameObject lotteryIcon;
    public UILabel coinPrice;
    public UILabel lotteryPrice;
    private float rotTime = 0f;
    private int rot = 0;
    private int targetAward = 0;
    /// <summary>
    /// Each entry is an ItemType name and a count joined by an underscore, split and parsed back in
    /// GetAward. The order is the wheel's slot order: ten slots of 36 degrees each.
    /// </summary>
    private string[] awards = { ItemType.Coin + "_3", ItemType.Paotencent + "_2000", ItemType.Roale + "_1",
									ItemType.Paotencent + "_800", ItemType.Doll + "_1", ItemType.Whisky + "_1",
									ItemType.Paotencent + "_500", ItemType.Diamond + "_1", ItemType.Bell + "_1",ItemType.Fireworks + "_1"};
    /// <summary>
    /// Weights per slot, in the same order as awards; CalculateAward rolls 0 to 99 against their
    /// running total.
    /// </summary>
    private float[] probabilitys = { 2, 5, 10, 15, 6, 5, 40, 5, 5, 12 };
    private float speed = 5;
    void Start()
    {
    }
    void OnEnable()
    {
        lagan1.SetActive(true);
        lagan2.SetActive(false);
        // Only startRot is cleared here, and lagan1 is shown with lagan2 hidden, the same pair
        // GetAward restores after a prize. A needle's adjustment, whose coroutine closing the panel
        // stopped, starts again, so the paid prize is granted and OnStart accepts the next spin.
        startRot = false;
        if (isAdjust)
        {
            StartCoroutine("AdjustNeedle");
        }
    }
    void Update()
    {
        if (startRot)
        {
            rotTime += Time.deltaTime;
            // Speed is in degrees per frame. For the first half second it rises along
            // 25·sin(rotTime), about 12 at 0.5 s. After that it follows 25·cos(rotTime/2 − 0.5),
            // which starts near 24 and drops below 5 at about 3.7 s.
            if (rotTime > 0.5f)
            {		/**匀减速开始停止**/

                speed = 25 * Mathf.Cos(Mathf.Min(rotTime * .5f - .5f, Mathf.PI / 2));
                if (speed < 5)
                {
                    // Clearing startRot here makes this branch run once per spin, so AdjustNeedle
                    // is started only once.
                    EndRotate();
                    StartCoroutine("AdjustNeedle");
                }
            }
            else
            { /**匀变速转动**/
                speed = 25 * Mathf.Sin(Mathf.Min(Mathf.PI / 2, rotTime));
            }

            // The negative angle lowers the needle's z angle each frame, the same direction
            // AdjustNeedle turns.
            needle.transform.RotateAround(needle.transform.position, needle.transform.forward, -speed);
            // awardBlock snaps to the slot nearest the needle: z = 50 gives (50+18)/36 = 1, so 36
            // degrees.
            awardBlock.transform.localRotation = Quaternion.Euler(0, 0, ((int)((needle.transform.localRotation.eulerAngles.z + 18) / 36) * 36));
        }
        // Both counters refresh every frame, spinning or not.
        coinNum.text = "" + PlayerData.Coin;
        int lotteryNum = PlayerData.self.GetLotteryNum();
        this.lotteryNum.text = ":" + lotteryNum;
    }
    IEnumerator AdjustNeedle()
    {
        isAdjust = true;
        // The stop angle sits in the target slot with a random offset of −15 to 15 degrees, so that
        // the needle, which stops up to 1 degree above it, stays inside the slot's ±18. For example,
        // targetAward 3 and a roll of 10 give 72 + 10 − 15 = 67, which GetAward maps to index
        // (67+18)/36 = 2, the third award.
        float rot = (targetAward - 1) * 36 + Random.Range(0, 31) - 15;
        float speed = Mathf.Abs(needle.transform.localRotation.eulerAngles.z - rot) / 5f;

        // The % 360 treats angles a full turn apart as equal. eulerAngles.z is always in 0..360,
        // while rot can be negative: targetAward 1 gives −15 to 15.
        while (Mathf.Abs(needle.transform.localRotation.eulerAngles.z - rot) % 360 > 1)
        {
            speed = Mathf.Abs(needle.transform.localRotation.eulerAngles.z - rot) % 360 / 5f;
            Debug.Log(Mathf.Abs(needle.transform.localRotation.eulerAngles.z - rot) % 360);
            // Each step is a fifth of the remaining gap, clamped to 1..5 degrees per frame, so the
            // needle eases in and stops within 1 degree.
            needle.transform.RotateAround(needle.transform.position, needle.transform.forward, -Mathf.Clamp(speed, 1, 5));
            awardBlock.transform.localRotation = Quaternion.Euler(0, 0,
                ((int)((needle.transform.localRotation.eulerAngles.z + 18) / 36) * 36));
            yield return 1;
        }
        // isAdjust is cleared before GetAward so the Rotate loop can end and OnStart accepts a new
        // spin.
        isAdjust = false;
        StopCoroutine("Rotate");
        GetAward();
        yield return 0;
    }
    void OnStart()
    {
        if (!startRot && !isAdjust)
        {
            PaymentManagerDemo.instance.onPayEquips(805);
        }
    }
    void StartLottery()
    {
        lagan1.SetActive(false);
        lagan2.SetActive(true);
        // targetAward must be set before the spin starts, since AdjustNeedle reads it to find
        // where to stop.
        CalculateAward();
        StartCoroutine("Rotate");
        PlayerData.self.AddDoLotteryNum();
    }
    IEnumerator Rotate()
    {
        // rotTime is reset so Update's speed curve starts from zero. The loop itself only waits,
        // because all motion happens in Update and AdjustNeedle.
        rotTime = 0;
        startRot = true;
        while (startRot || isAdjust)
        {
            yield return new WaitForSeconds(0.1f);
            yield return new WaitForSeconds(0.1f);
        }
        yield return 0;
    }

    void EndRotate()
    {
        startRot = false;
    }

    void GetAward()
    {
        // This is the same slot rule as the awardBlock. A z of 342 or more gives 10, which the
        // modulo wraps to slot 0.
        int index = (int)((needle.transform.localRotation.eulerAngles.z + 18) / 36);
        Debug.Log(needle.transform.localRotation.eulerAngles.z);
        string[] strs = awards[index % awards.Length].Split('_');
        ItemType item = (ItemType)System.Enum.Parse(typeof(ItemType), strs[0]);
        int num = int.Parse(strs[1]);
        // Both labels get the same text and restart their position and fade tweens before the item
        // is added.
        awardInfo.text = PlayerData.self.GetItemName(item) + "+" + num;
        awardInfo.GetComponent<TweenPosition>().Reset();
        awardInfo.GetComponent<TweenPosition>().enabled = true;
        awardInfo.GetComponent<TweenAlpha>().Reset();
        awardInfo.GetComponent<TweenAlpha>().enabled = true;
        awardInfoSys.MarkAsChanged();
        awardInfoSys.Text = PlayerData.self.GetItemName(item) + "+" + num;
        awardInfoSys.GetComponent<TweenPosition>().Reset();
        awardInfoSys.GetComponent<TweenPosition>().enabled = true;
        awardInfoSys.GetComponent<TweenAlpha>().Reset();
        awardInfoSys.GetComponent<TweenAlpha>().enabled = true;
        lagan1.SetActive(true);
        lagan2.SetActive(false);
        PlayerData.self.AddItem(item, num);
    }
    void OnClose()
    {
        UIManager.self.ShowPanel(gameObject, false);
        UIManager.self.ShowPanel(UIManager.self.MainUI, true);
    }
    void CalculateAward()//计算奖品
    {
        // Each weight is added after its test, so the result is one-based. A roll of 1 fails
        // against 0, then passes against 2 at index 1, giving targetAward 1, the first award.
        // Rolls 93 to 99 pass no test and end at 10, the last slot.
        int probability = Random.Range(0, 100);
        float totalPro = 0;
        Debug.Log("p:" + probability + " totalPro:" + totalPro);
        int index = 0;
        for (index = 0; index < probabilitys.Length; index++)
        {
            if (probability < totalPro) break;
            totalPro += probabilitys[index];
        }
        targetAward = index;
        Debug.Log("targetAward:" + index);
    }
}
