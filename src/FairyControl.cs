/*
 * Companion pet that floats beside the player. InitFairy asks a NetLoader for the model of the
 * first visible pet, and onGotModel parents that model under Player/Fairy and enables this
 * component. Each LateUpdate then places the pet at an offset from PlayerControl.GetTargetPos,
 * plays the one-shot animations requested through isFairyJump and isFairySlide, and slides the pet
 * aside after it touches an obstacle trigger. While enabled, SetState runs every five seconds to
 * play idle show animations. Awake caches PlayerControl.self, so that singleton must be set first.
 */
using UnityEngine;
using System.Collections;

public class FairyControl : MonoBehaviour
{
	public GameObject[] pets;
	
	public enum OffSetDirection {none,left,right,up,down}
	
	private Vector3 curTargetOffPos = Vector3.zero;
	private Transform mTransform;
	
	public static FairyControl self;
	
	public PlayerControl playerControl;
	
	public State state;
	
	public Animation anim;
	
	public Vector3 deltaPos;
	public GameObject fairy;
	
	private float lastX;
	
	public float curTargetX;
	
	public float delayTime = 1f;
	
	private bool isDelay;
	
	public bool isFairyJump;
	public bool isFairySlide;
	public bool isDrivingTiger;
	
	void Awake()
	{
		self = this;
		playerControl = PlayerControl.self;
		mTransform = transform;
		state = State.right;
		// Integer Random.Range excludes the upper bound, so the starting height is 17, 18 or 19.
		deltaPos = new Vector3(6f, Random.Range(17,20), -10f);
	}
	
	public void onPlayerShift()
	{
		// Calls made during the delayTime window are ignored; the coroutine clears the flag when
		// it ends.
		if(isDelay)
			return;
		StopAllCoroutines();
		StartCoroutine("doOnPlayerShift");
	}
	
	IEnumerator doOnPlayerShift()
	{
		isDelay = true;
		yield return new WaitForSeconds(delayTime);
		isDelay = false;
	}
	
	void OnEnable()
	{
		// This restarts on each enable, which is why InitFairy cancels invokes whenever it
		// disables the component, so schedules do not pile up.
		InvokeRepeating("SetState", 0.5f, 5f);
	}
	
	 void SetState()
	{
		// Passes one call in three, since the integer range gives 0, 1 or 2.
		if(Random.Range(0,3) == 1)
		{
			if(Random.Range(0,3) == 5)
			{
				if(state == State.left)
				{
					state = State.right;	
					deltaPos = new Vector3(5f,Random.Range(15f,20f),-10f);
				}
				else if(state == State.right)
				{
					state = State.left;
					deltaPos = new Vector3(-5f,Random.Range(15f,20f),-10f);
				}
			}
			else
			{
				// Returns 1 or 2 with equal odds; Float is queued so it resumes after the show
				// clip.
				int showNumber = Random.Range(1,3);
				if(showNumber == 1)
					anim.CrossFade("Show1");
				else
					anim.CrossFade("Show2");
				anim.CrossFadeQueued("Float");
			}
		}
	}
	
	public Vector3 horizontalDelta = new Vector3(15f, 0f, 0f);
	public Vector3 verticalDelta = new Vector3(0f, 2f, 0f);
	
	public Vector3 horizontalPos;
	public bool collisionDetected = false;
	public OffSetDirection dir;
	public void onGotModel(string modelId, GameObject model)
	{
		fairy = model;
		// The recursion touches only the children, so the model's root keeps its own layer.
		ChangeLayer(fairy.transform, "Default");
		model.transform.parent = GameObject.Find("Player/Fairy").transform;
		model.transform.localPosition = Vector3.zero;
		model.transform.localRotation = Quaternion.Euler(0f,0f,0f);
		model.transform.localScale = Vector3.one*1.5f;
		// Enabling fires OnEnable, which starts the SetState schedule.
		self.enabled = true;
		self.anim = fairy.animation;
	}
	
	public void InitFairy()
	{
		if(fairy != null)
		{
			Destroy(fairy);
			self.enabled = false;
			CancelInvoke();
		}
		bool isHasPet = false;
		for(int i = 0; i < FairyManager.self.pets.Length; i++)
		{
			if(FairyManager.self.getPetVisible(i))
			{
				// Pet egg IDs are one-based strings, so visible index 0 loads egg "1"; the break
				// means only the first visible pet is loaded.
				PetEggNode pet = PetEggManager.GetInstance().GetPetEgg("" + (i+ 1));
				GameObject obj = new GameObject();
				obj.AddComponent<NetLoader>().getModel(pet.petModelId,pet.petVersion,onGotModel);
				isHasPet = true;
				break;
			}
		}
		// With no visible pet, the component stays disabled and SetState does not run.
		if(!isHasPet)
		{
			self.enabled = false;
			CancelInvoke();
		}
	}
	
