/*
 * Spins its object about the world up axis at 360 degrees a second, but only while the time since
 * it was last enabled lies between starttime and endtime.
 */
using UnityEngine;
public class lipinrotate : MonoBehaviour
{
    private float mTime;
    public float starttime;//第一次起始时间
    public float endtime;
    public float[] endtimes = new float[10];//礼品结束时间
    public int[] speed = new int[10];
    void OnEnable()
    {
        mTime = Time.time;
    }
    // Update is called once per frame
    void Update()
    {
        if ((Time.time - mTime) > this.starttime && (Time.time - mTime) < this.endtime)
        {
            transform.Rotate(Vector3.up * Time.deltaTime * 360, Space.World);
        }
    }
}
