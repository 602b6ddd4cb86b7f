/*
 * Drives the runner each frame through a CharacterController. NormalRun builds a local velocity in
 * moveDirection and lets the jump, slide, animation and wall-shift steps edit it. It then converts
 * that velocity to world space and moves the controller. Input arrives as a pending Gesture in
 * m_gestureId that the jump and slide steps consume, and timers such as doingJumpTime, jumpTime
 * and downLastTime carry state between frames. Trigger boxes set turn and revive markers, and
 * calcMotion calls SetDie when forward progress stops.
 */
using UnityEngine;
using System.Collections;

public class PlayerCtrl : MonoBehaviour {
    public enum LeanWall {
        none = 0,
        left,
        right
    }
    
    public GameObject normal;
    public GameObject[] Roles;
    

    [HideInInspector]
    public static PlayerCtrl self;

    Transform tr;

    /// <summary>
    /// Fetched in Init, which Start calls before the first Update; NormalRun reads isGrounded and
    /// calls Move on it every frame.
    /// </summary>
    CharacterController controller;
    /// <summary>
    /// Taken from the active role model; the jump, slide and animation steps call it every frame,
    /// so InitRole or SetPlayerAni must have set it first.
    /// </summary>
    ModelControl modelControl;
    [HideInInspector]
    public AudioClip[] coinTrigger;
    public int coinSoundNum;
    int curCoinSoundIndex;
    float preCoinTime;
    public float minPitch;

    public bool isSpline;
    public float splineTime;
    float offsetX;
    Vector3 prePos;

    float playTime;

    //导航器
    Vector3 naviPos;
    Vector3 naviPrePos;
    Vector3 naviLookPoint;

    //方向与位置
    Vector3 m_forwardDirection;
    float naviShift;
    Quaternion m_targetRot;

    //跳
    float naviJumpHeight;

    /// <summary>
    /// True from takeoff until NormalRun sees the controller grounded again.
    /// </summary>
    bool doingJump = false;
    /// <summary>
    /// Seconds since takeoff; it drives the height curve and the 0.8 s window in which repeated
    /// gestures are dropped.
    /// </summary>
    float jumpTime = 0;
    //滑
    float downLastTime = 0;
    public float slowdownTime;
    float height = 86959;
    float flyShift_X;
    float flyShift_Y;
    float distance;

    /// <summary>
    /// Set after each Move from side collisions and read by applyShift on the following frame.
    /// </summary>
    LeanWall leanWall = LeanWall.none;

    public bool useGravity = true;
    /// <summary>
    /// Per-second velocity in the player's local space: z forward, y vertical, x sideways.
    /// </summary>
    Vector3 moveDirection = Vector3.forward;

    //玩家运行状态参数
    public float m_moveSpeed = 20f; //玩家移动速度
    public float m_swimSpeed = 10;
    public float MaxMultiSpeed = 1.5f;
    float m_accelerationSpeed = 1f; //加速度
    bool canRun = true;
    float rotatFrams = 1f;
    Vector3 motion;
    float naviTime = 0.5f;
    float naviAcceleration = 0.2f;
    float accelerationLastTime = 0;
    float m_shiftSpeed = 70f;
    float naviMaxShift = 2f;
    float m_rotationSpeed = 15f;  //旋转速度
    //玩家相关参数
    float normalLookHeight;
    public float jumpSpeed = 12f;
    public float jumpGravity = -25f;//重力
    public Transform m_headTransform;
    bool naviCanJump = true;
    //临界值
    float angleValue = 0.6f;//判断滑动角度
    float length = 10f;//判断滑动的长度
    int curPath;
    Gesture m_gestureId;

    /// <summary>
    /// Jump buffer: an up gesture sets it to 0.1 s, and a jump starts only if the controller is
    /// grounded while it is still positive.
    /// </summary>
    float doingJumpTime;
    int turnDirection;
    bool canTurn = false;
    TurnType turnType = TurnType.none;
    float turnDelayTime;
    Transform turnTrans;
    bool doingTurn;
    Transform reviveTrans;
    PlayerState m_playerState;
    public bool invincible;
    public float pitchOffset = 0.1f;
    public float maxPitch = 2f;
    Vector3 preLocation;
    int cantMoveCount;
    bool beforeTurn;
    public GameObject awardSpark;
    
