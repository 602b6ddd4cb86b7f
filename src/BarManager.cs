/*
 * Counts down the hatching bar of the list item that is its parent; the parent's name is the pet
 * id. SetHatchTime must run first to set the total and remaining seconds. Update then ticks while
 * the egg is hatching and saves the remaining time each second. When the time reaches zero it ends
 * the hatch once and hides the bar.
 */
using UnityEngine;

public class BarManager : MonoBehaviour {

	private float HatchTime;
	private float UpGradeTime;
	/// <summary>
	/// A value of -100 means no countdown is running, so the finish branch fires only once.
	/// </summary>
	private float leftHatchTime = -100;
	private float leftUpGradeTime = -100;
	/// <summary>
	/// Starting at 1 makes the bar refresh on the first ticking frame.
	/// </summary>
	private float waitTime = 1;

	public void SetHatchTime(float time){
		HatchTime = PetEggManager.GetInstance().GetPetEgg(transform.parent.name).hatchTime*60;
		leftHatchTime = time;
	}

	public void SetUpGradeTime(float time){
		UpGradeTime = PetEggManager.GetInstance().GetPetEgg(transform.parent.name).upGradeTime*60;
		leftUpGradeTime = time;
	}
	
	// Update is called once per frame
	void Update () {

		if(PetEggManager.GetInstance().GetPetEgg(transform.parent.name).is1Hatching == 1 && PetEggManager.GetInstance().GetPetEgg(transform.parent.name).is1Hatched == 0){
			if(leftHatchTime >0){
				waitTime += Time.deltaTime;
				leftHatchTime-=Time.deltaTime; 
				if(waitTime >=1){
					waitTime = 0;
					// With HatchTime 120 (hatchTime 2 times 60) and 30 seconds left, the fill is
					// 30/120 = 0.25.
					gameObject.GetComponent<UISprite>().fillAmount = leftHatchTime/HatchTime;
					PlayerPrefs.SetString("leftHatchTime"+transform.parent.name,MD5Code.Encode(leftHatchTime.ToString()));
					transform.parent.GetComponent<PetEggUIListItem>().RefreshBar(float.Parse(MD5Code.Decode(PlayerPrefs.GetString("leftHatchTime"+transform.parent.name))));
				}
			}else if (leftHatchTime > -100 && leftHatchTime <= 0) {
				PetEggManager.GetInstance().HatchEnd(transform.parent.name);
				transform.parent.GetComponent<PetEggUIListItem>().Refresh(false);
				gameObject.SetActive(false);
				leftHatchTime = -100;
			}
		}

	}
}
