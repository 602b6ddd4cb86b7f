/*
 * Holds four piece counts for one puzzle type, stored in PlayerPrefs under "Puzzle" plus the type
 * name, as underscore-joined numbers such as "2_0_1_3". Init must run first. Adding a piece saves
 * at once, and ChargePuzzle removes one of each piece when a full set exists.
 */
using UnityEngine;

public class PuzzleData  {
	/// <summary>
	/// 0 gushi 1 fenzi 2 qiqiao 3 zhimai
	/// </summary>
	
	///碎片的数量
	private int[] puzzleNums;
	
	public int MaxType = 4;
	public PuzzleType type;
	
	
	public void Init(PuzzleType type){
		this.type = type;
		string puzzleString = PlayerPrefs.GetString("Puzzle"+type,"0_0_0_0");
		string[] tval = puzzleString.Split('_');
		if(puzzleNums == null){
			puzzleNums = new int[MaxType];
		}
		int value = 0;
		for(int i =0;i < MaxType;i++){
			if(int.TryParse(tval[i],out value))
				puzzleNums[i] = value;
			else
				puzzleNums[i] = 0;
		}
	}
	
	public void AddPuzzleByType(int type){
		puzzleNums[type]++;
		Save();
	}
	
	/// <summary>
	/// The smallest count equals the number of complete sets: counts 3, 2, 5 and 4 give 2.
	/// </summary>
	public int canFixNum(){
		int imin = puzzleNums[0];
		for(int i = 1;i <MaxType;i++){
			if(puzzleNums[i] < imin){
				imin = puzzleNums[i];
			}
		}
		return imin;
	}
	
	public void ChargePuzzle(){
		
		if(canFixNum() > 0){
			for(int i = 0;i < MaxType;i++){
				puzzleNums[i]--;
			}
		}
	}
	
	public void Save(){
		string str = string.Empty;
		for(int i = 0;i < MaxType-1;i++){
			str += puzzleNums[i] + "_";
			
		}
		str += puzzleNums[MaxType-1];
		PlayerPrefs.SetString("Puzzle"+type,str);
	}
	
	public int GetPuzzleNum(int id){
		return puzzleNums[id];
	}
}
