/*
 * Holds a prefab and instantiates copies of it after Start has stored this instance in self.
 */
using UnityEngine;

public class PetEggParticleManager : MonoBehaviour
{
    public static PetEggParticleManager self;
    public GameObject DaShanGuang;

	void Start () {
        self = this;
	}
    public GameObject CreateDaShanGuang()
    {
        return (GameObject)GameObject.Instantiate(DaShanGuang);
    }
}
