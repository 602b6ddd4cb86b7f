/*
 * Chase camera that trails a target from behind and above. It runs in LateUpdate, so it reads the
 * target after that frame's movement. Start saves the inspector distance and height so that Init
 * can restore them. Other scripts reach the camera through the static self set in Init and change
 * its distance, height, multipliers and shiftAngle through the setters. Each frame, height,
 * sideways offset and distance ease toward their wanted values, and the sideways offset is taken
 * from currentRotationAngle in world units along target.right.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
	//滚动镜头的标准值
	public Transform target; // 跟随者的角色
	
	public static CameraFollow self; 
	
	public float distance = 10f; // 照相机朝向后面和目标的距离
	public float height = 5f; // 照相机高于目标的距离
	public float heightDamping = 2f; // 照相机距离变换的值
	public float rotationDamping = 3f; // 照相机角度变换的值
	public float shiftDamping = 3f; // 照相机Z轴变换的值
	public float distanceDamping = 10f;
	
	public float shiftAngle;
	
	Vector3 lookPosition = Vector3.zero;
	
	private float currentHeight;
	private float normalDistance;
	private float normalHeight;
	private float currentDistance;
	
	private float disMulti;
	private float heightMulti;
	
	private float currentRotationAngle = 0f;
	
	private float uptime;
	
	
	void Start ()
	{
		// Copied before Init so that later Init calls restore these starting values after
		// SetDistance or SetHeight have changed them.
		normalDistance = distance;
		normalHeight = height;
		Init();
	}
	
	// 重置状态
	public void Init ()
	{
		self = this;
		distance = normalDistance;
		height = normalHeight;
		
		currentDistance = distance;
		
		currentHeight = height;
		currentRotationAngle = 0f;
		
		shiftAngle = 0f;
		
		disMulti = 1f;
		heightMulti = 1f;
		
		// 赋予摄像机初期状态
		Vector3 pos = target.position;
		// The first placement uses world forward, not target.forward, so only a target facing +Z
		// starts exactly behind; LateUpdate resets X and Z from target.forward on the first
		// running frame. Unlike LateUpdate, this needs target to be set.
		pos = pos - Vector3.forward * currentDistance;
		pos = new Vector3(pos.x, target.position.y + currentHeight, pos.z);
		transform.position = pos;
	}
	
	public void SetDistance(float _distance)
	{
		distance = _distance;
	}
	public void SetHeight(float _height)
	{
		height = _height;
	}
	
	public void SetShiftAngle(float _shiftAngle)
	{
		shiftAngle = _shiftAngle;
	}
	
	public void SetCameraAttri(float _distanceMulti, float _heightMulti)
	{
		disMulti = _distanceMulti;
		heightMulti = _heightMulti;
	}
	// Update is called once per frame
	void LateUpdate ()
	{
		if(Master.gameState == GameState.Start || Master.gameState == GameState.Die)
			return;
		//当无法找到目标时返回
		if (!target)
			return;
		// In Acc mode the multipliers are forced back to 1 every frame, so SetCameraAttri has no
		// lasting effect there.
		if (Master.gameMode == GameMode.Acc) {
			disMulti = 1f;
			heightMulti = 1f;
		} else if (Master.gameMode == GameMode.MonkeyJump) {
		} 
		
		//现在的旋转角度
		float wantedRotationAngle = target.eulerAngles.y + shiftAngle;
		float wantedHeight = target.position.y + height * heightMulti;
		// 用插值缩小现在的角度到目标角度的距离
		
		currentHeight = this.transform.position.y;
		currentRotationAngle = Mathf.LerpAngle(currentRotationAngle , shiftAngle, rotationDamping * Time.deltaTime);
		// Damped easing: with heightDamping 2 at 60 fps, t is about 0.033, so each frame closes
		// roughly 3% of the remaining height gap. Starting from the camera's actual y keeps the
		// ease continuous if something else moves it.
		currentHeight = Mathf.Lerp(currentHeight,wantedHeight, heightDamping * Time.deltaTime);
		
		//根据刚才的差距算出y轴上的旋转量
		Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
        currentDistance = Mathf.Lerp(currentDistance, distance * disMulti, distanceDamping * Time.deltaTime);
		
		Vector3 pos = target.position; 
		
		pos -= target.forward * currentDistance;
		
		pos = new Vector3(pos.x, currentHeight, pos.z);
		
		transform.position = pos;
		
		// currentRotationAngle is used directly as a sideways distance, so a value of 5 puts the
		// camera 5 units to the target's right before LookAt aims it back.
		transform.position += target.right * currentRotationAngle;
		
		transform.LookAt(target);
		return;
	}

}
