/*
 * Runs a spinning needle that awards a fairy mode. OnGetFairy starts a free spin on first use and
 * otherwise routes to payment. StartFairy counts the use, picks a weighted target slot and starts
 * Rotate. While startRot is set, Update speeds the needle up and then slows it. Once the speed
 * falls under 5, AdjustNeedle eases the needle into the target's 36-degree slot, and GetAward
 * stores the slot under the needle in FairyManager.
 */
using System;
using System.Collections;
using UnityEngine;

public class FairyUI_old : MonoBehaviour
{
	public static FairyUI_old self;

	private GameObject price;

	public GameObject freePrice;

	public GameObject coinPrice;

	public GameObject diamondPrice;

	public GameObject needle;

	public GameObject awardBlock;

	private bool startRot;

	private bool isAdjust;

	private float rotTime;

	private int targetAward;

	private float speed = 5f;

	/// <summary>
	/// Each entry is "mode_count", one per 36-degree slot: the first number is cast to FairyMode
	/// and the second becomes fairyNum.
	/// </summary>
	private string[] awards = new string[10]
	{
		"2_2",
		"3_2",
		"4_2",
		"4_1",
		"2_1",
		"1_1",
		"4_1",
		"3_1",
		"2_1",
		"1_2"
	};

	private float[] probabilitys = new float[10]
	{
		2f,
		5f,
		10f,
		15f,
		6f,
		5f,
		40f,
		5f,
		5f,
		12f
	};

	private void Awake()
	{
		self = this;
	}

	private void Update()
	{
		if (startRot)
		{
			rotTime += Time.deltaTime;
			if (rotTime > 0.5f)
			{
				// After 0.5 s the speed is 25 * cos(t/2 - 0.5), so t = 2 gives about 21.9, and it
				// falls under 5 once t passes about 3.74 s.
				speed = 25f * Mathf.Cos(Mathf.Min(rotTime * 0.5f - 0.5f, Mathf.PI / 2f));
				if (speed < 5f)
				{
					EndRotate();
					StartCoroutine("AdjustNeedle");
				}
			}
			else
			{
				// During ramp-up the speed is 25 * sin(t), about 5 at 0.2 s.
				speed = 25f * Mathf.Sin(Mathf.Min(Mathf.PI / 2f, rotTime));
			}
			needle.transform.RotateAround(needle.transform.position, needle.transform.forward, 0f - speed);
			// Adding 18 before dividing by 36 snaps to the nearest slot: a needle at 50 degrees
			// gives 68 / 36 = 1, so the block turns to 36.
			awardBlock.transform.localRotation = Quaternion.Euler(0f, 0f, (int)((needle.transform.localRotation.eulerAngles.z + 18f) / 36f) * 36);
		}
		// BuyTimes is decoded from PlayerPrefs every frame. A value of 0 shows the free price, 1
		// the coin price, and anything higher the diamond price.
		if (FairyManager.self.BuyTimes == 0)
		{
			price = freePrice;
			price.SetActive(true);
		}
		else if (FairyManager.self.BuyTimes == 1)
		{
			price = coinPrice;
			price.SetActive(true);
		}
		else
		{
			price = diamondPrice;
			price.SetActive(true);
		}
	}

	private IEnumerator AdjustNeedle()
	{
		isAdjust = true;
		float z = needle.transform.localRotation.eulerAngles.z;
		// The target angle is a random point in the slot: targetAward 3 gives 72 plus 0..35 minus
		// 15, so 57 to 92 degrees.
		float rot = (targetAward - 1) * 36 + UnityEngine.Random.Range(0, 36) - 15;
		float speed = Mathf.Abs(needle.transform.localRotation.eulerAngles.z - rot) / 5f;
		while (Mathf.Abs(needle.transform.localRotation.eulerAngles.z - rot) % 360f > 1f)
		{
			speed = Mathf.Abs(needle.transform.localRotation.eulerAngles.z - rot) % 360f / 5f;
			UnityEngine.Debug.Log(Mathf.Abs(needle.transform.localRotation.eulerAngles.z - rot) % 360f);
			// The step is a fifth of the remaining gap, clamped to 1..5 degrees per frame, until
			// the gap is within 1 degree modulo 360.
			needle.transform.RotateAround(needle.transform.position, needle.transform.forward, 0f - Mathf.Clamp(speed, 1f, 5f));
			awardBlock.transform.localRotation = Quaternion.Euler(0f, 0f, (int)((needle.transform.localRotation.eulerAngles.z + 18f) / 36f) * 36);
			yield return 1;
		}
		isAdjust = false;
		StopCoroutine("Rotate");
		GetAward();
		yield return 0;
	}

	private void OnGetFairy()
	{
		// Input is ignored while the needle is spinning or settling.
		if (startRot || isAdjust)
		{
			return;
		}
		if (FairyManager.self.BuyTimes == 0)
		{
			StartFairy();
		}
		else if (FairyManager.self.BuyTimes == 1)
		{
			PaymentManagerDemo.instance.onPayEquips(807);
		}
		else
		{
			PaymentManagerDemo.instance.onPayEquips(808);
		}
	}

	private void StartFairy()
	{
		// price is assigned by Update, so at least one Update must run before this.
		price.SetActive(false);
		FairyManager.self.BuyTimes++;
		CalculateAward();
		StartCoroutine("Rotate");
	}

	private IEnumerator Rotate()
	{
		rotTime = 0f;
		startRot = true;
		// Only sets the flags and waits until both clear; Update and AdjustNeedle do the actual
		// motion.
		while (startRot || isAdjust)
		{
			yield return new WaitForSeconds(0.1f);
			yield return new WaitForSeconds(0.1f);
		}
		yield return 0;
	}

	private void EndRotate()
	{
		startRot = false;
	}

	private void GetAward()
	{
		// The slot is rounded from the needle angle and wrapped modulo 10, so 350 degrees gives
		// 368 / 36 = 10, which wraps to slot 0.
		int index = (int)((needle.transform.localRotation.eulerAngles.z + 18f) / 36f);
		UnityEngine.Debug.Log(needle.transform.localRotation.eulerAngles.z);
		string[] parts = awards[index % awards.Length].Split('_');
		FairyManager.self.fairyMode = (FairyMode)int.Parse(parts[0]);
		FairyManager.self.fairyNum = int.Parse(parts[1]);
		FairyManager.self.SetFairyPrefs();
		FairyManager.self.ShowFairyInfo();
	}

	private void OnClose()
	{
		UIManager.self.ShowPanel(base.gameObject, false);
		UIManager.self.ShowPanel(UIManager.self.MainUI, true);
	}

	private void CalculateAward()
	{
		int probability = UnityEngine.Random.Range(0, 100);
		float totalPro = 0f;
		UnityEngine.Debug.Log("p:" + probability + " totalPro:" + totalPro);
		int index = 0;
		// The break checks the running total before adding the current weight, so targetAward is
		// 1-based: rolls 0–1 give 1, rolls 93–99 give 10, and AdjustNeedle subtracts 1.
		for (index = 0; index < probabilitys.Length; index++)
		{
			if (probability < totalPro)
			{
				break;
			}
			totalPro += probabilitys[index];
		}
		targetAward = index;
		UnityEngine.Debug.Log("targetAward:" + index);
	}
}
