/*
 * Lazy singleton holding every pet egg's config and progress, keyed by the id strings "1" to "N".
 * The first GetInstance parses PetUpdateController.self.petConfigData, so that data must be loaded
 * before then. Each progress method looks the egg up, writes the new value to PlayerPrefs through
 * MD5Code.Encode, updates the node and stores it back under its key. Unknown ids are only logged.
 * BarManager and JieYingUI read eggs through GetPetEgg.
 */
using UnityEngine;
using System.Collections.Generic;

public class PetEggManager {
	
	public Dictionary<string,PetEggNode> petEggDic;
	/// <summary>
	/// Completed games, saved as petEgg_gameCount and compared with each egg's dropAfterGameCount.
	/// </summary>
	private int gameCount;
	private static PetEggManager uniqueSelf = null;
	
	public bool isHaveEggHatch{
		// Stored as an int in PlayerPrefs: 1 means true, and anything else means false.
		get {return (PlayerPrefs.GetInt("petEgg_isHaveEggHatch", 0)==1)?true:false;} 
		set {PlayerPrefs.SetInt("petEgg_isHaveEggHatch", value?1:0);} 
	}
	
	public void playedOnceGame(){
		gameCount++;
		PlayerPrefs.SetInt("petEgg_gameCount",gameCount);
	}
	
	/// <summary>
	/// Returns the id of the first uncollected egg that passes its drop rule, scanning ids 1 to
	/// Count, or -1 if none passes.
	/// </summary>
	public int dropPetEgg(){
		PetEggNode petEgg = null;
		int random = -1;
		for(int i=1;i<=petEggDic.Count;i++){
		    random = -1;
			petEggDic.TryGetValue(i+"",out petEgg);
            if(petEgg!=null){
                if (petEgg.isCollected == 1)
                {
                    continue;
                }
                // A player with no eggs can only receive an egg whose dropProply is exactly 100,
                // and only after enough games have been played.
                if(getPlayerEggCount() == 0){
                    if(petEgg.dropProply == 100  && gameCount>=petEgg.dropAfterGameCount){
					    return i;
				    }
                }else{
                    // The roll is 0 to 99 and succeeds when it is below dropProply, so a
                    // dropProply of 30 succeeds on 30 of 100 rolls.
                    random = Random.Range(0, 100); // 0-100
				    if(random < petEgg.dropProply){
					    return i;
				    }
                }
			}else{
				continue;
			}
		}
		return -1;
	}

	/// <summary>
	/// Saves the collected flag first, then marks the node and refreshes PetUI if it is open.
	/// </summary>
	public void onGotPetEgg(int id){
		PlayerPrefs.SetString("IsCollected"+id,MD5Code.Encode("1"));
		PetEggNode petEgg = null;
		petEggDic.TryGetValue(id+"",out petEgg);
		if(petEgg!=null){
			petEgg.isCollected=1;
		}
		for(int i = 1; i<=petEggDic.Count;i++){
			Debug.Log(i+","+petEggDic[i+""].isCollected);
		}
		petEggDic.Remove(id+"");
		petEggDic.Add(id+"",petEgg);
		for(int i = 1;i<=petEggDic.Count;i++){
			Debug.Log(i+","+petEggDic[i+""].isCollected);
		}
			
		if(PetUI.self && PetUI.self.gameObject.activeSelf){
			PetUI.self.refresh();
		}
	}
	
	// 获得玩家拥有宠物蛋数量
	private int getPlayerEggCount(){
		int ret = 0;
		PetEggNode petEgg = null;
		for (int i = 1; i <= petEggDic.Count; i++) {
			petEggDic.TryGetValue(i+"",out petEgg);
			if(petEgg!=null){
				if (petEgg.isCollected == 1) {
					ret ++;
				}
			}
		}
		return ret;
	}
	
	public void init(){
		Read();
	}

	public static PetEggManager GetInstance(){
		if (uniqueSelf == null) {  
			uniqueSelf = new PetEggManager();
			uniqueSelf.init();
		}
		return uniqueSelf;  
	}

	private void Read(){
		// Lines are split on carriage returns and each line builds one PetEggNode; a repeated
		// petId makes Add throw.
		string[] lines = PetUpdateController.self.petConfigData.Split(new char[]{'\r'});
		petEggDic = new Dictionary<string, PetEggNode>();
		for(int i = 0; i < lines.Length; i++){
			PetEggNode petEgg = new PetEggNode(lines[i]);
			petEggDic.Add(petEgg.petId,petEgg);
		}
		gameCount = PlayerPrefs.GetInt("petEgg_gameCount",0);
	}

	/// <summary>
	/// The first call marks stage 1 hatching and any later call marks stage 2. HatchEnd and Hatched
	/// follow the same two-stage rule.
	/// </summary>
	public void Hatch(string petId){
		PetEggNode petEgg;
		petEggDic.TryGetValue(petId, out petEgg); 
		if (petEgg != null) {
			if( petEgg.is1Hatching == 0){
				PlayerPrefs.SetString("Is1Hatching"+petId,MD5Code.Encode("1"));
				petEgg.is1Hatching = 1;
			}else{
				PlayerPrefs.SetString("Is2Hatching"+petId,MD5Code.Encode("1"));
				petEgg.is2Hatching = 1;
			}
			petEggDic.Remove(petId); 
			petEggDic.Add(petId,petEgg);
		}else{
			Debug.Log("Does not have this petEgg"+petId);
		}
	}

