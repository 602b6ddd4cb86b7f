/*
 * Holds server and local pet version numbers, both defaulting to 1.
 */
using UnityEngine;

public class PublicData   {
	public int serverPetVersion = 1;
	public int localPetVersion = 1;
	public PublicData(){}
}
