/*
 * Orbits the object around rotationCenter about the world up axis at speed degrees per second. The
 * static rotating flag pauses every instance at once.
 */
using UnityEngine;

public class CFX_Demo_RotateCamera : MonoBehaviour
{
    public Transform rotationCenter;
    public static bool rotating = true;
    public float speed = 30;


    void Update()
    {
        if (CFX_Demo_RotateCamera.rotating)
        {
            transform.RotateAround(rotationCenter.position, Vector3.up, speed * Time.deltaTime);
        }
    }


}
