/*
 * Holds pet and fairy state and saves it in PlayerPrefs. Pet ownership, visibility and the current
 * pet are stored as plain int keys, one per pet index. The buy and delete counters, the fairy mode
 * and its remaining uses are stored as strings passed through MD5Code.Encode and Decode.
 * GetFairyPrefs loads a mode, UseStartFairy or UseEndFairy applies it, and each application spends
 * one use through SetMode, which also writes the result back. Other scripts reach this component
 * through the static self set in Awake.
 */
using System;
using UnityEngine;

[Serializable]
public class PetInfo
{
	public string petName;

	public string petSkill1;

	public string petSkill2;

	public int costCount;

	/// <summary>
	/// costType starts as COIN unless serialized data sets another value.
	/// </summary>
	public PetCostType costType = PetCostType.COIN;
}

public class FairyManager : MonoBehaviour
{
	public static FairyManager self;

	public Vector3 pos0;

	public Vector3 pos1;

	public GameObject FairyUI;

	public GameObject FairyInfoUI;

	public int buyTimes;

	public int deleteTimes;

	public bool isFairyHelmet;

	public bool isSurrection;

	public bool isPoor;

	public bool isRich;

	public float scoreAdd;

	public float coinAdd;

	public FairyMode fairyMode;

	public int fairyNum;

	private string fairyModeStr;

	private string fairyNumStr;

	/// <summary>
	/// fairyModeStrs and fairyModes are parallel arrays: entry i of one matches entry i of the
	/// other, and that is how the stored name and the enum value are converted in both directions.
	/// </summary>
	private string[] fairyModeStrs = new string[5]
	{
		"None",
		"Debility",
		"Welfare",
		"Poor",
		"Rich"
	};

	private FairyMode[] fairyModes = new FairyMode[5]
	{
		FairyMode.None,
		FairyMode.Debility,
		FairyMode.Welfare,
		FairyMode.Poor,
		FairyMode.Rich
	};

	/// <summary>
	/// DebilityFairyMode sets this to the hearts fill amount less 0.2, so a full bar of 1.0 gives
	/// 0.8.
	/// </summary>
	public float targetAmount;

	public int petCount;

	public Transform[] pets;

	public Transform[] jianyingPets;

	public Transform petParentTrans;

	public bool isClose;

	public PetInfo[] petInfos;

	public bool getPetVisible(int id)
	{
		// Only a stored value of exactly 1 counts as visible; a missing key reads as 0, so pets
		// start hidden.
		if (PlayerPrefs.GetInt("petVisibleReg_" + id, 0) != 1)
		{
			return false;
		}
		return true;
	}

	public void setPetVisible(int id, bool visible)
	{
		PlayerPrefs.SetInt("petVisibleReg_" + id, visible ? 1 : 0);
	}

	public int getCurPet()
	{
		// When nothing has been saved yet, index 1 is returned.
		return PlayerPrefs.GetInt("currentPetIndex", 1);
	}

	public void saveCurPet(int id)
	{
		PlayerPrefs.SetInt("currentPetIndex", id);
	}

	public bool isHasPet(int id)
	{
		if (PlayerPrefs.GetInt("petOwnReg_" + id, 0) != 1)
		{
			return false;
		}
		return true;
	}

	public void unLockPet(int id)
	{
		PlayerPrefs.SetInt("petOwnReg_" + id, 1);
		// Unlocking leaves the new pet as the only visible one: every index below pets.Length is
		// hidden, then id is shown.
		for (int i = 0; i < pets.Length; i++)
		{
			self.setPetVisible(i, false);
		}
		self.setPetVisible(id, true);
		// RoleUI is refreshed only while its panel is active.
		if (UIManager.self.RoleUI.activeSelf)
		{
			RoleUI.self.OnChangePetVisible();
		}
	}

