/*
 * Counts down effectDuration seconds from each enable, then stops the particle system and its
 * children and disables any CFX3_Demo_Translate on the object. After that it does nothing until it
 * is enabled again.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CFX3_AutoStopLoopedEffect : MonoBehaviour
{
    public float effectDuration = 2.5f;
    float timeLeft;

    void OnEnable()
    {
        timeLeft = effectDuration;
    }

    void Update()
    {
        if (timeLeft > 0)
        {
            timeLeft -= Time.deltaTime;

            if (timeLeft <= 0)
            {
                particleSystem.Stop(true);
                CFX3_Demo_Translate trans = gameObject.GetComponent<CFX3_Demo_Translate>();
                if (trans != null)
                {
                    trans.enabled = false;
                }
            }
        }
    }
}
