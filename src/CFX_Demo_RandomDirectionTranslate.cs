/*
 * On Start, builds a movement vector from a normalized random vector, masks it by axis and offsets
 * it by baseDir. Each frame it moves the object along that vector at speed units per second.
 */
using UnityEngine;

public class CFX_Demo_RandomDirectionTranslate : MonoBehaviour
{
    public Vector3 baseDir = Vector3.zero;
    public Vector3 axis = Vector3.forward;
    Vector3 dir;
    public float speed = 30.0f;
    public bool gravity = false;


    void Start()
    {
        dir = new Vector3(Random.Range(0f, 360.0f), Random.Range(0.0f, 360.0f), Random.Range(0.0f, 360.0f)).normalized;
        dir.Scale(axis);
        dir += baseDir;
    }

    void Update()
    {
        transform.Translate(dir * speed * Time.deltaTime);
        if (gravity)
        {
            // Gravity is added as a constant displacement per second, not as an accelerating fall.
            transform.Translate(Physics.gravity * Time.deltaTime);
        }
    }
}