	public int BuyTimes
	{
		get
		{
			// Every get rereads and decodes PlayerPrefs and overwrites the backing field; a
			// missing key decodes the encoded "0" default to 0, and int.Parse throws if the
			// decoded text is not a number.
			buyTimes = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("buytimes", MD5Code.Encode("0"))));
			return buyTimes;
		}
		set
		{
			buyTimes = value;
			PlayerPrefs.SetString("buytimes", MD5Code.Encode(buyTimes.ToString()));
		}
	}

	public int DeleteTimes
	{
		get
		{
			// Follows the same stored-and-encoded pattern as BuyTimes, under its own key.
			deleteTimes = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("deletetimes", MD5Code.Encode("0"))));
			return deleteTimes;
		}
		set
		{
			deleteTimes = value;
			PlayerPrefs.SetString("deletetimes", MD5Code.Encode(deleteTimes.ToString()));
		}
	}

	public void init()
	{
		int count = PetEggManager.GetInstance().petEggDic.Count;
		// pets is rebuilt with one empty slot per pet egg entry, and any transforms it held are
		// dropped. FairyUI.OnEnable reads pets.Length, so this must run first.
		pets = new Transform[count];
	}

	private void Awake()
	{
		self = this;
	}

	public void GetFairyPrefs()
	{
		fairyModeStr = MD5Code.Decode(PlayerPrefs.GetString("fairymode", MD5Code.Encode("None")));
		fairyNumStr = MD5Code.Decode(PlayerPrefs.GetString("fairynum", MD5Code.Encode("0")));
		// If the stored name matches no entry, fairyMode keeps its current value.
		for (int i = 0; i < fairyModeStrs.Length; i++)
		{
			if (fairyModeStrs[i] == fairyModeStr)
			{
				fairyMode = fairyModes[i];
			}
		}
		fairyNum = int.Parse(fairyNumStr);
	}

	public void SetFairyPrefs()
	{
		// This is the reverse lookup; if fairyMode is not in fairyModes, fairyModeStr keeps its
		// previous text.
		for (int i = 0; i < fairyModes.Length; i++)
		{
			if (fairyModes[i] == fairyMode)
			{
				fairyModeStr = fairyModeStrs[i];
				break;
			}
		}
		fairyNumStr = fairyNum.ToString();
		PlayerPrefs.SetString("fairymode", MD5Code.Encode(fairyModeStr));
		PlayerPrefs.SetString("fairynum", MD5Code.Encode(fairyNumStr));
	}

	public void UseStartFairy()
	{
		// Only Debility and Welfare act at run start; the other modes do nothing here.
		switch (fairyMode)
		{
		case FairyMode.Debility:
			DebilityFairyMode();
			break;
		case FairyMode.Welfare:
			WelfareFairyMode();
			break;
		default:
			break;
		}
	}

	public float UseEndFairy()
	{
		// Returns a multiplier of 0.5 for Poor, 2 for Rich and 1 otherwise; only Poor and Rich
		// spend a use here.
		switch (fairyMode)
		{
		case FairyMode.Poor:
			PoorFairyMode();
			return 0.5f;
		case FairyMode.Rich:
			RichFairyMode();
			return 2f;
		default:
			return 1f;
		}
	}

	public void DebilityFairyMode()
	{
		SetMode();
		PlayerControl.self.life--;
		// With the hearts at 0.6 fill, targetAmount becomes 0.4.
		targetAmount = GameRunUI.self.hearts.fillAmount - 0.2f;
		GameRunUI.self.hearts.color = Color.red;
	}

	public void WelfareFairyMode()
	{
		SetMode();
		PropManager.self.isHelmet = true;
		isFairyHelmet = true;
	}

	public void PoorFairyMode()
	{
		SetMode();
		isPoor = true;
	}

	public void RichFairyMode()
	{
		SetMode();
		isRich = true;
	}

	/// <summary>
	/// Every mode application passes through here. For example, fairyNum 2 becomes 1 and the mode
	/// stays; from 1 it becomes 0 and the mode resets to None. Both values are then saved.
	/// </summary>
	private void SetMode()
	{
		fairyNum--;
		if (fairyNum <= 0)
		{
			fairyMode = FairyMode.None;
		}
		SetFairyPrefs();
	}

	public void ShowFairyInfo()
	{
		UIManager.self.ShowPanel(UIManager.self.FairyInfoUI, true);
		// The panel scales from half size to full over 0.2 s.
		TweenScale tweenScale = UITweener.Begin<TweenScale>(UIManager.self.FairyInfoUI, 0.2f);
		tweenScale.from = Vector3.one * 0.5f;
		tweenScale.to = Vector3.one;
	}

	private void CloseFairyUI()
	{
		UIManager.self.ShowPanel(UIManager.self.FairyInfoUI, false);
	}
}
