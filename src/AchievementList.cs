/*
 * Scrolls a vertical list by drag: OnDrag shifts a target height, Update moves the list a tenth of
 * the remaining gap toward it each frame, and OnPress(false), also run each frame, pulls the
 * target back to 0 or maxHeight minus 325 once the list has passed either bound.
 */
using UnityEngine;

public class AchievementList : MonoBehaviour
{	
	private Transform _trans;
	private float maxHeight;

    private bool isFixed = false;
	private Vector3 targetPos = new Vector3(1,1,-50);

	void Awake(){
		_trans = transform;
	}

    public void generalCollider(float height)
	{	
		maxHeight = height;
		transform.gameObject.AddComponent<BoxCollider>();
		transform.gameObject.GetComponent<BoxCollider>().size = new Vector3(720,maxHeight,1);
		transform.gameObject.GetComponent<BoxCollider>().center = new Vector3(0,-maxHeight * 0.5f,0);
	}

    void OnPress(bool isPressed)
	{
		if(!isPressed)
        {
   			if(_trans.localPosition.y < 0)
            {
                targetPos.y = 0;
            }
			else if(_trans.localPosition.y > maxHeight - 325)
            {
				targetPos.y = maxHeight - 325;
            }
		}
	}

	void Update ()
	{	
		// Easing by 0.1 per frame: a gap of 100 becomes 90, then 81, so the list slows as it nears
		// the target.
		_trans.localPosition += (targetPos - _trans.localPosition) * 0.1f;
        OnPress(false);
	}

	void OnDrag (Vector2 delta)
	{
		Vector3 tg = targetPos;
		tg.y += delta.y;
		targetPos = tg;
	}
}
