/*
 * Plays the character's legacy Animation clips and sound effects when gameplay code calls it
 * through the static self. The shared canPlayRun flag gates playRun, playSwim and playFly. Hit,
 * side-jump, kick, grow-up and end-fly calls clear it, and the timed coroutines set it back after
 * their clip length. runName holds the current run clip and cycles among variants, and jumps,
 * slides and hits reset it to the plain run. Coroutines are started and stopped by string name, so
 * renaming one means changing those strings too.
 */
using System;
using System.Collections;
using UnityEngine;

public class ModelControl : MonoBehaviour
{
	public string skateName;

	public string idleName;

	private string headName;

	private string runName = "Run";

	private string driveName = "DriveTiger";

	public string jumpName = "Jump";

	public string slideName = "Slide";

	private string fallName = "Fly";

	private string coastName = "Coast";

	private string swimName = "Swim";

	private string turnLeft = "TurnLeft";

	private string turnRight = "TurnRight";

	private string jumpWaterName = "JumpWater";

	private string jumpFallName = "JumpFly";

	private string endFlyName = "EndFly";

	private string anryName;

	public AudioSource hitWallSound;

	public AudioSource slideSound;

	public AudioSource fallSound;

	public AudioSource runSound;

	public AudioSource jumpSound;

	public AudioSource swimSound;

	public AudioSource dieSound;

	public AudioSource turnSound;

	private string curAction;

	private string preAction;

	/// <summary>
	/// Divisor for coroutine wait times; it stays 1 here, so each wait equals the clip length.
	/// </summary>
	private float aniSpeed = 1f;

	public GameObject book;

	public GameObject ragdollPrefab;

	private GameObject ragdoll;

	public bool canPlayRun = true;

	public Texture2D[] clothes;

	public Transform clothTrans;

	public Animation ani;

	public GameObject Dust;

	public static ModelControl self;

	private bool isPlayJump;

	private string aniName;

	private string normalRun = "Run";

	private string runName2 = "Run_turnround";

	/// <summary>
	/// Alternate run clips, picked at random when a normal run cycle finishes.
	/// </summary>
	private string[] runNames = new string[]
	{
		"Run_turnround",
		"Run_makeface",
		"HitAss"
	};

	private string[] jumpNames = new string[]
	{
		"Jump",
		"Jump_rotate"
	};

	public bool isPlayHighJump;

	private void Awake()
	{
		ModelControl.self = this;
		this.ani = base.animation;
		this.curAction = this.runName;
	}

	private void Update()
	{
		// Checked every frame, so the animation stays stopped for as long as the game is paused.
		if (Master.gameState == GameState.Pause)
		{
			this.ani.Stop();
		}
	}

	public void PauseAnim()
	{
		this.ani.Stop();
	}

	public void playNormalRun()
	{
		this.ani.Play(this.normalRun);
	}

	public void playRun()
	{
		if (this.canPlayRun)
		{
			this.ani.Play(this.runName);
			// Play does not rewind a clip that is already running, so the end of a cycle is found
			// by time reaching length. The clip is then rewound and the next run clip chosen.
			if (this.ani[this.runName].time >= this.ani[this.runName].length)
			{
				this.ani[this.runName].time = 0f;
				// From the normal run, 20 of the 100 values 0 to 99 pick one of the three
				// variants; after a variant, the next cycle is always the normal run.
				if (this.runName == this.normalRun && UnityEngine.Random.Range(0, 100) < 20)
				{
					this.runName = this.runNames[UnityEngine.Random.Range(0, this.runNames.Length)];
				}
				else
				{
					this.runName = this.normalRun;
				}
			}
			if (this.runSound != null && !this.runSound.isPlaying)
			{
				this.runSound.Play();
			}
		}
	}

	public void playSlowWalk()
	{
		this.ani.Play("WalkSlow");
	}

	public void playDie(DeadMode deadMode)
	{
		Debug.LogWarning("Play Die");
		// DeadMode values without a case play no death animation.
		switch (deadMode)
		{
		case DeadMode.Hithead:
			this.ani.CrossFade("DieHithead");
			break;
		case DeadMode.Falloff:
			this.ani.CrossFade("DieFalloff");
			break;
		case DeadMode.Dishu:
			this.ani.CrossFade("SinkintuHole");
			break;
		case DeadMode.River:
			this.ani.CrossFade("FallInRiver");
			break;
		case DeadMode.Jiazi:
			this.ani.CrossFade("DieJiazi");
			break;
		}
	}

	public void playDieSound()
	{
		this.dieSound.Play();
	}

	public void playFall()
	{
		this.ani.Play(this.fallName);
	}

	public void playCoast()
	{
		this.ani.CrossFade(this.coastName);
	}

	public void playSwim()
	{
		if (this.canPlayRun)
		{
			this.ani.Play(this.swimName);
			if (this.swimSound != null && !this.swimSound.isPlaying)
			{
				this.swimSound.Play();
			}
		}
	}

