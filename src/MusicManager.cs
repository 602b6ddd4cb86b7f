/*
 * Singleton, set in Awake, that plays everything through this object's single AudioSource: looped
 * background tracks via clip and Play, and effects via PlayOneShot. Update applies the player's
 * music setting to the source volume every frame, which also silences the one-shot effects.
 */
using UnityEngine;
using System.Collections;

public class MusicManager : MonoBehaviour {

	public static MusicManager self;

	public AudioClip coin;
	public AudioClip[] deadZhuantou;
	public AudioClip deadRiver;
	public AudioClip xiongdakuaipao;
	public AudioClip openDoor;
	public AudioClip background;
	public AudioClip houseBGM;
	public AudioClip gunShoot;
	public AudioClip monkey;
	public AudioClip shulinBGM;
	public AudioClip flyMusic;
	public AudioClip fallOff;
	public AudioClip dishu;
	public AudioClip[] selectRoleMusic;
	public AudioClip jump;
	public AudioClip shift;
	public AudioClip hurt;

	public bool isPlayrCoin;

	void Awake () {
		self = this;
	}

	// Use this for initialization
	void Start () {}
	
	// Update is called once per frame
	void Update () {
		audio.volume = PlayerData.self.isMusic ? 1 : 0;
	}

	public void PlayHouseMusic()
	{
		// Stops whatever is playing before swapping in the looping house track.
		audio.Stop();
		audio.clip = houseBGM;
		audio.loop = true;
		audio.Play();
	}

	public void PlayBackgroundMusic()
	{
		audio.clip = background;
		audio.loop = true;
		audio.Play();
	}

	public void PauseBackMusic()
	{
		audio.Pause();
	}

	public void ContinueBackMusic()
	{
		audio.Play();
	}

	public void PlayDead(DeadMode deadMode)
	{
		if(deadMode == DeadMode.Jiahuo)
		{
			// Integer Random.Range excludes the upper bound, so any clip in the array can be
			// picked.
			audio.PlayOneShot(deadZhuantou[Random.Range(0,deadZhuantou.Length)]);
		}
		else if(deadMode == DeadMode.River)
		{
			audio.PlayOneShot(deadRiver);
		}
		else if(deadMode == DeadMode.Jiazi)
		{
			// Uses the second clip, so deadZhuantou needs at least two entries.
			audio.PlayOneShot(deadZhuantou[1]);
		}
		else if(deadMode == DeadMode.Falloff)
		{
			audio.PlayOneShot(fallOff);
		}
		else if (deadMode == DeadMode.Dishu)
		{
			audio.PlayOneShot(dishu);
		}
	}
	
	public void PlayCoin()
	{
		if(!isPlayrCoin)
		{
			// While the previous coin sound's 0.05 second window is open, further requests are
			// dropped, so many coins collected together give at most one sound per window.
			StartCoroutine("Coin");
		}
	}

	IEnumerator Coin()
	{
		isPlayrCoin = true;
		audio.PlayOneShot(coin);
		yield return new WaitForSeconds(0.05f);
		isPlayrCoin = false;
	}
	
	public void PlayOpenDoor()
	{
		// Pauses the background track before the door sound; ContinueBackMusic starts it again.
		PauseBackMusic();
		audio.PlayOneShot(openDoor);
	}
	
	public void PlayShulinBGM()
	{
		audio.PlayOneShot(shulinBGM);
	}
	
	public void PlayKuaiPao()
	{
		audio.PlayOneShot(xiongdakuaipao);
	}
	
	public void PlayGunShoot()
	{
		audio.PlayOneShot(gunShoot);
	}
	
	public void PlayMonkeySound()
	{
		audio.PlayOneShot(monkey);
	}
	
	public void PlayFly()
	{
		audio.PlayOneShot(flyMusic);
	}
	
	public void PlayJump()
	{
		audio.PlayOneShot(jump);
	}
	
	public void PlayShift()
	{
		audio.PlayOneShot(shift);
	}
	
	/// <summary>
	/// Stops the source, then plays the current role's clip either now or after 0.5 seconds.
	/// Without RoleUI it falls back to clip 0, and curRoleId must be a valid index into
	/// selectRoleMusic.
	/// </summary>
	public void PlayRoleMusic(bool isDelay = false)
	{
		audio.Stop();
		if(isDelay)
		{
			StartCoroutine("playCurRoleSndDelay");
		}
		else
		{
			if(RoleUI.self == null)
			{
				audio.PlayOneShot(selectRoleMusic[0]);
			}
			else
			{
				audio.PlayOneShot(selectRoleMusic[RoleUI.self.curRoleId]);
			}
		}
	}

	IEnumerator playCurRoleSndDelay()
	{
		yield return new WaitForSeconds(0.5f);
		// RoleUI is checked after the delay, so a role change during the wait is picked up.
		audio.PlayOneShot(selectRoleMusic[RoleUI.self == null ? 0 : RoleUI.self.curRoleId]);
	}

	public void PlayerRoleHurt()
	{
		audio.PlayOneShot(hurt);
	}
}