    #region mono
    void Start() {
        coinSoundNum = coinTrigger.Length;
        self = this;
        Init();
    }
    
    public void Init() {
        InitRole();

        playTime = 1f;
        tr = transform;

        m_gestureId = Gesture.none;
        doingJumpTime = -1;
        jumpTime = 0;
        doingJump = false;
        downLastTime = 0;
        beforeTurn = false;
        useGravity = true;
        turnType = TurnType.none;
        
        m_playerState = PlayerState.normal;
        controller = GetComponent<CharacterController>();
        Debug.Log("controller:" + controller);
                

        SetForwardDirection(tr.forward);

        ShowPlayer();
    }

    public void InitRole() {
        // The first entry of Roles is the model shown after Init, so Roles must not be empty.
        normal = Roles[0];
        normal.SetActive(true);
        modelControl = normal.GetComponent<ModelControl>();
    }

    void LateUpdate() {
    }

    public void PlayCoinTrigger() {

        AudioClip _clip = coinTrigger[0];
        // Each coin raises the pitch by pitchOffset and wraps to minPitch once it passes maxPitch;
        // with pitch 1, offset 0.1 and max 2, about ten quick coins climb to 2 and the next one
        // wraps.
        audio.pitch += pitchOffset;
        if (audio.pitch > maxPitch) {
            audio.pitch = minPitch;
        }
        audio.PlayOneShot(_clip);
        preCoinTime = Time.time;
    }

    public void UpdateCoinSound() {
        // After 0.4 s with no coin the pitch returns to 1, so the next streak starts low; this
        // only happens when a caller polls it.
        if (Time.time - preCoinTime > .4f) {
            curCoinSoundIndex = 0;
            audio.pitch = 1;
        }
    }

    void Update() {
        NormalRun();
    }
    
    void SplineRun() {
        // The checks keep curPath between -1 and 1: at -1, A fails the curPath >= 0 test, and at
        // 1, D fails the curPath <= 0 test.
        if (Input.GetKeyDown(KeyCode.A)) {
            if (curPath >= 0) {
                curPath--;
            }
        } else if (Input.GetKeyDown(KeyCode.D) && curPath <= 0) {
            curPath++;
        }
        splineTime += Time.deltaTime;

        Debug.Log("splineTime:" + splineTime);
    }

    void NormalRun() {
        // With m_moveSpeed 20 and playTime 1.25, forward speed is 25 units per second.
        moveDirection.z = m_moveSpeed * getMultiSpeed();

        // The multiplier grows 0.002 per second inside 1..MaxMultiSpeed, so reaching the default
        // cap of 1.5 takes 250 seconds.
        playTime += Time.deltaTime * 0.002f;
        playTime = Mathf.Clamp(playTime, 1, MaxMultiSpeed);

        // Jump.
        if (controller.isGrounded) {
            doingJump = false;
            doingJumpTime = 0;

            normalLookHeight = m_headTransform.position.y;
            moveDirection.y = 0;
        }
        // Jump and slide consume the pending gesture before applyAnimation picks a clip from the
        // resulting timers.
        applyJump();
        applyDown();
        applyAnimation();
        
        applyTurn();
        applyShift();
        motion = tr.TransformDirection(moveDirection) * Time.deltaTime;

        if (canRun) {
            // calcMotion runs before Move, so it measures the previous frame's movement.
            calcMotion();
            CollisionFlags collisionFlags = controller.Move(motion);
            leanWall = LeanWall.none;
            // A side hit marks the wall on the side being shifted toward; an x of 0 counts as
            // left.
            if ((collisionFlags & CollisionFlags.CollidedSides) != 0) {
                leanWall = moveDirection.x > 0 ? LeanWall.right : LeanWall.left;
            }
            
        }
    }

    void applyGravity() {
        if (!controller.isGrounded) {
            moveDirection.y += jumpGravity * Time.deltaTime;
        }
    }

