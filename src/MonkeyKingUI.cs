/*
 * Declares close and confirm button handlers whose bodies are empty, so clicking them does
 * nothing.
 */
using UnityEngine;

public class MonkeyKingUI : MonoBehaviour {
	#region //按钮事件
	private void OnClose()
	{
		
		
	}
	private void OnConfirm()
	{
		
		}
	#endregion
}
