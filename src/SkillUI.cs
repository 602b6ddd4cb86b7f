/*
 * Upgrade screen for four props. OnEnable restarts the board's tween and refreshes all four
 * panels. Each Up handler applies an upgrade only when PropManager allows it, then refreshes just
 * that prop's panel.
 */
using UnityEngine;

public class SkillUI : MonoBehaviour {

	public GameObject tweenBoard;
	
	public Transform skill1;
	public Transform skill2;
	public Transform skill3;
	public Transform skill4;
	
	/// <summary>
	/// Indexed by the current level, 0 to 4. An upgrade from level 2 shows 1200.
	/// </summary>
	private int[] prices = new int[]{500,800,1200,1800,2600};
	
	void OnEnable()
	{
		TweenPosition tp = tweenBoard.GetComponent<TweenPosition>();
		tp.Reset ();
		tp.enabled = true;
		UpdateSkill (skill1, PropType.Magnet);
		UpdateSkill (skill2, PropType.Flyer);
		UpdateSkill (skill3, PropType.DoubleCoin);
		UpdateSkill (skill4, PropType.StartFlyer);
	}
	
	void Update () {
	
	}
	
	/// <summary>
	/// The level bar fill is level/5, so level 3 gives 0.6. Below level 5 the button shows
	/// prices[level]; from level 5 the button is hidden and is not reactivated here. The panel
	/// needs child "level" and child "buyBtn" with a "price" child.
	/// </summary>
	void UpdateSkill( Transform skillPanel , PropType type)
	{
		switch( type )
		{
		case PropType.Magnet:
			skillPanel.Find ("level").GetComponent<UISprite> ().fillAmount = PropManager.self.magnetLevel / 5f; 
			if(PropManager.self.magnetLevel < 5)
				skillPanel.Find ("buyBtn").Find ("price").GetComponent<UILabel> ().text = prices [PropManager.self.magnetLevel].ToString ();
			else
				skillPanel.Find ("buyBtn").gameObject.SetActive(false);
			break;
		case PropType.Flyer:
			skillPanel.Find ("level").GetComponent<UISprite> ().fillAmount = PropManager.self.flyerLevel / 5f; 
			if(PropManager.self.flyerLevel < 5)
				skillPanel.Find ("buyBtn").Find ("price").GetComponent<UILabel> ().text = prices [PropManager.self.flyerLevel].ToString ();
			else
				skillPanel.Find ("buyBtn").gameObject.SetActive(false);
			break;
		case PropType.DoubleCoin:
			skillPanel.Find ("level").GetComponent<UISprite> ().fillAmount = PropManager.self.doubleCoinLevel / 5f; 
			if(PropManager.self.doubleCoinLevel < 5)
				skillPanel.Find ("buyBtn").Find ("price").GetComponent<UILabel> ().text = prices [PropManager.self.doubleCoinLevel].ToString ();
			else
				skillPanel.Find ("buyBtn").gameObject.SetActive(false);
			break;
		case PropType.StartFlyer:
			skillPanel.Find ("level").GetComponent<UISprite> ().fillAmount = PropManager.self.startflyerLevel / 5f; 
			if(PropManager.self.startflyerLevel < 5)
				skillPanel.Find ("buyBtn").Find ("price").GetComponent<UILabel> ().text = prices [PropManager.self.startflyerLevel].ToString ();
			else
				skillPanel.Find ("buyBtn").gameObject.SetActive(false);
			break;
		}
	}
	
	void UpMagnet()
	{
		if(PropManager.self.CanUpProp (PropType.Magnet))
		{
			PropManager.self.UpProp (PropType.Magnet);
			
			UpdateSkill (skill1, PropType.Magnet);
		}
	}
	
	void UpFlyer()
	{
		if(PropManager.self.CanUpProp (PropType.Flyer))
		{
			PropManager.self.UpProp (PropType.Flyer);
			
			UpdateSkill (skill2, PropType.Flyer);
		}
	}
	
	void UpDoublecoin()
	{
		if(PropManager.self.CanUpProp (PropType.DoubleCoin))
		{
			PropManager.self.UpProp (PropType.DoubleCoin);
			
			UpdateSkill (skill3, PropType.DoubleCoin);
		}
	}

	void UpStartFlyer()
	{
		if(PropManager.self.CanUpProp (PropType.StartFlyer))
		{
			PropManager.self.UpProp (PropType.StartFlyer);
			
			UpdateSkill (skill4, PropType.StartFlyer);
		}
	}
	
	void OnClose()
	{
		UIManager.self.ShowPanel (gameObject, false);
	}
}
