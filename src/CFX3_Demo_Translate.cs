/*
 * Gives the object a random orientation on Start, then moves it along its local axis at speed
 * units per second.
 */
using UnityEngine;

public class CFX3_Demo_Translate : MonoBehaviour
{
    Vector3 dir;
    public float speed = 30.0f;
    public Vector3 rotation = Vector3.forward;
    public Vector3 axis = Vector3.forward;
    public bool gravity = false;

    void Start()
    {
        dir = new Vector3(Random.Range(0, 360.0f), Random.Range(0f, 360.0f), Random.Range(0f, 360.0f));
        // Scaling zeroes the random angle on every axis where rotation is zero, so the default
        // forward only randomizes z.
        dir.Scale(rotation);
        transform.localEulerAngles = dir;
    }

    void Update()
    {
        transform.Translate(axis * speed * Time.deltaTime, Space.Self);
    }
}