	public void playTurnLeft()
	{
		this.curAction = this.turnLeft;
		this.ani.Play(this.turnLeft);
		// Dust spawns three units ahead of the PlayerCtrl object, rotated 270 degrees about x.
		UnityEngine.Object.Instantiate(this.Dust, PlayerCtrl.self.gameObject.transform.position + PlayerCtrl.self.gameObject.transform.forward * 3f, Quaternion.Euler(270f, 0f, 0f));
	}

	public void playTurnRight()
	{
		this.curAction = this.turnRight;
		this.ani.Play(this.turnRight);
		UnityEngine.Object.Instantiate(this.Dust, PlayerCtrl.self.gameObject.transform.position + PlayerCtrl.self.gameObject.transform.forward * 3f, Quaternion.Euler(270f, 0f, 0f));
	}

	public void playJump()
	{
		if (!this.isPlayJump)
		{
			// A new jump clip is picked only when none is playing, so a jump in progress keeps its
			// clip for the crossfade.
			if (!this.ani.IsPlaying(this.jumpName))
			{
				// MonkeyJump.isReady forces the plain jump; otherwise either of the two jump clips
				// is chosen at random.
				if (MonkeyJump.isReady)
				{
					this.jumpName = "Jump";
				}
				else
				{
					this.jumpName = this.jumpNames[UnityEngine.Random.Range(0, this.jumpNames.Length)];
				}
			}
			this.ani.CrossFade(this.jumpName);
			// The airborne loop is queued to follow the takeoff clip.
			this.ani.PlayQueued("JumpInSky");
			this.runName = "Run";
			if (this.runSound != null && this.runSound.isPlaying)
			{
				this.runSound.Stop();
			}
		}
		else
		{
			// isPlayJump is set only by the Jump coroutine; while it runs, another jump rewinds
			// the current clip instead of crossfading.
			this.ani[this.jumpName].time = 0f;
		}
	}

	public void StopJump()
	{
		base.StopCoroutine("Jump");
		this.isPlayJump = false;
	}

	private IEnumerator Jump(string aniName)
	{
		this.isPlayJump = true;
		yield return new WaitForSeconds(this.ani[aniName].length);
		this.isPlayJump = false;
		yield break;
	}

	private void ResetRun()
	{
		this.runName = "Run";
	}

	public void playHighJump()
	{
		if (!this.isPlayHighJump)
		{
			// Once isPlayHighJump is true, further calls start nothing until that public field is
			// set back to false.
			base.StartCoroutine("HighJump");
		}
	}

	public void StopHighJump()
	{
		base.StopCoroutine("HighJump");
	}

	private IEnumerator HighJump()
	{
		this.isPlayHighJump = true;
		this.ani.Play("HighJump");
		this.ani.PlayQueued("JumpInSky");
		yield return 0;
		yield break;
	}

	public void PlayJumpInSky()
	{
		this.ani.CrossFadeQueued("JumpInSky");
	}

	public void playEndHighJump()
	{
		this.ani.Play("EndHighJump");
	}

	public void playSlide()
	{
		this.ani.Play(this.slideName);
		this.ResetRun();
		if (this.runSound != null && this.runSound.isPlaying)
		{
			this.runSound.Stop();
		}
	}

	public void playSkate()
	{
		this.ani.Play(this.skateName);
	}

	public void playIdle()
	{
		base.StartCoroutine("PlayIdle");
	}

	private IEnumerator PlayIdle()
	{
		this.ani.Play(this.idleName);
		yield return new WaitForSeconds(this.ani[this.idleName].length);
		yield break;
	}

	public void PlayHead()
	{
		this.ani.Play(this.headName);
	}

	public void PlayAngry()
	{
		this.ani.Play(this.anryName);
	}

	public void PlayEndFly()
	{
		// canPlayRun stays false after this call until one of the timed coroutines here finishes
		// and restores it.
		this.canPlayRun = false;
		Debug.LogWarning("PlayEndFly");
		if (!this.ani.IsPlaying("EndFly"))
		{
			Debug.LogWarning("PlayEndFly");
			// The monkey king role and any flyType other than 1 use EndFly3; only flyType 1 uses
			// EndFly.
			if (RoleManager.self.isMonkeyKing())
			{
				this.ani.Play("EndFly3");
			}
			else if (PlayerControl.self.flyType == 1)
			{
				this.ani.Play("EndFly");
			}
			else
			{
				Debug.LogWarning("ani.Play(\"EndFly3\");\t");
				this.ani.Play("EndFly3");
			}
		}
	}

	private IEnumerator PlayEndFlyAni()
	{
		Debug.LogWarning("PlayEndFly");
		this.ani.Play("EndFly");
		yield return new WaitForSeconds(this.ani["EndFly"].length);
		this.canPlayRun = true;
		yield break;
	}

	public void StopPlay()
	{
		this.ani.Stop();
	}

	public void HitWallSound()
	{
		// Skipped while already playing, so repeated hits don't restart the sound.
		if (this.hitWallSound == null || this.hitWallSound.isPlaying)
		{
			return;
		}
		this.hitWallSound.Play();
	}