    void applyShift() {
        // Against a wall, sideways speed toward it is capped at 0.5: on the left, x below -0.5
        // becomes -0.5, and on the right, any positive x becomes 0.5.
        switch(leanWall) {
        case LeanWall.left:
            moveDirection.x = Mathf.Clamp(moveDirection.x, -0.5f, m_shiftSpeed);
            break;
        case LeanWall.right:
            moveDirection.x = moveDirection.x > 0 ? 0.5f : moveDirection.x;
            break;
        }
    }

    void applyJump() {
        // An up gesture in the first 0.8 s of a jump is discarded. Later in the air it stays
        // pending and becomes a jump on the landing frame.
        if(m_gestureId == Gesture.up ) {
            if(doingJump) {
                if(jumpTime < 0.8f) {
                    m_gestureId = Gesture.none;
                }
            }
            else {
                print("doing jump m_gestureId = Gesture.up");
                doingJumpTime = 0.1f;
            }
        }
        // A down gesture early in a jump is dropped here before applyDown can start a slide.
        if(m_gestureId == Gesture.down && jumpTime < 0.8f && doingJump == true) { 
            m_gestureId = Gesture.none;
        }
        //跳跃
        if(controller.isGrounded && doingJumpTime > 0) {
            moveDirection.y = jumpSpeed;
            m_gestureId = Gesture.none;
            print("set m_gestureId Gesture.none");
            doingJumpTime = -1;
            jumpTime = 0;

            modelControl.StopJump();
            modelControl.JumpSound();
            doingJump = true;
            downLastTime = -1;
        }
        if (doingJumpTime > 0) {
            doingJumpTime -= Time.deltaTime;
        }

        // Speed comes from a closed form rather than accumulation: with 12 and -25 it reaches 0 at
        // 0.48 s and is -8 at 0.8 s.
        if (doingJump) {
            jumpTime += Time.deltaTime;
            moveDirection.y = jumpSpeed + jumpGravity * jumpTime ;
        }
        else if (!controller.isGrounded && useGravity) {
            moveDirection.y += jumpGravity * Time.deltaTime;
        }
        else {
            moveDirection.y = 0f;
        }
    }

    public void forceDoJump() {
        m_gestureId = Gesture.up;
    }

    public void forceDoSlide() {
        m_gestureId = Gesture.down;
    }

    void applyDown() {
        // The gesture is consumed either way, and it starts a 0.8 s slide only when none is
        // running, so repeated gestures do not extend a slide.
        if(m_gestureId == Gesture.down) {
            if(downLastTime <= 0) {
                m_gestureId = Gesture.none;
                downLastTime = 0.8f;
                modelControl.playSlide();
            }
            else {
                m_gestureId = Gesture.none;
            }
        }
    }

    Vector2 touchBegin = Vector2.zero; //2/1 用于记录用户触屏时起始点位置

    

    void applyTurn() {
    }
    #endregion
    IEnumerator ChangeTurnState() {
        yield return new WaitForSeconds(0.02f);
        doingTurn = false;

    }

    void applyAnimation() {
        // One clip per frame by priority: slide, then jump, then the before_turn warning, then
        // run; the slide timer only counts down here.
        if(downLastTime > 0)
            downLastTime -= Time.deltaTime;
        else if (doingJump)
            modelControl.playJump();
        else if(beforeTurn) {
            if(turnDirection == -1)
                modelControl.playTurnLeft();
            else if(turnDirection == 1)
                modelControl.playTurnRight();
        } else
            modelControl.playRun();
    }

    public bool IsSlide() {
        if(downLastTime > 0)
            return true;
        return false;
    }

    public void SetGestureId(Gesture _gesture) {
    }

    void ContinueGuideGame() {
    }

    float GetHeight(Vector3 v) {
        // Returns the gap to ground within 15 units; 0 is also the result when nothing is hit.
        Ray _ray = new Ray(v, Vector3.down);
        RaycastHit _hit;
        if (Physics.Raycast(_ray, out _hit, 15f))
            return v.y - _hit.point.y;
        return 0f;
    }

    public void SetForwardDirection(Vector3 forward) {
        m_forwardDirection = forward;
    }

