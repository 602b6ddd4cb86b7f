/*
 * Singleton set in Start that plays the hatch-success clip once on this object's AudioSource.
 */
using UnityEngine;

public class PetEggMusicManager : MonoBehaviour {
	public static PetEggMusicManager self;
	public AudioClip hatchSuccess;
	// Use this for initialization
	void Start () {
		self = this;
	}

	public void PlayHatchMusic(){
		audio.PlayOneShot(hatchSuccess);
	}
}
