/*
 * Scales the loading bar's width to 340 * p, so p = 0.5 gives 170 and p = 1 gives the full width.
 */
using UnityEngine;

public class MapLoading : MonoBehaviour
{
	public GameObject progressBar;

	public static MapLoading self;

	private void Awake()
	{
		self = this;
	}

	public void SetProgress(float p)
	{
		progressBar.GetComponent<UISprite>().MarkAsChanged();
		progressBar.transform.localScale = new Vector3(340f * p, 31f, 0f);
	}
}