	public void JumpSound()
	{
		Debug.LogWarning("Play jump sound");
	}

	public void FallSound()
	{
		if (this.fallSound != null && !this.fallSound.isPlaying)
		{
			this.fallSound.Play();
		}
	}

	public void EnableRagdoll()
	{
		// The whole character hierarchy is hidden while a ragdoll copy is shown at the same
		// position and rotation; DisableRagdoll undoes both.
		base.gameObject.SetActiveRecursively(false);
		this.ragdoll = (GameObject)UnityEngine.Object.Instantiate(this.ragdollPrefab, base.transform.position, base.transform.rotation);
	}

	public void DisableRagdoll()
	{
		base.gameObject.SetActiveRecursively(true);
		if (this.ragdoll != null)
		{
			UnityEngine.Object.Destroy(this.ragdoll);
			this.ragdoll = null;
		}
	}

	public void ChangeClothes(int index)
	{
		// Writes to the shared material, so every renderer using it changes. index must be within
		// clothes.
		this.clothTrans.renderer.sharedMaterial.SetTexture("_MainTex", this.clothes[index]);
	}

	public void setRevivePose()
	{
	}

	public void playHitLeft()
	{
		// Stopping first restarts the timer when hits repeat, so canPlayRun returns one full clip
		// after the latest hit.
		base.StopCoroutine("HitLeftWall");
		base.StartCoroutine("HitLeftWall");
	}

	private IEnumerator HitLeftWall()
	{
		this.canPlayRun = false;
		this.ani["HitLeftWall"].time = 0f;
		this.ani.CrossFade("HitLeftWall");
		this.ResetRun();
		yield return new WaitForSeconds(this.ani["HitLeftWall"].length / this.aniSpeed);
		this.canPlayRun = true;
		yield break;
	}

	public void playHitRight()
	{
		// Right-wall hits animate only in NormalRun mode.
		if (Master.gameMode == GameMode.NormalRun)
		{
			Debug.Log("playHitRight");
			base.StopCoroutine("HitRightWall");
			base.StartCoroutine("HitRightWall");
		}
	}

	private IEnumerator HitRightWall()
	{
		this.canPlayRun = false;
		this.ani["HitRightWall"].time = 0f;
		this.ani.Play("HitRightWall");
		this.ResetRun();
		yield return new WaitForSeconds(this.ani["HitRightWall"].length / this.aniSpeed);
		this.canPlayRun = true;
		yield break;
	}

	public void playJumpLeft()
	{
		// The left side jump is ignored unless the game is Running; playJumpRight has no such
		// check.
		if (Master.gameState == GameState.Running)
		{
			base.StartCoroutine("JumpLeft");
		}
	}

	private IEnumerator JumpLeft()
	{
		base.StopCoroutine("JumpLeft");
		this.canPlayRun = false;
		this.ResetRun();
		this.ani["JumpLeft"].time = 0f;
		this.ani.Play("JumpLeft");
		// Run is queued so the character resumes running on screen when the side jump ends, while
		// playRun stays blocked until the wait finishes.
		this.ani.PlayQueued("Run");
		yield return new WaitForSeconds(this.ani["JumpLeft"].length / this.aniSpeed);
		this.canPlayRun = true;
		yield break;
	}

	public void playJumpRight()
	{
		base.StartCoroutine("JumpRight");
	}

	private IEnumerator JumpRight()
	{
		base.StopCoroutine("JumpRight");
		this.canPlayRun = false;
		this.ResetRun();
		this.ani["JumpRight"].time = 0f;
		this.ani.Play("JumpRight");
		this.ani.PlayQueued("Run");
		yield return new WaitForSeconds(this.ani["JumpRight"].length / this.aniSpeed);
		this.canPlayRun = true;
		yield break;
	}

	public void playFly()
	{
		if (this.canPlayRun)
		{
			// Uses the same role choice as PlayEndFly: Fly2 for the monkey king, Fly for flyType
			// 1, otherwise Fly3.
			if (RoleManager.self.isMonkeyKing())
			{
				this.ani.Play("Fly2");
			}
			else if (PlayerControl.self.flyType == 1)
			{
				this.ani.Play("Fly");
			}
			else
			{
				this.ani.Play("Fly3");
			}
		}
	}

	public void PlayGrowUp()
	{
		this.canPlayRun = false;
		this.ani.Play("GrowUp");
	}

	public void PlayKick()
	{
		// Kick runs up to its first wait before this returns, so the flag is cleared here and
		// restored only after the clip length passes.
		base.StartCoroutine("Kick");
		this.canPlayRun = false;
	}

	private IEnumerator Kick()
	{
		this.ani.Play("Kick");
		yield return new WaitForSeconds(this.ani["Kick"].length);
		this.canPlayRun = true;
		yield break;
	}

	public void PlayDriveTiger()
	{
		// Guarded so repeated per-frame calls don't restart the clip.
		if (!this.ani.IsPlaying(this.driveName))
		{
			this.ani.Play(this.driveName);
		}
	}
}
