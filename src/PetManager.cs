/*
 * Singleton set in Awake that instantiates the prefab for the 1-based PetId, so PetId 1 uses
 * PetPrefabs[0].
 */
using UnityEngine;

public class PetManager : MonoBehaviour {
	
	public static PetManager self;
	public int PetId =1;
	public GameObject[] PetPrefabs;
	// Use this for initialization
	void Awake () {
		self = this;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public GameObject CreatePet(){
		return (GameObject)Instantiate(PetPrefabs[PetId-1]);
	}
}
