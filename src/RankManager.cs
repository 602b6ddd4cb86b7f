/*
 * Keeps a daily top-ten score list and the best distance in PlayerPrefs. Each slot "rank"+N holds
 * "role_pet_score_day". Start loads the scores into an array ordered high to low, and AddRankData
 * updates the array and the saved slots together.
 */
using UnityEngine;

public class RankManager : MonoBehaviour {

    private static int MaxRank = 10;
    static string defaultData = "1_1_0_-1";

    int[] scores;
    public static RankManager self;

    public int highDistance;
    void Start() {
        self = this;
        Read();
    }

    void Read() {
        scores = new int[MaxRank];
        for (int i = 1; i <= MaxRank; i++) {
            // A slot from a different day-of-month is reset to score 0 and the best distance is
            // cleared; the default's day of -1 never matches, so missing slots are created this
            // way.
            if (int.Parse(PlayerPrefs.GetString("rank" + i, defaultData).Split('_')[3]) != System.DateTime.Now.Day) {
                scores[i - 1] = 0;
                PlayerPrefs.SetString("rank" + i, "1_1_0_" + System.DateTime.Now.Day);
                PlayerPrefs.SetString("highDistance", MD5Code.Encode("0"));
            } else {
                int _score = int.Parse(PlayerPrefs.GetString("rank" + i, defaultData).Split('_')[2]);
                scores[i-1] = _score;
            }
 
        }
        highDistance = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("highDistance", MD5Code.Encode("0"))));
        
    }

    void Update() {

    }
    /// <summary>
    /// 当高于最高记录时，保存最高记录
    /// </summary>
    public void saveDistance() {
        int _highDistance = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("highDistance", MD5Code.Encode("0"))));
        // Distance is floored first, so 123.9 counts as 123; only a larger value is saved.
        if (Mathf.FloorToInt(PlayerControl.self.Distance) > _highDistance) {
            PlayerPrefs.SetString("highDistance", MD5Code.Encode(Mathf.FloorToInt(PlayerControl.self.Distance).ToString()));
        }
        highDistance =  int.Parse(MD5Code.Decode(PlayerPrefs.GetString("highDistance", MD5Code.Encode("0"))));
    }

    public static string GetRankData(int rank) {
        return PlayerPrefs.GetString("rank" + rank, defaultData);
    }

    public int getRankScore(int index) {
        return scores[index];
    }

    public bool isHighScore(int score) {
        for (int i = 0; i < MaxRank; i++) {
            // Ties count as high scores.
            if (score < scores[i])
                return false;
        }
        return true;
    }

    public string getBeatInfo() {
        return string.Empty;
    }

    public void AddRankData(string roleId, string petId, int score) {
        int i = 0;
        // Example: with scores 50, 30, 0 a new 40 stops at i = 1, so 30 and the rest shift down,
        // the last slot is dropped, and 40 becomes rank2; an equal score lands below the existing
        // one.
        for (; i < MaxRank; i++) {
            if (score > scores[i])
                break;
        }
        if (i < MaxRank) {
            for (int j = MaxRank - 1; j > i; j--) {
                scores[j] = scores[j - 1];
                PlayerPrefs.SetString("rank" + (j + 1), PlayerPrefs.GetString("rank" + j, defaultData));
            }
            scores[i] = score;
            PlayerPrefs.SetString("rank" + (i + 1), roleId + "_" + petId + "_" + score + "_" + System.DateTime.Now.Day);
        }

    }
}
