// Stand-in for FXMaker's NcEffectBehaviour: the base of the Nc* effect scripts, which passes a runtime
// change of effect speed on to the effect scripts of an object and its children.
using UnityEngine;

public class NcEffectBehaviour : MonoBehaviour
{
    public virtual void OnUpdateEffectSpeed(float fSpeedRate, bool bRuntime) { }

    public static void AdjustSpeedRuntime(GameObject target, float fSpeedRate)
    {
        foreach (NcEffectBehaviour com in target.GetComponentsInChildren<NcEffectBehaviour>(true))
            com.OnUpdateEffectSpeed(fSpeedRate, true);
    }
}
