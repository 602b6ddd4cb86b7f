/*
 * Turns tilt input into a smoothed swing value. On Android this is the accelerometer's y axis;
 * elsewhere it is the negated horizontal axis, scaled by inputScale. Update turns the value into
 * curAngleValue once Start has cleared isOver, and Start also stops the screen from sleeping.
 * getOutsideHoriz drifts toward random targets inside randomArea, picking a new target at random
 * intervals of up to changeTime.
 */
using UnityEngine;

[System.Serializable]
public class RandomArea
{
	public float minValue = -2;
	public float maxValue = 2;
}
public class GravityController : MonoBehaviour {
	public float inputScale = 2;
	public RandomArea randomArea;
	public float changeTime = 2;
	private float currentTime;
	private Transform _transform;
	public float failAngle = 45;
	
	
	private float currentInputHoriz;
	
	private float targetOutsideHoriz;
	private float currentOutsideHoriz;
	private float curAngleValue;
	private bool isOver = true;
	// Use this for initialization
	void Start () {
		
		_transform = transform;
		Screen.sleepTimeout = 0;
		isOver = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(isOver) return ;
		float _angle = getSwingValue() * failAngle;
		// Multiplying by failAngle and then dividing by it cancels out, so curAngleValue is the
		// swing value negated.
		curAngleValue = _angle / failAngle * -1f;
	}
	
	public float getSwingValue(){
		return getInputHoriz();
	}
	
	private float getOutsideHoriz(){
		if(Time.time >= currentTime){
			changeHoriz();
		}
		currentOutsideHoriz += (targetOutsideHoriz + Random.Range(-	0.1f,0.1f) - currentOutsideHoriz) * 0.01f;
		return currentOutsideHoriz;
	}
	
	private void changeHoriz(){
		currentTime = Time.time + Random.Range(0,changeTime);
		targetOutsideHoriz = Random.Range(randomArea.minValue, randomArea.maxValue);
	}
	
	private float getInputHoriz(){
		float value = 0;
		if(Application.platform == RuntimePlatform.Android){
			value = Input.acceleration.y * inputScale;
		} else {
			value = (-1) * Input.GetAxis("Horizontal") * inputScale;
		}
		// Moves a tenth of the way toward the target on each call: with a target of 2, the value
		// goes 0.2, then 0.38, then 0.542.
		currentInputHoriz += (value - currentInputHoriz) * 0.1f;
		return currentInputHoriz;
	}
	
	private void restart(){
		currentInputHoriz = 0;
		targetOutsideHoriz = 0;
		currentOutsideHoriz = 0;
		isOver = false;
	}
}
