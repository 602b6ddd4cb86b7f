/*
 * Tracks the current role's level and experience in PlayerPrefs, under keys suffixed with
 * RoleManager.self.roleId, and levels up against per-level thresholds read from a text asset.
 * Start must run after RoleManager.self exists.
 */
using LitJson;
using System;
using System.Text.RegularExpressions;
using UnityEngine;

public class ExpManager : MonoBehaviour
{
	private int[] expConfig;

	private int curExp;

	public int curLevel;

	public static ExpManager self;

	public TextAsset exp;

	private void Start()
	{
		ExpManager.self = this;
		this.ReadData();
		this.ReadExpConfigData();
		this.GetCurLevel();
	}

	private void ReadData()
	{
		this.curLevel = PlayerPrefs.GetInt("roleLevel" + RoleManager.self.roleId, 0);
		this.curExp = PlayerPrefs.GetInt("roleExp" + RoleManager.self.roleId, 0);
	}

	private void Update()
	{
	}

	private void ReadExpConfigData()
	{
		int i = 0;
		this.expConfig = new int[100];
		string configText = this.exp.text;
		char[] separator = new char[]
		{
			"\r"[0]
		};
		string[] lines = configText.Split(separator);
		i = 0;
		while (i < lines.Length)
		{
			JsonData jsonData = JsonMapper.ToObject(this.uncode(lines[i]));
			// Only even-indexed pieces are parsed, piece i filling slot i/2, so pieces 0, 2 and 4
			// fill levels 0, 1 and 2; unfilled slots stay 0.
			this.expConfig[i / 2] = int.Parse(jsonData["exps"].ToString());
			i += 2;
		}
	}

	public string uncode(string str)
	{
		Regex regex = new Regex("(?i)\\\\u([0-9a-f]{4})");
		return regex.Replace(str, (Match m1) => ((char)Convert.ToInt32(m1.Groups[1].Value, 16)).ToString());
	}

	public int GetCurLevel()
	{
		return this.curLevel;
	}

	public void AddExp(float exp)
	{
		this.ReadData();
		int levelExp = this.expConfig[this.curLevel];
		this.curExp += Mathf.FloorToInt(exp);
		// With thresholds 100 and 200, level 0 with 80 exp plus 250.7 gives 330, then level 1 with
		// 230, then level 2 with 30. Leveling stops at the last slot or where the next threshold
		// is 0.
		while (this.curExp >= levelExp && this.curLevel < this.expConfig.Length - 1 && this.expConfig[this.curLevel + 1] > 0)
		{
			this.curLevel++;
			this.curExp -= levelExp;
			levelExp = this.expConfig[this.curLevel];
		}
		PlayerPrefs.SetInt("roleLevel" + RoleManager.self.roleId, this.curLevel);
		PlayerPrefs.SetInt("roleExp" + RoleManager.self.roleId, this.curExp);
	}

	public float GetCurLevelPercent()
	{
		float levelExp = this.expConfig[this.curLevel];
		// levelExp is a float, so the division is fractional: 50 of 200 gives 0.25, capped at 1.
		return Mathf.Min(1f, this.curExp / levelExp);
	}
}