	public void HatchEnd(string petId){
		PetEggNode petEgg;
		petEggDic.TryGetValue(petId, out petEgg);
		if (petEgg != null) {
			if( petEgg.is1HatchEnd == 0){
				PlayerPrefs.SetString("Is1HatchEnd"+petId,MD5Code.Encode("1"));
				petEgg.is1HatchEnd = 1;
			}else{
				PlayerPrefs.SetString("Is2HatchEnd"+petId,MD5Code.Encode("1"));
				petEgg.is2HatchEnd = 1;
			}
			petEggDic.Remove(petId);
			petEggDic.Add(petId,petEgg);
		}else{
			Debug.Log("Does not have this petEgg"+petId);
		}
	}

	public void Hatched(string petId){
		PetEggNode petEgg;
		petEggDic.TryGetValue(petId, out petEgg);
		if (petEgg != null) {
			if( petEgg.is1Hatched == 0){
				PlayerPrefs.SetString("Is1Hatched"+petId,MD5Code.Encode("1"));
				petEgg.is1Hatched = 1;
			}else{
				PlayerPrefs.SetString("Is2Hatched"+petId,MD5Code.Encode("1"));
				//random sex and star
				int sex = Random.Range(0,2);
				if(petEgg.name == "小恶魔"){
					sex = 0;
				}else if(petEgg.name == "小天使"){
					sex = 1;
				}
				// Integer Random.Range excludes 13, so star is 1 to 12.
				int star = Random.Range(1,13);
				PlayerPrefs.SetString("Sex"+petId,MD5Code.Encode(sex+""));
				PlayerPrefs.SetString("Star"+petId,MD5Code.Encode(star+""));
				petEgg.is2Hatched = 1;
				petEgg.sex = sex;
				petEgg.star = star;
			}
			petEggDic.Remove(petId);
			petEggDic.Add(petId,petEgg);
		}else{
			Debug.Log("Does not have this petEgg"+petId);
		}
	}
	
	public void HatchFeed(string petId){
		PetEggNode petEgg;
		petEggDic.TryGetValue(petId, out petEgg);
		if (petEgg != null) {
			// Reads the stored counter, defaulting to an encoded 0, adds one and writes it back,
			// then reloads the node from it, so 2 becomes 3.
			PlayerPrefs.SetString("HatchHoneyUsed"+petId,MD5Code.Encode((int.Parse(MD5Code.Decode(PlayerPrefs.GetString("HatchHoneyUsed"+petId,MD5Code.Encode("0"))))+1)+""));
			petEgg.hatchHoneyUsed = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("HatchHoneyUsed"+petId,MD5Code.Encode("0"))));
			petEggDic.Remove(petId);
			petEggDic.Add(petId,petEgg);
		}else{
			Debug.Log("Does not have this petEgg"+petId);
		}
	}
	
	public void UpLevel(string petId){
		PetEggNode petEgg;
		petEggDic.TryGetValue(petId, out petEgg);
		if (petEgg != null) {
			PlayerPrefs.SetString("UpGradeAppleUsed"+petId,MD5Code.Encode((int.Parse(MD5Code.Decode(PlayerPrefs.GetString("UpGradeAppleUsed"+petId,MD5Code.Encode("0"))))+1)+""));
			petEgg.upGradeAppleUsed = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("UpGradeAppleUsed"+petId,MD5Code.Encode("0"))));
			petEggDic.Remove(petId);
			petEggDic.Add(petId,petEgg);
		}else{
			Debug.Log("Does not have this petEgg"+petId);
		}
	}
	
	public void UpLeveled(string petId,int levels){
		PetEggNode petEgg;
		petEggDic.TryGetValue(petId, out petEgg);
		if (petEgg != null) {
			// Adds levels and clears the apple counter, so the next level starts from zero
			// apples.
			petEgg.level += levels;
			PlayerPrefs.SetString("Level"+petId,MD5Code.Encode(petEgg.level+""));
			PlayerPrefs.SetString("UpGradeAppleUsed"+petId,MD5Code.Encode("0"));
			petEgg.upGradeAppleUsed = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("UpGradeAppleUsed"+petId,MD5Code.Encode("0"))));
			petEggDic.Remove(petId);
			petEggDic.Add(petId,petEgg);
		}else{
			Debug.Log("Does not have this petEgg"+petId);
		}
	}
	
	
	/// <summary>
	/// Returns null for an unknown id.
	/// </summary>
	public PetEggNode GetPetEgg(string petId){
		PetEggNode petEgg;
		petEggDic.TryGetValue(petId, out petEgg); 
		return petEgg;
	}
}
