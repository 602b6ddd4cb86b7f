/*
 * Holds a segment's theme, ID and attach points, found by child name; EndPoint2 exists only for
 * transition maps.
 */
using UnityEngine;

public class MapNode : MonoBehaviour
{

	public Transform StartPoint;
	public Transform EndPoint;

	public Transform EndPoint2;

	public int ThemeID;
	public int ID;

	public int transitionType = 0;

	public bool isCurve = false;

	void Awake ()
	{
		StartPoint = transform.FindChild ("Start");
		EndPoint = transform.FindChild ("End");

		if (transitionType > 0) {
			EndPoint2 = transform.FindChild ("End2");
		}
	}

	/// <summary>
	/// Reached via SendMessage from MapManager.InitMapComponent.
	/// </summary>
	void EnableStartPoint ()
	{
		if (StartPoint.collider != null) {
			StartPoint.collider.enabled = true;
		}
	}
}
