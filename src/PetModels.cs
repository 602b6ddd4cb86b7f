/*
 * Slides the row of pet models so the selected pet is in view. OnEnable places the row from the
 * saved pet, and Next and Last tween targetPos one DeltaMove left or right over 0.5 s.
 */
using UnityEngine;

public class PetModels : MonoBehaviour
{
	public static PetModels self;

	private Transform mTransform;

	private int curSelectPet;

	public Vector3 targetPos;

	private void Awake()
	{
		self = this;
		mTransform = base.transform;
	}

	private void OnEnable()
	{
		mTransform.localPosition = new Vector3(0f, -0.61f, 0f);
		curSelectPet = FairyManager.self.getCurPet();
		// getCurPet defaults to 1, so -1 appears only if it was stored; it is treated as 0.
		if (curSelectPet == -1)
		{
			curSelectPet = 0;
		}
		// This needs FairyUI.self, which FairyUI.OnEnable sets. With DeltaMove 300 and pet 2, the
		// row sits at x = -600.
		mTransform.localPosition = new Vector3(-FairyUI.self.DeltaMove * curSelectPet, -0.61f, 0f);
		targetPos = mTransform.localPosition;
		// isClose makes one enable start from pos0 and head for pos1; the flag is cleared so this
		// happens only once.
		if (FairyManager.self.isClose)
		{
			mTransform.localPosition = FairyManager.self.pos0;
			FairyManager.self.isClose = false;
			targetPos = FairyManager.self.pos1;
		}
	}

	public void Next()
	{
		// targetPos accumulates, so presses made during a tween add to the destination.
		targetPos = new Vector3(targetPos.x - FairyUI.self.DeltaMove, targetPos.y, targetPos.z);
		TweenPosition.Begin(base.gameObject, 0.5f, targetPos);
	}

	public void Last()
	{
		targetPos = new Vector3(targetPos.x + FairyUI.self.DeltaMove, targetPos.y, targetPos.z);
		TweenPosition.Begin(base.gameObject, 0.5f, targetPos);
	}
}