	void LateUpdate()
	{
		if(!playerControl.role)
		{
			return;
		}
		if(isFairyJump)
		{
			if(Random.Range(0,2) == 0)
			{
				anim.CrossFade("Roll");
			}
			anim.CrossFadeQueued("Float");
			isFairyJump = false;
		}
		if(isFairySlide)
		{
			anim.CrossFade("Dive");
			anim.CrossFadeQueued("Float");
			isFairySlide = false;
		}
		Vector3 heroPos = playerControl.GetTargetPos();
		
		// The offset is applied in the pet's local space using the previous frame's rotation,
		// because the player's angles are copied afterwards.
		mTransform.position = heroPos + mTransform.TransformDirection(deltaPos);
		if(isDrivingTiger)
		{
			mTransform.position = new Vector3(mTransform.position.x,mTransform.position.y + 17f,mTransform.position.z);
		}
		mTransform.eulerAngles = playerControl.transform.eulerAngles;
		if(collisionDetected)
		{
			if(dir == OffSetDirection.left)
			{
				// Each frame closes 4.5% of the gap, regardless of frame time. Starting from zero
				// toward (15,0,0), the offset is 0.675 after one frame and comes within 3 units
				// after about 35 frames. At that point the direction becomes none and the offset
				// eases back to zero.
				horizontalPos = horizontalPos + (horizontalDelta - horizontalPos) * 0.045f;
				if(Vector3.Distance(horizontalDelta,horizontalPos) < 3f)
				{
					dir = OffSetDirection.none;
				}	
			}
			else if(dir == OffSetDirection.right)
			{
				horizontalPos = horizontalPos + (-horizontalDelta - horizontalPos) * 0.045f;
				if(Vector3.Distance(-horizontalDelta,horizontalPos) < 3f)
				{
					dir = OffSetDirection.none;
				}
			}
			else if(dir == OffSetDirection.up)
			{
				horizontalPos = horizontalPos + (verticalDelta - horizontalPos) * 0.045f;
				if(Vector3.Distance(verticalDelta,horizontalPos) < 3f)
				{
					dir = OffSetDirection.none;
				}
			}	
			else if(dir == OffSetDirection.down)
			{
				horizontalPos = horizontalPos + (-verticalDelta - horizontalPos) * 0.045f;
				if(Vector3.Distance(-verticalDelta,horizontalPos) < 3f)
				{
					dir = OffSetDirection.none;
				}	
			}	
			else if(dir == OffSetDirection.none)
			{
				horizontalPos = horizontalPos + (Vector3.zero - horizontalPos) * 0.045f;
			}
			// The avoidance offset is added in local space on top of the follow position.
			mTransform.position = mTransform.position + mTransform.TransformDirection(horizontalPos);
		}
	}
	
	public void ChangeLayer(Transform trans, string layerName)
	{
		foreach(Transform child in trans)
		{
			child.gameObject.layer = LayerMask.NameToLayer(layerName);
			ChangeLayer(child, layerName);
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(Master.gameState == GameState.Die)
			return;
		if(other.tag == "Dead_zhuangtou")
		{
			collisionDetected = true;
			// The rays start 2 units below and 8 units to either side and reach 80 units ahead.
			// The left probe is checked first. When both rays are blocked, the name of the
			// obstacle's parent picks down or up, so the collider must have a parent.
			if(!Physics.Raycast(mTransform.position - mTransform.up * 2f - mTransform.right * 8f, mTransform.forward, 80))
			{
				dir = OffSetDirection.left;
			}
			else if(!Physics.Raycast(mTransform.position - mTransform.up * 2f + mTransform.right * 8f, mTransform.forward, 80))
			{
				dir = OffSetDirection.right;	
			}	
			else if(other.transform.parent.name == "shanlu_down" || other.transform.parent.name == "down_s"|| other.transform.parent.name == "bus"|| other.transform.parent.name == "xiahua_shuang")
			{
				dir = OffSetDirection.down;
			}
			else
			{
				dir = OffSetDirection.up;
			}
		}
	}
}