    /// <summary>
    /// 判断飞行的进度
    /// </summary>
    /// <returns></returns>
    public float getFlyHeightPercent() {
        // The remaining fraction of height: 1 at distance 0, 0 when distance equals height, and
        // negative past that.
        float _hei = height - distance;
        float per = _hei/ height;
        return per;
    }

    public string getFlyHeight()
    {
        // Whole units left, truncated; when nothing is left the result is an empty string rather
        // than "0".
        float _hei = height - distance;
        if (_hei > 0)
           return (((int)_hei) + "");
        else
           return string.Empty;
    }

    public void SetSplineEnd() {
    }

    public void SetSplineStart(Transform tar) {
    }

    public float getMultiSpeed() {
        return playTime;
    }

    public void SetMustTurn() {
        Debug.LogWarning("set must turn");
    }

    void calcMotion() {
        // In the normal state only, three consecutive frames with under 0.1 forward units
        // (backward included) call SetDie; at 20 units per second and 60 fps a frame covers about
        // 0.33 units.
        if(m_playerState != PlayerState.normal) {
            return;
        }
        Vector3 _dis = tr.position - preLocation;
        preLocation = tr.position;
        float _forwardDis = Vector3.Dot(tr.forward, _dis);
        if(_forwardDis < 0.1f) {
            cantMoveCount++;
            if(cantMoveCount >= 3) {
                SetDie();
                cantMoveCount = 0;
            }
            
        } else {
            cantMoveCount = 0;
        }
    }

    public void SetPlayerAni() {
        // Refreshes modelControl so animation calls reach whichever object normal now points at.
        NGUITools.SetActive(normal, true); 
        modelControl = normal.GetComponent<ModelControl>();
    }

    //复活。能量卡，钞票
    public void Revive() {
    }

    public void SetDie() {
    }

    public void ShowMagnetParticle(bool show) {
    }

    public void HidePlayer() {
        // Only the first skinned renderer is toggled; the object keeps moving and colliding.
        if(normal.active)
            normal.GetComponentInChildren<SkinnedMeshRenderer>().enabled = false;
    }

    public void ShowPlayer() {
        if(normal.active)
            normal.GetComponentInChildren<SkinnedMeshRenderer>().enabled = true;
    }

    void OnTriggerEnter(Collider other) {
        // Every turn_box updates turnTrans, including before_turn and unrecognized names;
        // beforeTurn is cleared only by Init.
        if(other.CompareTag("turn_box")) {
            if(other.name.Equals("turn_both")) {
                turnType = TurnType.both;
            } else if(other.name.Equals("turn_left")) {
                turnType = TurnType.left;
            } else if(other.name.Equals("turn_right")) {
                turnType = TurnType.right;
            } else if(other.name.Equals("before_turn")) {
                beforeTurn = true;
            }
            turnTrans = other.transform;
        } else if(other.CompareTag("end")) {
            // The revive point is the trigger's first child if it has one, otherwise the trigger
            // itself.
            if(other.transform.GetChildCount() > 0) {
                reviveTrans = other.transform.GetChild(0);
            } else {
                reviveTrans = other.transform;
            }
        }
    }

    public void createAwardSpard() {
        // The effect spawns one unit ahead and 1.8 units up, and is parented so it follows the
        // player.
        GameObject inst = (GameObject)Instantiate(awardSpark, transform.position + transform.forward * 1 + transform.up * 1.8f, Quaternion.identity);
        inst.transform.parent = transform;
    }

    public void RotatePlayer(float angle, float frams)
    {
        // rotatFrams is shared, so a second call changes the step size of a rotation still
        // running.
        rotatFrams = frams;
        StartCoroutine("RotatePlayerSmooth", angle);
    }

    /// <summary>
    /// 旋转玩家
    /// </summary>
    /// <param name="angle">旋转的角度</param>
    IEnumerator RotatePlayerSmooth(float angle)
    {
        // Turns about local x in equal steps, one per frame: 90 degrees over 10 frames is 9
        // degrees per frame.
        for (int i = 0; i < rotatFrams; i++)
        {
            PlayerCtrl.self.transform.Rotate(Vector3.right, angle / rotatFrams);
            yield return 1;
        }
    }
}
