/*
 * Holds one ranking entry with placeholder defaults; the score is kept as text.
 */
using UnityEngine;

public class AldeniaUserInfo  {
	public int rank;
	public bool mySelf = false;
	public string nickName = "--";
	public string userId = string.Empty;
	public string score = "0";
	public AldeniaUserInfo(){

	}
}
