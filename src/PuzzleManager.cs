/*
 * Awards one random puzzle piece: isCreatePuzzle decides whether to offer one, AddPuzzle records
 * it in awardPuzzleId, and ShowAwardPuzzle opens the reward panel while an award is pending.
 */
using UnityEngine;

public class PuzzleManager : MonoBehaviour
{
    public GameObject puzzle;
	public static PuzzleManager self;
	public PuzzleData[] puzzleDatas;
    public int MaxPuzzle = 4;
    public int awardPuzzleId = -1;
    public string[] puzzleNames = new string[] {"6016", "6017", "6018", "6019", "6020", "6021", "6022", "6023", "6024", "6025", "6026", "6027",
                                                "6035", "6036", "6037", "6038"};
    void Awake() {
		self = this;
		Init();
	}
    /// <summary>
    /// 清除缓冲数据
    /// </summary>
    public void ClearData() {
        awardPuzzleId = -1;
    }
	void Init() {
		puzzleDatas = new PuzzleData[MaxPuzzle];
		for (int i = 0; i < MaxPuzzle;i ++) {
			puzzleDatas[i] = new PuzzleData();
			puzzleDatas[i].Init((PuzzleType)i);
		}
	}
	
	void Update() {
	}

    public bool isCreatePuzzle() {
        // Random.Range(0, 100) yields 0 to 99, so "<= 5" passes on six values: a 6% chance per
        // call.
        if (MapManager.self.totalMapCount > 10 && awardPuzzleId < 0 && Random.Range(0, 100) <= 5)
            return true;
        return false;
    }

    //随机增加拼图奖励
	public void AddPuzzle() {
        if (awardPuzzleId < 0) { 
		    int _ranList = Random.Range(0, MaxPuzzle);
            int _ranIndex = Random.Range(0, 4);
            // Set 2 and piece 3 give id 11, which indexes puzzleNames.
            awardPuzzleId = _ranList * MaxPuzzle + _ranIndex;
            puzzleDatas[_ranList].AddPuzzleByType(_ranIndex);
		}
	}

    //放回拼图属性
	public PuzzleData GetPuzzleData(PuzzleType type) {
		return puzzleDatas[(int)type];
	}
    //获取拼图的名称
    public string GetPuzzleName() {
        // Only valid while awardPuzzleId is non-negative.
        return puzzleNames[awardPuzzleId];
    }

    public void ShowAwardPuzzle() {
        Debug.Log("ShowAwardPuzzle:" + awardPuzzleId);
        if (awardPuzzleId >= 0) {
            UIManager.self.ShowPanel(UIManager.self.GetPuzzleUI, true);
        }
    }
}
