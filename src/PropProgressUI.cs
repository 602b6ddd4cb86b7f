/*
 * Shows the icon of the active timed prop and a fill bar for its remaining time. The icon is
 * picked by priority: magnet, then flyer, then double coin. It is set on enable and refreshed
 * every frame.
 */
using UnityEngine;

public class PropProgressUI : MonoBehaviour {
	
	public UISprite	progress;
	public UISprite	icon;
	public UILabel 	time;
	// Use this for initialization
	void Start () {
	
	}
	void OnEnable()
	{
		
		if(PropManager.self.isMagnet)
		{
			icon.spriteName="2043";
		}else if(PropManager.self.isFlyer){
			icon.spriteName="2042";
		}else if(PropManager.self.isDoubleCoin){
			icon.spriteName="2045";
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		// fillAmount takes values in 0..1; the percentage comes straight from PropManager.
		progress.fillAmount=PropManager.self.GetpropPercent();
		
		if(PropManager.self.isMagnet)
		{
			icon.spriteName="2043";
		}else if(PropManager.self.isFlyer){
			icon.spriteName="2042";
		}else if(PropManager.self.isDoubleCoin){
			icon.spriteName="2045";
		}
	}
}
