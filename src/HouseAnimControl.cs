/*
 * Loops eating animations on this object. Update starts one PlayAnim at a time, which plays Eat1
 * with a 30% chance and Eat2 otherwise. After the clip's length it clears isPlayAnim, so the next
 * one can start.
 */
using UnityEngine;
using System.Collections;

public class HouseAnimControl : MonoBehaviour {

    bool isPlayAnim = false;
    void Start()
    {
        
    }

    void Update()
    {
        if (!isPlayAnim)
        {
            isPlayAnim = true;
            StartCoroutine("PlayAnim");
        }
    }

    IEnumerator PlayAnim()
    {
        if (Random.Range(0, 100) < 30)
        {
            animation.Play("Eat1");
            yield return new WaitForSeconds(animation["Eat1"].length);
            isPlayAnim = false;
        }
        else
        {
            animation.Play("Eat2");
            yield return new WaitForSeconds(animation["Eat2"].length);
            isPlayAnim = false;
        }
    }
}
