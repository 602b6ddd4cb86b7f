/*
 * Runs the player character of a three-lane runner. While the game is running, each LateUpdate
 * picks a movement routine from Master.gameMode, or follows a spline. That routine moves the
 * CharacterController and consumes the queued swipe gesture for lane shifts, jumps and slides.
 * Special modes (fly, high jump, monkey jump, acceleration, tiger ride, titan, boss) start through
 * Start* methods that set Master.gameMode and per-mode parameters; most of these share the upTime
 * timer, and each mode hands control back by setting NormalRun. Collision and trigger handlers
 * route into DoHurt, helmet use or SetDead, whose coroutine either revives through
 * SurrectionPlayer or shows the revive or score panel. Score, distance and coins live in
 * MD5Code-encoded strings beside plain fields, and StartGame runs Init before InitRole so tr and
 * controller are set first.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class PlayerControl : MonoBehaviour
{
	
	/// <summary>
	/// Base forward speed in local units per second. Awake copies it into normalSpeed so Init can
	/// restore it after GrowUp has set it to 80.
	/// </summary>
	public float speed = 6.0f;
	private float normalSpeed;
	
	public float[] speedAdd = new float[3] { 3f, 2f, 1f };
	
	public float[] speedStart = new float[3] { 200f, 250f, 290f };
	
	public float speedMax = 300f;
	
	/// <summary>
	/// Used as a Lerp rate: each frame curOffX moves Time.deltaTime * shiftSpeed of the way to its
	/// target lane offset, for example 0.02 * 20 = 40% of the remaining gap at 50 fps.
	/// </summary>
	public float shiftSpeed = 20f;
	
	public float jumpSpeed = 8f;
	
	public float gravity = 20f;
	/// <summary>
	/// Sideways distance between neighbouring lanes; the target offset is curPath * MaxShift.
	/// </summary>
	public float MaxShift = 1f;
	
	public float MaxJump = 3f;
	
    /// <summary>
    /// Singleton reference assigned in Awake; the death coroutine revives through it.
    /// </summary>
    public static PlayerControl self;
	
	public Vector3 target = Vector3.zero;
	
	/// <summary>
	/// Current lane index. Left is accepted only from 0 or above and right only from 0 or below, so
	/// lanes stay in -1..1.
	/// </summary>
	public int curPath = 0;
	
	public float playTime = 0;
	
	/// <summary>
	/// Seconds travelled along the current spline; SetSplineController resets it to 0.
	/// </summary>
	float splineTime = 0.0f;
	
	/// <summary>
	/// Lane the player may not enter; -2 lies outside -1..1 and so blocks nothing.
	/// </summary>
	private int dirtPath = -2;
	
	/// <summary>
	/// Local-space velocity. The moving routines turn it into moveDirectionWorld, whose dominant x
	/// or z axis the shift code and GetTargetPos read to tell which world axis is forward.
	/// </summary>
	private Vector3 moveDirection = Vector3.zero;
	public Vector3 moveDirectionWorld = Vector3.zero;
	
	/// <summary>
	/// Pending swipe. SetGestureId stores it, and the apply* methods reset it to none once they
	/// have handled it.
	/// </summary>
	private Gesture m_gestureId;
	
	private CharacterController controller;
	
	private int _life = 1;
	
	public bool invincible = false;
	
	/// <summary>
	/// Remaining invincibility in seconds, counted down by UpdateEffect.
	/// </summary>
	private float invincibleTime;
	
	/// <summary>
	/// True while no PlayerBlink cycle is running, so UpdateEffect never starts two at once.
	/// </summary>
	private bool isInvisible = true;
	
	/// <summary>
	/// Value of upTime at which the Forward fly phase ends; StartFly overwrites it.
	/// </summary>
	private float flyTime = 5;
	
	public SplineController splineCtrl;
	
	public bool isSpline = false;
	
	public GameObject role;
	public ModelControl modeCtrl;
	
	public GameObject pet;
	public PetControl petControl;
	
	public GameObject hunter;
	private HunterControl hunterControl;
	
	public PlayerState playerState;
    
	/// <summary>
	/// Per-id counters, each created fresh in Init; the Get methods return 0 for ids never seen.
	/// </summary>
	private Hashtable avoidObstacles;
	private Hashtable reachItems = new Hashtable();
	
	private Transform tr;
	private SkinnedMeshRenderer[] skinnedMeshRenderers;
	
	public GameObject CollisionSmoke;
	public GameObject accSpark;
	public GameObject bombSpark;

	/// <summary>
	/// Plain copy of the score; scoreReg holds the encoded value that the Score property reads
	/// back.
	/// </summary>
	private float score = 0;
	
	public string scoreReg;
	
	private int coin = 0;
	
	public string playCoinReg;
	
	private float distance = 0;
	
	public string distanceReg;
	
	public float level = 0;
	
	public float disCheck = 1;
	
	public GameObject flyerPrefab;
	public GameObject flyerPrefab2;
	
	public GameObject flyerPrefab3;
	
	public GameObject magnetPrefab;
	
    public GameObject TigerPrefab;
	
	private int deadNum = 0;
	
	public bool isDefeatBoss = false;
	
	public float minHeight = -1200f;
	
	public GameObject Bullet;
	
	private float perDis = 0;
	
	/// <summary>
	/// Height above the spline while flying on one; SplineRun keeps it at 20 or more.
	/// </summary>
	private float splineFlyOffY = 0;
	
	public Vector3 splinePos;
	
	private Vector3 fairyPos;
	
	private Vector3 shiftDirection;
	private float doingShiftTime = 0;
	
	private Vector3 middlePosition;
	
	/// <summary>
	/// +1 or -1 while sliding towards a new lane, 0 once the offset has snapped to the lane.
	/// </summary>
	private int shiftDirect = 0;
	
	private RaycastHit rayHit;
	
	
	
	public bool isMonkeyJumpTempFlag = false;
	
	public Vector3 preLocation;
	/// <summary>
	/// Consecutive frames with almost no forward progress; calcMotion kills the player at 5.
	/// </summary>
	private int cantMoveCount = 0;
	
	
	enum FlyState
	{
	    Up,     // 垂直起飞
	    Forward,// 垂直高度不变, 向前飞行
	    Down,   // 飞行结束下落
		End,	// 结束，穿越箭头
		Dispatch,
	}
	
	/// <summary>
	/// Timer shared by Fly, HighJump, MonkeyJump and Acc; every Start* for these modes resets it to
	/// 0.
	/// </summary>
	private float upTime = 0.0f;
	private float flySpeed = 0;
	private float flyGravity = 0;
	private float flyOffsetY = 0;
	
	private FlyState flyState = FlyState.Up;
	
	public bool isHighJump = false;
	private float highJumpSpeed = 0;
	private float highJumpGravity = 0;
	
	public bool isStartMonkeyJump = false;
	private float monkeyJumpForwardSpeed = 0;
	private float monkeyJumpUpSpeed = 0;
	private float monkeyJumpGravity = 0;
	
	public float curSpeed;
	public float curOffX;
	private float curOffY;
	
	/// <summary>
	/// Seconds since the current jump or slide began, used both for the jump curve and for landing
	/// detection.
	/// </summary>
	private float doingJumpTime;
	public bool isJump = false;
	
	public bool isSlide = false;
	private float doingSlideTime;
	
	public Vector3 mapStartPoint = Vector3.zero;
	
	private GameObject flyer;
	
	/// <summary>
	/// Cleared while a jump rises and set again on landing; a new normal jump needs it true.
	/// </summary>
	bool isGrounded = true;
	
	
	private float accSpeed;
	private float accTime;
	
	private DeadMode deadMode;
	
	public float v0 = 10f; //速度向上的初值
	public int flyType = 1;
	public Vector3 surrectionPoint = Vector3.zero;
	
	/// <summary>
	/// Each run allows one pet-based revive and one role-based revive; Init resets both counters.
	/// </summary>
	private int petReviveNum = 0;
	private int roleReviveNum = 0;
	public int surrectionPath = 0;
	
	/// <summary>
	/// Lives are stored in PlayerPrefs under "gameLifeReg" through MD5Code. When the key is
	/// missing, the getter falls back to the encoded life count of the current role. Every read
	/// decodes and parses the stored string again.
	/// </summary>
	public int life {
		get {
			return int.Parse(MD5Code.Decode(PlayerPrefs.GetString("gameLifeReg", MD5Code.Encode(RoleManager.self.CurLifes[RoleManager.self.roleId].ToString()))));
		}
		set {
			PlayerPrefs.SetString("gameLifeReg", MD5Code.Encode(value.ToString()));
		}
	}
	
	
	/// <summary>
	/// isLockShift blocks lane changes only; isLockAction also blocks jump and slide.
	/// </summary>
	private bool isLockShift = false;
	private bool isLockAction = false;
	
	public GameObject awardSpark;
	public GameObject magnetObject;
	public GameObject mushSpark;
	
	private GameObject tigerDrive;
	
	public bool isChangeDirec;
	
    /// <summary>
    /// Runs before Start, so self and normalSpeed exist before any other script calls Init.
    /// </summary>
    void Awake()
    {
      	self = this;
      	normalSpeed = speed;
    }
	
	void Start () {
		distanceReg = scoreReg = playCoinReg = MD5Code.Encode("0");
	}
	
	/// <summary>
	/// Resets all per-run state: counters, lanes, speed, encoded score strings and the hunter. It
	/// also caches tr and controller, which InitRole and every movement routine need.
	/// </summary>
	public void Init()
	{
		avoidObstacles = new Hashtable();
		reachItems = new Hashtable();
		Master.gameMode = GameMode.NormalRun;
		tr = transform;
		invincible = false;
		deadNum = 0;
		petReviveNum = 0;
		roleReviveNum = 0;
		dirtPath = -2;
		curPath = 0;
		curOffX = 0;
		curOffY = 0;
		accTime = 0;
		minHeight = -1200f;
		PlayerData.self.singleSurvivalCount = 0;
		speed = normalSpeed;
		curSpeed = speed;
		isDefeatBoss = false;
		if(tigerDrive) {
			Destroy(tigerDrive);
		}
		
		// Writes through the life property, which encodes the role's life count into PlayerPrefs.
		life = (RoleManager.self.CurLifes[RoleManager.self.roleId]);
		
		distance = score = coin = 0;
		distanceReg = scoreReg = playCoinReg = MD5Code.Encode("0");
		disCheck = 1;
		
		//开始角度为0
		moveDirection = new Vector3(0f, 0f, speed);
		transform.rotation = Quaternion.identity;
		transform.position = Vector3.up;
		controller = GetComponent<CharacterController>();
		hunterControl = hunter.GetComponent<HunterControl>();
		hunter.SetActive(false);
		ItemDropMgr.LevelInit();
	}
	
	/// <summary>
	/// Entry point for a run. Mode is set to NormalRun, or to Guide when the tutorial flag is on,
	/// and the first map piece is added last so it sees the reset player.
	/// </summary>
	public void StartGame()
	{
		Init();
		InitRole();
		FairyControl.self.InitFairy();
		UIManager.self.RoleUI.GetComponent<RoleUI>().OnChangePetVisible();
		Master.gameMode = GameMode.NormalRun;
		
		if (PlayerData.self.isGuide) {
			Master.gameMode = GameMode.Guide;
			Debug.LogWarning("LockShift");
		}
		MapManager.self.AddFirstMap();
		
	}
	/// <summary>
	/// Builds the role model as a child of the player root and clears all action flags. It caches
	/// the skinned renderers that PlayerBlink toggles, and adds the ModelControl that
	/// applyAnimation drives.
	/// </summary>
	private void InitRole()
	{
			
		isGrounded = true;
		isLockShift = false;
		isLockAction = false;
		isJump = isSlide = isSpline = isHighJump = isStartMonkeyJump = false;
		
		transform.position = Vector3.zero;
		transform.rotation = Quaternion.identity;
		
		splineTime = playTime = 0;
		
		role = RoleManager.self.CreateRole();
		role.transform.parent = tr;
		role.transform.localPosition = Vector3.zero;
		role.transform.localRotation = Quaternion.identity;
		
		skinnedMeshRenderers = role.GetComponentsInChildren<SkinnedMeshRenderer>();
		
		modeCtrl = role.AddComponent<ModelControl>();
		
		middlePosition = transform.position;
	}
	
	/// <summary>
	/// Spawns the pet as a child of the player at a fixed local offset and keeps its PetControl.
	/// </summary>
	private void InitPet()
	{
		pet = PetManager.self.CreatePet();
		pet.transform.parent = tr;
		pet.transform.localPosition = new Vector3(4f, 11.8f, 3f);
		petControl = pet.GetComponent<PetControl>();
	}
	/// <summary>
	/// Tears down the per-run objects: the flyer if any, and the role. It also clears both locks
	/// and the map anchor used by the shift code.
	/// </summary>
	public void DestroyAll()
	{
		if(flyer != null) {
			Destroy(flyer);
		}
		Destroy(role);
		UnlockShift();
		UnLockAction();
		mapStartPoint = Vector3.zero;
		Debug.LogWarning("DestroyAll mapStartPoint:"+mapStartPoint);
	}
	
	void OnGUI()
	{
		if(Input.GetMouseButtonDown(0))
		{
		}
		
	}
	
	/// <summary>
	/// LateUpdate runs all movement so it follows every other script's Update for the frame,
	/// including gesture input.
	/// </summary>
	void LateUpdate()
	{
		if(Master.gameState == GameState.Running) {
			
			applyAnimation();
			
			// On a spline, Fly still runs first to update flyOffsetY for SplineRun, but Fly skips
			// controller.Move because the spline sets the position directly.
			if(isSpline)
			{
				if(Master.gameMode == GameMode.Fly) {
					Fly();
				}
				SplineRun();
			} else {
				switch(Master.gameMode) {
					case GameMode.Fly :
						Fly();
						break;
					case GameMode.MonkeyJump :
						MonkeyJump();
						break;
					case GameMode.HighJump :
						HighJump();
						break;
					case GameMode.Acc :
						Acc();
						break;
					default :
						NormalRun();
						break;
				}
			}
			
			UpdateEffect();
			
			// Falling below minHeight counts as falling off, whatever mode is active.
			if(tr.position.y < minHeight) {
				SetDead(DeadMode.Falloff);
			}
		    
		}
		else if(Master.gameState == GameState.Die) {
			if(deadMode == DeadMode.Hithead) {
				moveDirection = new Vector3(0f, -30f, 0f);
				
				moveDirectionWorld = transform.TransformDirection(moveDirection);
				controller.Move(moveDirectionWorld * Time.deltaTime);
			}
		}
	}
	
	/// <summary>
	/// A blink cycle starts only when the previous one has finished, signalled by isInvisible. Once
	/// invincibleTime runs out, StopPlayerBlink ends blinking.
	/// </summary>
	void UpdateEffect()
	{
		if(invincible) {
			invincibleTime -= Time.deltaTime;
			if(invincibleTime < 0) {
				StopPlayerBlink();
			} else if(isInvisible) {
				StartCoroutine("PlayerBlink");
			}
		}
	}
	/// <summary>
	/// One blink cycle lasts 0.5 s: renderers hidden for 0.1 s, then shown for 0.4 s.
	/// </summary>
	IEnumerator PlayerBlink() {
		isInvisible = false;
		for(int i = 0; i < skinnedMeshRenderers.Length; i ++) {
			skinnedMeshRenderers[i].enabled = false;
		}
		
		yield return new WaitForSeconds(0.1f);
		
		for(int i = 0; i < skinnedMeshRenderers.Length; i ++) {
			skinnedMeshRenderers[i].enabled = true;
		}
		yield return new WaitForSeconds(0.4f);
		isInvisible = true;
	}
	
	/// <summary>
	/// Ends invincibility at once, re-enables every renderer and stops any running blink cycle.
	/// </summary>
	void StopPlayerBlink()
	{
		invincible = false;
		invincibleTime = 0;
		for(int i = 0; i < skinnedMeshRenderers.Length; i ++) {
			skinnedMeshRenderers[i].enabled = true;
		}
		StopCoroutine("PlayerBlink");
		isInvisible = true;
	}
	
	/// <summary>
	/// Turns controller speed into progress on the plain fields only. Example: speed 20 at dt 0.02
	/// gives perDis 0.04, which adds 0.01 to distance and 0.08 to score.
	/// </summary>
	void UpdateData()
	{
		perDis = controller.velocity.magnitude * Time.deltaTime * 0.1f;
		
		distance += perDis * 0.25f;
		score    += perDis * 2f;
	}
	
	/// <summary>
	/// Casts 5 units forward from one unit above the feet, against layer mask 256 (only layer 8). A
	/// hit closer than 1.5 counts as a head-on crash.
	/// </summary>
	void UpdateObstacle()
	{
		if(Physics.Raycast(transform.position + transform.up, transform.forward, out rayHit, 5, 256))
		{
			Debug.LogWarning(rayHit.transform.name+"   "+rayHit.distance);
			if(rayHit.distance < 1.5f) {
				SetDead(DeadMode.Hithead);
			}
			
		}
		
		Debug.DrawLine(transform.position, transform.position + transform.forward * 10f);
	}
	
	/// <summary>
	/// Places the player on the spline at splineTime and eases rotation towards the spline's. The
	/// spline versions of shift, jump and slide then move the transform directly instead of the
	/// controller.
	/// </summary>
	void SplineRun()
	{
		splineTime += Time.deltaTime;
		if(Master.gameMode == GameMode.Fly) {
			// splineFlyOffY integrates the fly vertical speed, but never drops below 20 above the
			// track.
			splineFlyOffY += (flyOffsetY * Time.deltaTime);
			if(splineFlyOffY <= 20) {
				splineFlyOffY = 20;
			}
			transform.position = splineCtrl.getPointAtTime(splineTime) + new Vector3(0, splineFlyOffY, 0);
		} else {
			transform.position = splineCtrl.getPointAtTime(splineTime);
		}
		
		transform.rotation = Quaternion.Lerp(transform.rotation, splineCtrl.getQuaternionAtTime(splineTime), Time.deltaTime * speed);
		
		// splinePos records the bare spline point, without the fly height or the shift and jump
		// offsets added afterwards.
		splinePos = splineCtrl.getPointAtTime(splineTime);
		
		this.applyShift();
		this.applyJump();
		this.applySlide();
		
	}
	
	/// <summary>
	/// Moves with moveDirection as left by the previous frame, then handles input and gravity.
	/// Values set after the Move call take effect on the next frame's Move.
	/// </summary>
	void NormalRun()
	{
		playTime+=Time.deltaTime;
		
		// While this flag is set, the player does not move at all in normal mode.
		if(isMonkeyJumpTempFlag) {
			return;
		}
		
		
		
		moveDirectionWorld = transform.TransformDirection(moveDirection);
		CollisionFlags flags = controller.Move(moveDirectionWorld * Time.deltaTime);
		
		// Full input handling runs only in these modes. On the single-plank bridge, gestures are
		// ignored and speed drops to 0.2 of normal.
		if(Master.gameMode == GameMode.NormalRun || Master.gameMode == GameMode.BossFly || Master.gameMode == GameMode.DriveTiger || PlayerData.self.isGuide) {
			this.applyNormalShift();
			this.applyNormalJump();
			this.applyNormalSlide();
			
		} else if(Master.gameMode == GameMode.SinglePlankBridge) {
			moveDirection = new Vector3(0f, 0f, speed * speedMulti());
		}
		
		// On the ground and not jumping, the whole vector is rebuilt, which drops the vertical
		// part set by applyNormalJump.
		if(controller.isGrounded && !isJump) {
			moveDirection = new Vector3(0f, 0f, speed * speedMulti());
			
		}
		
		if(Master.gameMode == GameMode.DriveTiger) {
			CreateAccSpark(1);
		}
		
		calcMotion();
		
	}
	
	/// <summary>
	/// Runs only in NormalRun or Fly outside the guide. It measures forward progress since the last
	/// frame, kills the player after 5 frames of less than 0.1, and otherwise adds to Distance and
	/// Score.
	/// </summary>
	private void calcMotion(){
		if(Master.gameMode != GameMode.NormalRun && Master.gameMode != GameMode.Fly) {
			return ;
		}
		
		if(PlayerData.self.isGuide) {
			return;
		}
		
		
		
		Vector3 disVector = tr.position - preLocation;
		preLocation = tr.position;
		
		// Dot product with forward counts only forward motion; sideways lane moves and backward
		// pushes score nothing.
		float moveDis = Vector3.Dot(tr.forward, disVector);
		
		if(moveDis < 0.1f) {
			cantMoveCount++;
			
			if(cantMoveCount >= 5) {
				print("cantMoveCount >= 3");
				
				if(!PlayerData.self.isGuide) {
					SetDead(DeadMode.Hithead);
				}
				cantMoveCount=0;
			}
			
		} else {
			cantMoveCount = 0;
			
			// Example: moveDis 0.5 at dt 0.02 adds 0.025 to Distance and 0.05 to Score, each
			// through a decode and re-encode of the stored string.
			Distance += moveDis * Time.deltaTime * 2.5f;
			Score += moveDis * Time.deltaTime * 5f;
			
		}	
		
	}
	
	
	/// <summary>
	/// Fly state machine driven by upTime: Up until the vertical speed reaches 0, Forward until
	/// flyTime, End for the landing animation, then Down until grounded.
	/// </summary>
	void Fly()
	{
		
		CreateAccSpark(0);
		moveDirection = new Vector3(0f, 0f, speed * speedMulti());

		upTime += Time.deltaTime;
		switch(flyState) {
			case FlyState.Up :// 还在上升过程
				
				// Vertical speed flySpeed - 0.5 * flyGravity * t reaches 0 at t = 2 * flySpeed /
				// flyGravity. Example: 10 and 20 switch to Forward after 1 s.
				flyOffsetY = flySpeed - 0.5f * flyGravity * upTime;
                moveDirection += new Vector3(0, flyOffsetY, 0);
				if(flyOffsetY <= 0) {
					flyState = FlyState.Forward;
				}
				if(flyType == 1)
					CameraFollow.self.SetCameraAttri(1+Mathf.Sin(Mathf.Min(1f, upTime)*Mathf.PI*3f*0.5f)*0.3f, 1.5f);
				else
					CameraFollow.self.SetCameraAttri(1+Mathf.Sin(Mathf.Min(1f, upTime)*Mathf.PI*1.0f*0.5f)*0.5f, 2.0f);
					
				break;
			case FlyState.Forward :
				// The Forward phase keeps zero vertical speed; only the camera settings differ per
				// flyType.
				if(upTime > flyTime) {
					flyState = FlyState.End;
				}
				
				if(flyType == 1)
					CameraFollow.self.SetCameraAttri(0.7f, 1.5f);
				else
					CameraFollow.self.SetCameraAttri(1.5f, 2.0f);
				break;
			case FlyState.End :
				Debug.LogWarning("FlyState.End:"+flyType);
				// Type 1 flights not by the monkey king play the flyer's fall-off animation and
				// wait 1.3 s before Down. Other flights go to Down at once. Both grant 5 s of
				// invincibility on the way down.
				if(flyType == 1 && !RoleManager.self.isMonkeyKing()) {
					CameraFollow.self.SetCameraAttri(0.7f+Mathf.Sin(Mathf.Min(1f, upTime - flyTime)*Mathf.PI*0.5f)*0.3f, 0.8f);
					flyer.GetComponent<FlyerControl>().PlayFallOff();
					modeCtrl.PlayEndFly();
					if(upTime > flyTime + 1.3f) {
						flyState = FlyState.Down;
						Destroy(flyer, 1);
						DispatchFlyer();
            			SetInvincible(5);
						
					}
				}
				else {
				Debug.LogWarning("FlyState.End22222222222222");
					flyState = FlyState.Down;
					DispatchFlyer();
					Destroy(flyer);
            		SetInvincible(5);
					modeCtrl.PlayEndFly();
				}

				
				break;
			case FlyState.Dispatch :
				flyer.transform.localPosition = new Vector3(0, upTime, 0);
				break;
			// Downward speed grows with time past flyTime. The flyer may already be destroyed
			// here, hence the null check.
			case FlyState.Down :
				if(flyer != null) {
					flyer.transform.localPosition = new Vector3(0, (upTime-flyTime)*2, 0);
				}
				
				flyOffsetY = -flyGravity * (upTime - flyTime);
				moveDirection += new Vector3(0, flyOffsetY, 0);
				// Landing ends the flight with a fresh 3 s invincibility, replacing any time left.
				if(controller.isGrounded) {
					SetInvincible(3);
					CameraFollow.self.SetCameraAttri(1, 1);
					EndFly();
				}
				break;
			
		}
		
		moveDirectionWorld = transform.TransformDirection(moveDirection);
		if(!isSpline){
			controller.Move(moveDirectionWorld * Time.deltaTime);
		}
		
		// Lane shifts still work in the air, and calcMotion keeps scoring and stall checks active.
		applyNormalShift();
		calcMotion();
	}

	/// <summary>
	/// Moves the role back under the player root, resetting its local pose.
	/// </summary>
	void DispatchFlyer() {
		role.transform.parent = tr;
		role.transform.localPosition = Vector3.zero;
		role.transform.localRotation = Quaternion.identity;
	}
	
	/// <summary>
	/// Returns from flight to NormalRun, destroys the flyer, resets the camera and clears upTime
	/// for the next mode.
	/// </summary>
	void EndFly()
	{
		curOffY = -0.1f * curOffY;
        moveDirection.y = curOffY;
		
		Master.gameMode = GameMode.NormalRun;
		modeCtrl.canPlayRun = true;
		Destroy(flyer);
		
		upTime = 0f;
		CameraFollow.self.SetCameraAttri(1, 1);
	}
	
	/// <summary>
	/// Vertical speed highJumpSpeed - 0.5 * g * t; example 30 and 20 peak at 3 s. Landing is
	/// checked only after 1 s so the take-off frame is not taken as a landing. Past 8 s upTime
	/// stops advancing and vertical speed stays 0.
	/// </summary>
	void HighJump()
	{
		moveDirection = new Vector3(0f, 0f, speed * speedMulti());
		
		if(upTime < 8) {
			upTime += Time.deltaTime;
			float vy = highJumpSpeed - 0.5f * highJumpGravity * upTime;
			moveDirection += new Vector3(0f, vy, 0);
			if(upTime > 1f && controller.isGrounded) {
				EndHighJump();
			}
		}
			
		moveDirectionWorld = transform.TransformDirection(moveDirection);
		controller.Move(moveDirectionWorld * Time.deltaTime);
		applyNormalShift();
	}
	
	/// <summary>
	/// Clears high-jump and monkey-jump state and returns to NormalRun; StartHighJump also calls it
	/// first to reset any earlier jump.
	/// </summary>
	void EndHighJump()
	{
		isGrounded = true;
		curOffY = -0.1f * curOffY;
        moveDirection.y = curOffY;
		Master.gameMode = GameMode.NormalRun;
		
		if(isStartMonkeyJump) {
			isStartMonkeyJump = false;
			UnlockShift();
		}
		
		isHighJump = false;
		modeCtrl.isPlayHighJump = false;
		modeCtrl.StopHighJump();
		modeCtrl.playEndHighJump();
		upTime = 0f;
	}
	
	/// <summary>
	/// Adds a forward boost that fades by 0.8 * gravity per second and is clamped at 0. Example:
	/// fSpeed 40 and g 20 give vz = 40 - 16t, gone at 2.5 s.
	/// </summary>
	void MonkeyJump()
	{
		CreateAccSpark(0);
		isHighJump = true;
		
		moveDirection = new Vector3(0f, 0f, speed * speedMulti());
		
		if(upTime < 8) {
			upTime += Time.deltaTime;
			
			
			
			float vy = monkeyJumpUpSpeed - 0.5f * monkeyJumpGravity * upTime;
			float vz = Mathf.Clamp((monkeyJumpForwardSpeed - monkeyJumpGravity*0.8f*upTime),0f,1000f);
			moveDirection += new Vector3(0f, vy, 0);
			moveDirection += new Vector3(0f, 0f, vz);
			if(upTime > 1f && controller.isGrounded) {
				
				// On landing, the remaining vertical speed is reversed and damped to a tenth, and
				// forward speed returns to normal.
				vy = -0.1f * vy;
        		moveDirection.y = vy;
				moveDirection.z = speed * speedMulti();
				
				Master.gameMode = GameMode.NormalRun;
				isHighJump = false;
				
				upTime = 0;  
			}
		}
			
		moveDirectionWorld = transform.TransformDirection(moveDirection);
		controller.Move(moveDirectionWorld * Time.deltaTime);
		applyNormalShift();
	}
	
	/// <summary>
	/// Runs at speed * accSpeed until upTime reaches accTime, then restores NormalRun, the fairy
	/// state and the camera.
	/// </summary>
	void Acc()
	{
		CreateAccSpark(0);
		moveDirection = new Vector3(0f, 0f, speed * accSpeed);
		if(upTime < accTime) {
			upTime += Time.deltaTime;
		} else {
			Master.gameMode = GameMode.NormalRun;
			FairyControl.self.isFairySlide = false;
			CameraFollow.self.SetCameraAttri(1, 1);
			moveDirection = new Vector3(0f, 0f, speed * speedMulti());
		}
			
		moveDirectionWorld = transform.TransformDirection(moveDirection);
		controller.Move(moveDirectionWorld * Time.deltaTime);
		applyNormalShift();
	}
	
	
	/// <summary>
	/// Spawns an accSpark effect parented to the main camera, 30 units in front of it; yoff raises
	/// it.
	/// </summary>
	void CreateAccSpark(float yoff = 0)
	{
		GameObject o = Instantiate(accSpark, transform.position, Quaternion.identity) as GameObject;
		o.transform.parent = Camera.mainCamera.transform;
		o.transform.localPosition = new Vector3(0, -0.8f+yoff, 30);
		o.transform.localRotation = Quaternion.identity;
		
	}
	
	/// <summary>
	/// Speed factor per mode. In NormalRun it is curSpeed / speed capped at 2, for example 9 / 6
	/// gives 1.5 and 15 / 6 gives 2; Init sets curSpeed = speed, so it starts at 1.
	/// </summary>
	public float speedMulti()
	{
		if(Master.gameMode == GameMode.NormalRun) {
			return 1*Mathf.Min(2f,(curSpeed/speed));
		} else if(Master.gameMode == GameMode.SinglePlankBridge) {
			return 0.2f;
		} else if(Master.gameMode == GameMode.Fly) {
			return 2f;
		} else if(Master.gameMode == GameMode.DriveTiger) {
			return 1.5f;
		} 
		
		return 1f;
		
	}
	
	/// <summary>
	/// Handles lane changes in three steps: consume a left or right gesture, then slide curOffX
	/// towards the target lane and write the position along the lateral axis, then snap once within
	/// 0.05 of the lane.
	/// </summary>
	private void applyNormalShift(){
		
		Debug.DrawLine(transform.position + transform.up * 5, transform.up * 5 + transform.position + transform.right.normalized * 5);
		
		if(m_gestureId == Gesture.left) {
			m_gestureId = Gesture.none;
			
			if(isLockShift || isLockAction) {
				return;
			}
			
			// A wall within 10 units on the left side blocks the shift and plays the bump
			// animation only.
			if(Physics.Raycast(transform.position+transform.up*5, -transform.right, out rayHit, 10, 256)) {
				Debug.LogWarning("Bounce Back!!!");
				modeCtrl.playHitLeft();
			} else {
				if(Master.gameMode == GameMode.Fly) {
					if(flyer != null) {
						flyer.SendMessage("TurnLeft", SendMessageOptions.DontRequireReceiver);
					}
				} else {
					if(!isHighJump && !isJump && !isSlide) {
						modeCtrl.playJumpLeft();
						MusicManager.self.PlayShift();
					}
				}
				
				// Moving left from lane 0 or 1 is allowed unless the lane being entered is the one
				// set by DeletePath.
				if(curPath >= 0 && curPath - 1 != dirtPath)//-1
				{
					curPath--;
					shiftDirect = -1;
				}
				else{
					if(!isHighJump && !isJump && !isSlide)
					modeCtrl.playHitLeft();
				}
				
				doingShiftTime=4;
			}
		}
		else if(m_gestureId == Gesture.right) {
			m_gestureId = Gesture.none;
			
			if(isLockShift || isLockAction) {
				return;
			}
			if(Physics.Raycast(transform.position+transform.up, transform.right, out rayHit, 10, 256)) {
				Debug.LogWarning("Bounce Back!!!");
				modeCtrl.playHitRight();
			} else {
				if(Master.gameMode == GameMode.Fly) {
					if(flyer != null) {
						flyer.SendMessage("TurnRight", SendMessageOptions.DontRequireReceiver);
					}
				} else {
					if(!isHighJump && !isJump && !isSlide) {
						modeCtrl.playJumpRight();
						MusicManager.self.PlayShift();
					}
				}
				
				if(curPath <= 0 && curPath + 1 != dirtPath)// 1
				{
					curPath++;
					shiftDirect = 1;
				} 
				else{
					if(!isHighJump && !isJump && !isSlide)
					modeCtrl.playHitRight();
				}
				
				doingShiftTime = 4;
			}
			
		}
		
		if(shiftDirect != 0) {
			
			curOffX = Mathf.Lerp(curOffX, curPath * MaxShift, Time.deltaTime * shiftSpeed);
			
			// An obstacle closer than 2 units on the side being moved towards reverses the shift
			// back to the previous lane.
			if(Physics.Raycast(transform.position, shiftDirect * transform.right, out rayHit, 10, 256) && rayHit.distance<2)
			{
				Debug.Log("Bounce Back!!!");
				if(shiftDirect == 1) {
					modeCtrl.playHitRight();
				} else {
					modeCtrl.playHitLeft();
				}
				curPath -= shiftDirect;
				shiftDirect = -shiftDirect;
			}
			
			// The lateral world axis is the one the player is not running along. Example: running
			// along x with right = (0,0,-1) and curOffX 1 sets z to mapStartPoint.z - 1.
			if(Mathf.Abs(moveDirectionWorld.x) > speed / 2) {
				transform.position = new Vector3(transform.position.x, transform.position.y, mapStartPoint.z + curOffX * Vector3.Normalize(transform.right).z);
			} else if(Mathf.Abs(moveDirectionWorld.z) > speed / 2) {
				transform.position = new Vector3(mapStartPoint.x + curOffX * Vector3.Normalize(transform.right).x, transform.position.y, transform.position.z);
			}
			
			onPlayerShift();
			
		}
		
		// Snaps exactly onto the lane so the Lerp does not creep forever, and marks the shift
		// finished.
		if(shiftDirect != 0 && Mathf.Abs(curOffX - curPath * MaxShift) < 0.05f)
		{
			curOffX = curPath * MaxShift;
			shiftDirect = 0;
			
			if(Mathf.Abs(moveDirectionWorld.x) > speed / 2) {
				transform.position = new Vector3(transform.position.x, transform.position.y, mapStartPoint.z + curOffX * Vector3.Normalize(transform.right).z);
			} else if(Mathf.Abs(moveDirectionWorld.z) > speed / 2) {
				transform.position = new Vector3(mapStartPoint.x + curOffX * Vector3.Normalize(transform.right).x, transform.position.y, transform.position.z);
			}
		}
		fairyPos = transform.position;
	}
	
	/// <summary>
	/// Jump arc is jumpSpeed - 0.5 * gravity * t, so with the defaults 8 and 20 the rise ends at
	/// 0.8 s. Landing is accepted only after 0.5 s, so the take-off frame is not read as touching
	/// ground.
	/// </summary>
	private void applyNormalJump()
	{
		if(m_gestureId == Gesture.up) {
			if(isLockAction) {
				m_gestureId = Gesture.none;
				return;
			}
			// Starting a jump leaves the gesture set; the next frame clears it through the branch
			// below because doingJumpTime is still under 0.6.
			if(!isJump && isGrounded) {
				isSlide = false;
				FairyControl.self.isFairyJump = true;
				isJump = true;
				playerState = PlayerState.jump;
				
				doingJumpTime = 0;
				
				if(hunter.activeSelf) {
					hunterControl.DoJump();
				}
				
				MusicManager.self.PlayJump();
			}
			else{
				// After 0.6 s of a jump, an up gesture stays queued and starts the next jump as
				// soon as the player has landed.
				if(doingJumpTime < 0.6f) {
					m_gestureId = Gesture.none;
				}
			}
		}
		
		if(controller.isGrounded && doingJumpTime > 0.5f) {
			
			Debug.Log("touch ground!");
			
			isGrounded = true;
			doingJumpTime=0;
			isJump = false;
			playerState = PlayerState.normal;
			
		}
		if(isJump)
		{
			doingJumpTime += Time.deltaTime;
			
			moveDirection.y = jumpSpeed - 0.5f * gravity * doingJumpTime;
			
			isGrounded = false;
		} else {
			// Without a jump, gravity accumulates in the air, while on the ground -10 keeps the
			// controller pressed down.
			if(!controller.isGrounded){
				
				moveDirection.y -= gravity * Time.deltaTime;
				
			} else {
				moveDirection.y = -10f;
				isJump = false;
			}
		}
		
	}
	
	/// <summary>
	/// A slide lasts as long as the "Slide" animation clip. Its strong downward speed pulls the
	/// player out of a jump at once.
	/// </summary>
	private void applyNormalSlide()
	{
		if(m_gestureId == Gesture.down) {
			
			if(isLockAction) {
				m_gestureId = Gesture.none;
				return;
			}
			
			if(!isSlide) {
				isSlide = true;
				
				FairyControl.self.isFairySlide = true;
				if(isJump) {
					isJump = false;
				}
				
				doingSlideTime = 0;
				m_gestureId = Gesture.none;
				if(hunter.activeSelf) {
					hunterControl.DoSlide();
				}
			}
			else  if(doingSlideTime < 0.6f) {
				m_gestureId = Gesture.none;
			}
		}
		
		if(isSlide) {
			doingSlideTime += Time.deltaTime;
			if(doingSlideTime > modeCtrl.ani["Slide"].length) {
				isSlide = false;
			}
			
			moveDirection.y = -100f - 0.5f * gravity * doingSlideTime;
			
			if(controller.isGrounded) {
				isGrounded = true;
				doingJumpTime = 0;
			}
		}
	}
	
	/// <summary>
	/// Spline lane shift moves lanes one at a time, clamped to -1..1. The eased offset is added
	/// along right after SplineRun has placed the player on the spline this frame.
	/// </summary>
	private void applyShift(){
		if(m_gestureId == Gesture.left && !isLockShift) {
			
			if(curPath >= 0 && curPath - 1 != dirtPath)//-1
			{
				curPath -= 1;
			}
			
			if(curPath < -1) 
				curPath = -1;
			
			m_gestureId = Gesture.none;
			modeCtrl.playJumpLeft();
		}
		else if(m_gestureId == Gesture.right && !isLockShift) {
			m_gestureId = Gesture.none;
			
			if(curPath <= 0 && curPath + 1 != dirtPath)// 1
			{
				curPath += 1; 
			} 
			
			if(curPath > 1) 
				curPath = 1;
			
			modeCtrl.playJumpRight();
		}
		
		curOffX = Mathf.Lerp(curOffX, curPath * MaxShift, Time.deltaTime * shiftSpeed);
		transform.position += transform.right * curOffX;
		fairyPos = transform.position;
		
	}
	
	/// <summary>
	/// Spline jump speed is jumpSpeed - 0.3 * gravity * t and ends when it reaches 0; with 8 and 20
	/// that is after about 1.33 s.
	/// </summary>
	private void applyJump()
	{
		if(m_gestureId == Gesture.up)
		{
			if(!isJump)
			{
				FairyControl.self.isFairyJump = true;
				Debug.Log("isJump:" + isJump);
				isJump = true;
			
				doingJumpTime = 0.0f;
				m_gestureId = Gesture.none;
				
				MusicManager.self.PlayJump();
			}
		}
		
		if(isJump)
		{
			doingJumpTime += Time.deltaTime;
			
			float yJump = jumpSpeed - 0.3f * gravity * doingJumpTime;
			
			if(yJump <= 0) {
				yJump = 0;
				isJump = false;
			}
			
			transform.position += transform.up.normalized * yJump * doingJumpTime;
		}
	}
	
	/// <summary>
	/// Spline slide lowers the role model's local height for 1 s, never below 0, leaving the player
	/// root on the spline.
	/// </summary>
	private void applySlide()
	{
		if(m_gestureId == Gesture.down)
		{
			if(!isJump && !isSlide)
			{
				FairyControl.self.isFairySlide = true;
				isSlide = true;
				doingSlideTime = 0.0f;
				m_gestureId = Gesture.none;
			}
		}
		
		if(isSlide)
		{
			
			doingSlideTime += Time.deltaTime;
			
			if(doingSlideTime > 1) {
				isSlide = false;
			}
			float yForce = role.gameObject.transform.localPosition.y - 0.5f * gravity * doingSlideTime * doingSlideTime;
			if(yForce <= 0) {
				yForce = 0;
			}
			
			role.gameObject.transform.localPosition = new Vector3(0, yForce, 0);
		}
	}
	
	/// <summary>
	/// Picks the animation: special modes take priority, then jump, slide, high jump and monkey
	/// hang, with running as the fallback.
	/// </summary>
	void applyAnimation()
	{
		if(Master.gameMode == GameMode.DriveTiger) {
			modeCtrl.PlayDriveTiger();
			return;
		}
		if(Master.gameMode == GameMode.SinglePlankBridge) {
			modeCtrl.playSlowWalk();
		} else if(Master.gameMode == GameMode.Acc) {
			modeCtrl.ani.Play("Acc");
		} else if(Master.gameMode == GameMode.Titan) {
			modeCtrl.ani["Titan"].speed = 1f;
			modeCtrl.ani.Play("Titan");
		} else if(Master.gameMode == GameMode.MonkeyJump) {
			modeCtrl.PlayJumpInSky();
		} else if(Master.gameMode == GameMode.Fly) {
			modeCtrl.playFly();
		} else if(isJump) {
			modeCtrl.playJump();
		} else if(isSlide) {
			modeCtrl.playSlide();
		} else if(isHighJump) {
			modeCtrl.playHighJump();
		} else if(isStartMonkeyJump) {
			modeCtrl.ani["MonkeyHang"].speed = 2;
			modeCtrl.ani.Play("MonkeyHang");
		} else {
			modeCtrl.playRun();
		}
		
	}
	
	/// <summary>
	/// Passing false or null leaves spline mode. When flying, the current height above the spline
	/// start is kept as the fly offset.
	/// </summary>
	public void SetSplineController(bool _isSpline, SplineController _splineControl = null)
	{
		isSpline = _isSpline;
		splineCtrl = _splineControl;
		if(splineCtrl != null) {
			splineCtrl.Setup(false);
			if(Master.gameMode == GameMode.Fly) {
				splineFlyOffY = tr.position.y - splineCtrl.GetComponent<SplineController>().getPointAtTime(0).y;
			}
		}
		splineTime = 0;
		
	}
	
	/// <summary>
	/// Sets the map anchor and places the player on its current lane from it; only the x coordinate
	/// is changed here.
	/// </summary>
	public void AdjustPlayerPos(Vector3 pos)
	{
		mapStartPoint = pos;
		transform.position = new Vector3(
			(pos + MaxShift * curPath * Vector3.Normalize(transform.right)).x,
			transform.position.y,
			transform.position.z
		);
	}
	
	public void SetGestureId(Gesture _gesture)
	{
		m_gestureId = _gesture;
	}
	
	public Gesture GetGestureId()
	{
		return m_gestureId;
	}
	
	/// <summary>
	/// Sets up flight. The monkey king gets flyerPrefab2, type 1 gets flyerPrefab and types 2 and 3
	/// get flyerPrefab3. The role is then reparented to a named bone of the flyer, and 1 s of
	/// invincibility covers the take-off.
	/// </summary>
	public void StartFly(float speed, float gravity, float time, int type = 1)
	{
		flyType = type;
		flyState = FlyState.Up;
		flySpeed = speed;
		flyGravity = gravity;
		flyTime = time;
		upTime = 0;
		isSlide = isJump = isHighJump = false;
		Master.gameMode = GameMode.Fly;
		
		if(RoleManager.self.isMonkeyKing()) {
			flyer = (GameObject)Instantiate(flyerPrefab2, Vector3.zero, Quaternion.identity);
		} else if(type == 1){
			
			flyer = (GameObject)Instantiate(flyerPrefab, Vector3.zero, Quaternion.identity);
		} else if(type == 3 || type == 2) {
			flyer = (GameObject)Instantiate(flyerPrefab3, Vector3.zero, Quaternion.identity);
		}
		
		flyer.transform.parent = tr;
		flyer.transform.localPosition = Vector3.zero;
		flyer.transform.localRotation = Quaternion.identity;
		
		if(RoleManager.self.isMonkeyKing()) {
			role.transform.parent = flyer.transform.FindChild("yun_01");
			role.transform.localPosition = new Vector3(-11.85f, 0.42f, 5.33f);
		} else {
			if(type == 1) {
				role.transform.parent = FindChildRecursively(flyer.transform, "bashou001");
			} else {
				role.transform.parent = FindChildRecursively(flyer.transform, "bashou");
			}
			
			role.transform.localPosition = Vector3.zero;
		}
		
		SetInvincible(1);
	}
	
	/// <summary>
	/// Stores the previous mode, resets any earlier high jump, then starts a new arc from upTime 0.
	/// </summary>
	public void StartHighJump(float speed, float gravity)
	{
		Master.preGameMode = Master.gameMode;
		EndHighJump();
		
		modeCtrl.ani.Stop();
		highJumpSpeed = speed;
		highJumpGravity = gravity;
		upTime = 0;
		isSlide = false;
		isHighJump = true;
		Master.gameMode = GameMode.HighJump;
		modeCtrl.playHighJump();
	}
	
	/// <summary>
	/// Enters MonkeyJump with its forward, upward and gravity values; isHighJump is set by
	/// MonkeyJump on the next frame.
	/// </summary>
	public void StartMonkeyJump(float fSpeed, float uSpeed, float gravity)
	{
		Master.gameMode = GameMode.MonkeyJump;
		monkeyJumpForwardSpeed = fSpeed;
		monkeyJumpUpSpeed = uSpeed;

		monkeyJumpGravity = gravity;
		
		modeCtrl.playHighJump();
		
		upTime=0;
		isJump = false;
	}
	
	/// <summary>
	/// Speeds up by the factor speed for time seconds; Acc restores the normal state afterwards.
	/// </summary>
	public void StartAcc(float speed, float time)
	{
		Master.gameMode = GameMode.Acc;
		FairyControl.self.isFairySlide = true;
		accSpeed = speed;
		accTime = time;
		upTime = 0;
		isJump = false;
		CameraFollow.self.SetCameraAttri(1.5f, 1);
	}
	
	public void StartTitan()
	{
		StartCoroutine("GrowUp");
	}
	
	/// <summary>
	/// Switches to Titan, plays the GrowUp animation, then pulls the camera back after the clip
	/// length.
	/// </summary>
	private IEnumerator GrowUp()
	{
		Master.gameMode = GameMode.Titan;
		
		speed = 80;
		animation.Play("GrowUp");
		yield return new WaitForSeconds(animation["GrowUp"].length);
		
		Camera.mainCamera.GetComponent<CameraFollow>().SetDistance(90);
		Camera.mainCamera.GetComponent<CameraFollow>().SetHeight(20);
		
	}
	
	/// <summary>
	/// Ignored while already dead or invincible. Otherwise it zeroes lives, sets the Die state,
	/// releases the flyer and starts PlayDieAnim. A head-on death outside the guide and boss fights
	/// also brings in the hunter.
	/// </summary>
	public void SetDead( DeadMode _deadMode = DeadMode.Hithead)
	{
		if(Master.gameState != GameState.Die && !invincible) {
			
			life = 0;
			
			Debug.LogWarning("Set Dead!!!!!!!!!!!!");
			
			Master.gameState = GameState.Die;
			deadMode = _deadMode;
			
			MusicManager.self.PauseBackMusic();
			PropManager.self.DisableAll();

			if(flyer != null) {
				DispatchFlyer();
				Destroy(flyer);
			}
			
			if(PlayerData.self.isGuide) {
				GuideUI.self.Hide();
			}
			
			StartCoroutine("PlayDieAnim", deadMode);
			
			PlayerData.self.AddDeadNum();
			
			if(!PlayerData.self.isGuide && deadMode == DeadMode.Hithead && Master.gameMode != GameMode.BossFly) {
				hunter.SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// After 2 s the revive options are tried in order: guide death above minHeight, one fairy
	/// revive, one revive for roles 6 and 7. If none applies, it shows the revive panel when
	/// singleSurvivalCount is 30 or less, and otherwise the score panel.
	/// </summary>
	private IEnumerator PlayDieAnim(DeadMode deadMode)
	{
		deadNum++;
		MusicManager.self.PlayDead(deadMode);
		modeCtrl.playDie(deadMode);
		yield return new WaitForSeconds(2f);
		
		if(PlayerData.self.isGuide) {
			if(tr.position.y > minHeight) {
				self.SurrectionPlayer();
				yield break;
			}
		}
		if(FairyManager.self.isSurrection && petReviveNum == 0) {
			self.SurrectionPlayer();
			petReviveNum++;
		} else {
			if(RoleManager.self.roleId == 6 || RoleManager.self.roleId == 7) {
				if(roleReviveNum == 0) {
					self.SurrectionPlayer();
					roleReviveNum++;
					yield break;
				}
			}
			
			UIManager.self.ShowPanel(UIManager.self.GameRunUI, false);
			if(PlayerData.self.singleSurvivalCount <= 30) {
				UIManager.self.ShowPanel(UIManager.self.RescurrectionUI, true);
			}
			else {
				UIManager.self.ShowPanel(UIManager.self.ScoreCountUI, true);
			}
		}
	}
	
	/// <summary>
	/// Replaces any remaining invincibility rather than adding to it: 5 s followed at once by 3 s
	/// leaves 3 s.
	/// </summary>
	public void SetInvincible(float time)
	{
		invincible = true;
		invincibleTime = time;
	}
	
	/// <summary>
	/// Outside the tiger ride, a trip brings the hunter onto the screen.
	/// </summary>
	public void TripByObstacle()
	{
		if(Master.gameMode != GameMode.DriveTiger) {
			hunter.SetActive(true);
			hunterControl.SetState(HunterState.IntoScreen);
		}
	}
	
	/// <summary>
	/// Revives the player. It clears locks, the barred lane and action flags, and restores lives to
	/// the role's count. The player is then put at the guide checkpoint, or at the start of the
	/// current map reset by toggling it off and on. Boss fights keep the current position.
	/// </summary>
	public void SurrectionPlayer()
	{
		PlayerData.self.susuivalCount++;
		
		UnlockShift();
		UnLockAction();
		UnDeletePath();

		hunter.gameObject.SetActive(false);
		
		isJump = isSlide = false;
		isGrounded = true;
		doingJumpTime = 0;
		doingSlideTime = 0;
		Master.gameState = GameState.Resume;
		
		Master.preGameMode = Master.gameMode;
		Master.gameMode = GameMode.NormalRun;
		
		life = RoleManager.self.CurLifes[RoleManager.self.roleId];
		
		curPath = 0;
		curOffX = 0;
		
		m_gestureId = Gesture.none;
		
		if(PlayerData.self.isGuide) {
			curPath = surrectionPath;
			tr.rotation = Quaternion.identity;
			tr.position = surrectionPoint;
		} else if(Master.preGameMode != GameMode.BossFly) {
			MapManager.self.curMap.SetActiveRecursively(false);
			MapManager.self.curMap.SetActiveRecursively(true);
			MapManager.self.curMap.SendMessage("ShowCoins");
			Transform startPoint = MapManager.self.curMap.GetComponent<MapNode>().StartPoint;
			
			tr.rotation = startPoint.rotation;
			// Places the player 50 units past the map start and 2 units up.
			tr.position = startPoint.position + tr.forward * 50 + tr.up * 2;
			mapStartPoint = startPoint.position;
			
		}

		
		SetSplineController(false);
		
		modeCtrl.playNormalRun();
		
		if(!PlayerData.self.isGuide) {
			SetInvincible(3);
		}
		
		GameManager.self.ResumeGame();
		CameraFollow.self.Init();
		CameraFollow.self.SetCameraAttri(1, 1);
	}
	
	public void MoveLeft()
	{
		SetGestureId(Gesture.left);
	}
	
	public void MoveRight()
	{
		SetGestureId(Gesture.right);
	}
	
	/// <summary>
	/// Blocks lane changes until UnlockShift; jump and slide stay available.
	/// </summary>
	public void LockShift(int path = 0)
	{
		isLockShift = true;
	}
	
	public void LockAction()
	{
		isLockAction = true;
	}
	
	public void UnLockAction()
	{
		isLockAction = false;
	}
	
	/// <summary>
	/// Bars entry into the given lane until UnDeletePath restores -2.
	/// </summary>
	public void DeletePath(int path)
	{
		dirtPath = path;
	}
	
	public void UnDeletePath()
	{
		dirtPath = -2;
	}
	
	public void UnlockShift()
	{
		isLockShift = false;
	}
	
	/// <summary>
	/// Counts how often an obstacle id was avoided; the Hashtable stores the counts as boxed ints.
	/// </summary>
	public void AvoidObstacles(int id)
	{
		if(avoidObstacles.ContainsKey(id)) {
			avoidObstacles[id] = (int)avoidObstacles[id] + 1;
		} else {
			avoidObstacles.Add(id, 1);
		}
		Debug.Log(avoidObstacles);
	}
	
	public int GetAvoidObstacle(int id)
	{
		if(avoidObstacles.ContainsKey(id)) {
			return (int)avoidObstacles[id];
		}
		return 0;
	}
	
	/// <summary>
	/// Counts how often an item id was reached, in the same way as AvoidObstacles.
	/// </summary>
	public void ReachItems(int id)
	{
		if(reachItems.ContainsKey(id)) {
			reachItems[id] = (int)reachItems[id] + 1;
		} else {
			reachItems.Add(id, 1);
		}
		
		Debug.Log(reachItems);
	}
	
	public int GetReachItem(int id)
	{
		if(reachItems.ContainsKey(id)) {
			return (int)reachItems[id];
		}
		return 0;
	}
	
	public void KickObject()
	{
		modeCtrl.PlayKick();
	}
	
	/// <summary>
	/// Spawns the award effect above the player, further ahead when flying, and keeps it attached
	/// to the player.
	/// </summary>
	public void createAwardSpard()
	{
		Vector3 playerPos;
		
		if(Master.gameMode == GameMode.Fly) {
			playerPos = transform.position + transform.forward * 10 + transform.up * 4.8f;
		} else {
			playerPos = transform.position + transform.forward * 1 + transform.up * 5.8f;
		}
		
		GameObject obj = (GameObject)Instantiate(awardSpark, playerPos, Quaternion.identity);
		obj.transform.parent = this.transform;
		obj.transform.localRotation = Quaternion.identity;
	}
	
	
	public void StartMagnet()
	{
		PropManager.self.StartMagnet();
		GameRunUI.self.ShowPropProgress(PropType.Magnet);
	}
	
	/// <summary>
	/// Destroys only the magnet object held here, if present.
	/// </summary>
	public void StopMagnet()
	{
		Debug.LogWarning("StopMagnet:"+magnetObject);
		if(magnetObject) {
			Destroy(magnetObject);
		}
		
	}
	
	
	/// <summary>
	/// Depth-first search that tests each child's name before searching inside that child; returns
	/// null when no match exists.
	/// </summary>
	public Transform FindChildRecursively(Transform tr, string name)
	{
		for(int i = 0; i < tr.childCount; i ++) {
			if(tr.GetChild(i).name == name) {
				return tr.GetChild(i);
			}
			Transform _tr = FindChildRecursively(tr.GetChild(i), name);
			if(_tr != null) {
				return _tr;
			}

		}
		return null;
	}
	
	public void CreatMushSpark()
	{
		if(mushSpark != null) {
			GameObject obj = (GameObject)Instantiate(mushSpark, transform.position + transform.up * 5.8f, Quaternion.identity);
			obj.transform.parent = transform;
		}
	}
	
	/// <summary>
	/// Enters a boss fight once, ending any flight first so the role is back on the player.
	/// </summary>
	public void StartBoss(int type)
	{
		if(Master.gameMode != GameMode.BossFly) {
			if(Master.gameMode == GameMode.Fly) {
				EndFly();
			}
			Master.gameMode = GameMode.BossFly;
			BossManager.self.StartBoss((BossType)type);
		}
	}
	
	/// <summary>
	/// Spawns the tiger under the player and mounts the role on its "Bip001 Head" bone; a second
	/// call while riding does nothing.
	/// </summary>
	public void StartTigerDrive()
	{
		if(Master.gameMode != GameMode.DriveTiger) {
			isSlide = isJump = isHighJump = false;
			Master.gameMode = GameMode.DriveTiger;
			FairyControl.self.isDrivingTiger = true;
			tigerDrive = (GameObject)Instantiate(TigerPrefab, Vector3.zero, Quaternion.identity);
			tigerDrive.transform.parent = tr;
			tigerDrive.transform.localPosition = Vector3.zero;
			tigerDrive.transform.localRotation = Quaternion.identity;
			
			
			role.transform.parent = FindChildRecursively(tigerDrive.transform, "Bip001 Head");
			role.transform.localPosition = Vector3.zero;
		}
	}
	
	/// <summary>
	/// Puts the role back on the player root, destroys the tiger and resets the camera and action
	/// flags.
	/// </summary>
	public void EndDriverTiger()
	{
		Master.gameMode = GameMode.NormalRun;
		FairyControl.self.isDrivingTiger = false;
		
		role.transform.parent = tr;
		role.transform.localPosition = Vector3.zero;
		role.transform.localRotation = Quaternion.identity;
		
		if(tigerDrive) {
			Destroy(tigerDrive);
		}
		
		CameraFollow.self.SetCameraAttri(1, 1);
		
		isSlide = isJump = false;
		isGrounded = true;
	}
	
	void OnCollisionEnter(Collision collision)
	{
		Debug.LogWarning(collision.gameObject.tag);
	}
	/// <summary>
	/// Spawns the collision smoke in front of the main camera as a child of it.
	/// </summary>
	public void CreateCollisionSmoke()
	{
		GameObject o = Instantiate(CollisionSmoke) as GameObject;
		o.transform.parent = Camera.mainCamera.transform;
		o.transform.localPosition = new Vector3(0, 0.1447563f, 2.708374f);
		o.transform.localRotation = Quaternion.identity;
	}
	
	
	/// <summary>
	/// Reading decodes playCoinReg and refreshes the plain coin field; writing sets both.
	/// </summary>
	public int PlayCoin{
		get {
			coin = int.Parse(MD5Code.Decode(playCoinReg));
			return coin;
		}
		set {
			coin = value;
			playCoinReg = MD5Code.Encode(value.ToString());
		}
	}
	
	public float Score {
		get {
			score = float.Parse(MD5Code.Decode(scoreReg));
			return score;
		}
		set {
			score = value;
			scoreReg = MD5Code.Encode(value.ToString());
		}
	}
	
	public float Distance {
		get {
			distance = float.Parse(MD5Code.Decode(distanceReg));
			return distance;
		}
		set {
			distance = value;
			distanceReg = MD5Code.Encode(value.ToString());
		}
	}
	
	/// <summary>
	/// Changes only the encoded string; the plain coin field catches up on the next PlayCoin read.
	/// </summary>
	public void AddCoin(int _value){
		playCoinReg = MD5Code.Encode((int.Parse(MD5Code.Decode(playCoinReg)) + _value).ToString());
	}
	
	public void AddScore(int _value){
		scoreReg = MD5Code.Encode((float.Parse(MD5Code.Decode(scoreReg)) + _value).ToString());
	}
	
	/// <summary>
	/// Routes controller hits by tag. Most deadly tags first use up a helmet, then cost a life
	/// while more than one remains, and only then call SetDead.
	/// </summary>
	void OnControllerColliderHit( ControllerColliderHit hit ) {
		Rigidbody body = hit.collider.attachedRigidbody;
		
		if(hit.gameObject.CompareTag("Dead")) {
			if(hit.gameObject.name == "DeadFall") {
				StopPlayerBlink();
				SetDead(DeadMode.Falloff);
			}
		} else if(hit.gameObject.CompareTag("Dead_zhuangtou")) {
			
			// On the tiger, the obstacle is kicked away instead of hurting: the hit object itself
			// when its parent is a map node, otherwise its parent.
			if(Master.gameMode == GameMode.DriveTiger) {
				if(hit.gameObject.transform.parent.GetComponent<MapNode>() != null) {
					hit.gameObject.AddComponent<KickFlyaway>();
				}
				else {
					hit.gameObject.transform.parent.gameObject.AddComponent<KickFlyaway>();
				}

			} else if(PropManager.self.isHelmet || FairyManager.self.isFairyHelmet) {
				PropManager.self.DestroyHelmet();
				CreateCollisionSmoke();
			
				if(hit.gameObject.transform.parent.GetComponent<MapNode>() != null) {
					hit.gameObject.SetActiveRecursively(false);
				}
				else {
					hit.gameObject.transform.parent.gameObject.SetActiveRecursively(false);
				}
			} else if(life > 1) {
				DoHurt();
			} else {
				SetDead();
			}
		} else if(hit.gameObject.CompareTag("Dead_bomb")) {
			if(PropManager.self.isHelmet || FairyManager.self.isFairyHelmet) {
				PropManager.self.DestroyHelmet();
				CreateCollisionSmoke();
			
				Destroy(hit.gameObject);
			} else if(life > 1) {
				DoHurt();
			} else {
				Instantiate(bombSpark, hit.gameObject.transform.position + hit.gameObject.transform.up * 5, Quaternion.identity);
				SetDead();
				Destroy(hit.gameObject);
			}
			
		} else if(hit.gameObject.CompareTag("Dead_river")) {
			SetDead(DeadMode.River);
		} else if(hit.gameObject.CompareTag("Dead_jiazi")) {
			if(PropManager.self.isHelmet || FairyManager.self.isFairyHelmet) {
				PropManager.self.DestroyHelmet();
				CreateCollisionSmoke();
				hit.gameObject.SetActiveRecursively(false);
			}  else if(life > 1) {
				DoHurt();
			} else {
				if(hit.gameObject.animation["Active"] != null) {
					hit.gameObject.animation.Play("Active");
				}
				
				SetDead(DeadMode.Jiazi);
			}
			

			
		} else if(hit.gameObject.CompareTag("Dead_dishu")) {
			if(PropManager.self.isHelmet || FairyManager.self.isFairyHelmet) {
				PropManager.self.DestroyHelmet();
				CreateCollisionSmoke();
				hit.gameObject.SetActiveRecursively(false);
			}  else if(!isJump && life > 1) {
				DoHurt();
			} else if(!isJump) {
				
				SetDead(DeadMode.Dishu);
				
			}
			
		} else if(hit.gameObject.CompareTag("HighJump")) {
			hit.gameObject.GetComponent<HighJumpItem>().DoAction();
		}
	}
	
	/// <summary>
	/// Xiahua obstacles are passed by sliding. Titan mode knocks their parent away with a force of
	/// 30 times the current velocity.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		
		if(other.gameObject.CompareTag("Dead_xiahua")) {
			if(Master.gameMode == GameMode.Titan) {
				Rigidbody rb = other.transform.parent.gameObject.AddComponent<Rigidbody>();
				rb.AddForce(controller.velocity*30);
			}
			else if(!isSlide && life > 1) {
				DoHurt();
			} else if(!isSlide) {
				SetDead(DeadMode.Hithead);
			}
			
		}
	}
	
	/// <summary>
	/// Costs one stored life and gives 1 s of invincibility, which blocks SetDead for that time.
	/// </summary>
	private void DoHurt(){
		
		MusicManager.self.PlayerRoleHurt();
		life--;
		SetInvincible(1);
		
		GameRunUI.self.onHurt();
	}
	
	public enum MoveDirection
	{
		PositiveZ,
		NegativeZ,
		PositiveX,
		NegativeX,
	}
	public MoveDirection moveDir;
	
	/// <summary>
	/// Classifies the world-space run direction, checking z before x. If no axis exceeds half of
	/// speed, moveDir keeps its last value.
	/// </summary>
	public Vector3 GetTargetPos()
	{
		if(moveDirectionWorld.z > speed / 2) {
			moveDir = MoveDirection.PositiveZ;
		} else if(moveDirectionWorld.z < -speed / 2) {
			moveDir = MoveDirection.NegativeZ;
		} else if(moveDirectionWorld.x > speed / 2) {
			moveDir = MoveDirection.PositiveX;
		} else if(moveDirectionWorld.x < -speed / 2) {
			moveDir = MoveDirection.NegativeX;
		}
		return transform.position;
	}
	
	/// <summary>
	/// Tells the fairy about a lane shift when a fairy exists.
	/// </summary>
	void onPlayerShift()
	{
		if(FairyControl.self != null) {
			FairyControl.self.onPlayerShift();
		}
		
	}
	
}
