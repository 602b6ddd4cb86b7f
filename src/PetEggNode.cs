/*
 * Builds one pet egg's record from a JSON config string, then restores the player's saved progress
 * for that egg from PlayerPrefs. Fixed values come from the JSON: costs, timings, bonuses, model
 * ids and version. Per-player state comes from keys made of a name plus petId: hatch flags, level,
 * sex, star, collection, and honey and apples spent. Each of those values is written through
 * MD5Code.Encode and read back through MD5Code.Decode before int.Parse. For pets "5" and "6" the
 * constructor may first write a complete grown-up state into those same keys, so the reads that
 * follow pick it up.
 */
using System;
using UnityEngine;
using LitJson;

public class PetEggNode {
    public string petId;
    public string name;
    public int price;
    public int hatchHoney;
	public int hatchHoneyUsed;
    /// <summary>
    /// Read elsewhere as minutes: the list item counts down hatchTime * 60 seconds.
    /// </summary>
    public int hatchTime;
    public int upGradeApple;
	public int upGradeAppleUsed;
    public int upGradeTime;
    public int addHatchPrice;
    public int addUpGradePrice;
    public int maxLevel;
    
    /// <summary>
    /// The progress flags below hold 0 or 1 as read from PlayerPrefs, with 0 when a key was never
    /// saved.
    /// </summary>
    public int is1Hatching;
    public int is2Hatching;
    public int isUpgrading;
    public string egg1ModelId = string.Empty;
    public string egg2ModelId = string.Empty;
    public string petModelId = string.Empty;

    public int is1HatchEnd;
    public int is2HatchEnd;
    public int is1Hatched;
    public int is2Hatched;
    public int level;
    /// <summary>
    /// sex and star default to -1 when unsaved; the list item shows the Sex and Star sprites only
    /// when sex is 0 or more.
    /// </summary>
    public int sex;
    public int star;

    public int isCollected;

    public int defend;
    public int revive;
    public int gold;
    public int score;
    public int dropProply;
    /// <summary>
    /// The 9999 default is always replaced in the constructor by the config value.
    /// </summary>
    public int dropAfterGameCount = 9999;

    public int petVersion = 1;
	
	public PetEggNode( string config ){
		// Every key read below must exist in the config, and each numeric one must hold integer
		// text, or int.Parse throws and no node is built.
		JsonData json = JsonMapper.ToObject( config );
		
		petId = json["petId"].ToString();
		name = json["name"].ToString();
		price = int.Parse( json["price"].ToString() );
		hatchHoney = int.Parse( json["hatchHoney"].ToString() );
		hatchTime = int.Parse( json["hatchTime"].ToString() );
		upGradeApple = int.Parse( json["upGradeApple"].ToString() );
		upGradeTime = int.Parse( json["upGradeTime"].ToString() );
		addHatchPrice = int.Parse( json["addHatchPrice"].ToString() );
		addUpGradePrice = int.Parse( json["addUpGradePrice"].ToString() );
		maxLevel = int.Parse( json["maxLevel"].ToString() );

        defend = int.Parse(json["defend"].ToString());
        revive = int.Parse(json["revive"].ToString());
        gold = int.Parse(json["gold"].ToString());
        score = int.Parse(json["score"].ToString());

        egg1ModelId = json["egg1ModelId"].ToString();
        egg2ModelId = json["egg2ModelId"].ToString();
        petModelId = json["petModelId"].ToString();

        petVersion = int.Parse(json["petVersion"].ToString());
        dropProply = int.Parse(json["dropProply"].ToString());
        dropAfterGameCount = int.Parse(json["dropAfterGameCount"].ToString());

        //save & get
        if (petId == "5" || petId == "6")
        {
            // Pet 5 checks flag petOwnReg_4 and pet 6 checks petOwnReg_5; a stored 1 writes a
            // finished state: level at maxLevel, both stages hatched, collected, sex 1 for pet 5
            // and 0 for pet 6.
            if (PlayerPrefs.GetInt("petOwnReg_" + (int.Parse(petId) - 1), 0) == 1)
            {
                PlayerPrefs.SetString("Level" + petId, MD5Code.Encode("" + maxLevel));
                PlayerPrefs.SetString("Is1Hatching" + petId, MD5Code.Encode("1"));
                PlayerPrefs.SetString("Is2Hatching" + petId, MD5Code.Encode("1"));
                PlayerPrefs.SetString("Is1Hatched" + petId, MD5Code.Encode("1"));
                PlayerPrefs.SetString("Is2Hatched" + petId, MD5Code.Encode("1"));
                PlayerPrefs.SetString("Is1HatchEnd" + petId, MD5Code.Encode("1"));
                // Is2HatchEnd is written as 0 even here; with both hatched flags at 1, the list
                // item's stage checks do not look at it.
                PlayerPrefs.SetString("Is2HatchEnd" + petId, MD5Code.Encode("0"));
                if (petId == "5") { PlayerPrefs.SetString("Sex" + petId, MD5Code.Encode("1")); }
                else { PlayerPrefs.SetString("Sex" + petId, MD5Code.Encode("0")); }
                // Random.Range with ints excludes the upper bound, so star is 1 to 12, and it is
                // redrawn on every construction while the flag stays 1.
                PlayerPrefs.SetString("Star" + petId, MD5Code.Encode("" + UnityEngine.Random.Range(1, 13)));
                PlayerPrefs.SetString("IsCollected" + petId, MD5Code.Encode("1"));
            }
        }

        // The default is itself encoded so that a missing key decodes to "0" like a saved one.
        level = int.Parse( MD5Code.Decode( PlayerPrefs.GetString("Level"+petId, MD5Code.Encode("0")) ) );

        is1Hatching = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("Is1Hatching" + petId, MD5Code.Encode("0"))));
        is2Hatching = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("Is2Hatching" + petId, MD5Code.Encode("0"))));
        is1Hatched = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("Is1Hatched" + petId, MD5Code.Encode("0"))));
        is2Hatched = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("Is2Hatched" + petId, MD5Code.Encode("0"))));
        is1HatchEnd = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("Is1HatchEnd" + petId, MD5Code.Encode("0"))));
        is2HatchEnd = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("Is2HatchEnd" + petId, MD5Code.Encode("0"))));

        isUpgrading = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("IsUpgrading" + petId, MD5Code.Encode("0"))));
        sex = int.Parse( MD5Code.Decode( PlayerPrefs.GetString("Sex"+petId, MD5Code.Encode("-1")) ) );
        star = int.Parse( MD5Code.Decode( PlayerPrefs.GetString("Star" + petId, MD5Code.Encode("-1")) ) );

        isCollected = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("IsCollected" + petId, MD5Code.Encode("0"))));
        hatchHoneyUsed = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("HatchHoneyUsed" + petId, MD5Code.Encode("0"))));
		upGradeAppleUsed = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("UpGradeAppleUsed" + petId, MD5Code.Encode("0"))));
	}
}
