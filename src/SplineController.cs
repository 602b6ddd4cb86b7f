/*
 * A path through the control points that are this object's children, in order. Setup takes their
 * current positions and rotations; the path is then read by time (0 to Duration seconds) or by
 * percent (0 to 1). Positions follow a Catmull-Rom curve through the points, each point reached at
 * a time in proportion to the distance travelled, so the pace is even. Rotations are the control
 * points' own, Slerped between them, or with Setup(true) the direction of travel.
 */
using UnityEngine;

public class SplineController : MonoBehaviour
{
	// Seconds to run the whole path (ObjectUtil also takes it as the number of coins on it).
	public float Duration = 10f;

	private Vector3[] points;
	private Quaternion[] rotations;
	private float[] times;
	private bool faceTravel;

	/// <summary>
	/// Takes the control points where they are now. faceTravel: rotations look along the curve
	/// instead of following the control points' rotations.
	/// </summary>
	public void Setup(bool faceTravel)
	{
		this.faceTravel = faceTravel;
		int n = transform.childCount;
		points = new Vector3[n];
		rotations = new Quaternion[n];
		times = new float[n];
		float length = 0f;
		for (int i = 0; i < n; i++)
		{
			Transform point = transform.GetChild(i);
			points[i] = point.position;
			rotations[i] = point.rotation;
			if (i > 0)
			{
				length += Vector3.Distance(points[i - 1], points[i]);
			}
			times[i] = length;
		}
		// Distances become times; points that all coincide share the time out evenly.
		for (int i = 0; i < n; i++)
		{
			times[i] = length > 0f ? Duration * times[i] / length : (n > 1 ? Duration * i / (n - 1) : 0f);
		}
	}

	public Vector3 getPointAtTime(float t)
	{
		int i;
		float u;
		if (!Locate(t, out i, out u))
		{
			return points.Length == 1 ? points[0] : transform.position;
		}
		Vector3 p0, p1, p2, p3;
		Neighbours(i, out p0, out p1, out p2, out p3);
		return 0.5f * (2f * p1 + (p2 - p0) * u + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (u * u)
			+ (3f * p1 - p0 - 3f * p2 + p3) * (u * u * u));
	}

	public Quaternion getQuaternionAtTime(float t)
	{
		int i;
		float u;
		if (!Locate(t, out i, out u))
		{
			return points.Length == 1 ? rotations[0] : transform.rotation;
		}
		Quaternion rotation = Quaternion.Slerp(rotations[i], rotations[i + 1], u);
		if (faceTravel)
		{
			Vector3 p0, p1, p2, p3;
			Neighbours(i, out p0, out p1, out p2, out p3);
			Vector3 direction = 0.5f * ((p2 - p0) + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (2f * u)
				+ (3f * p1 - p0 - 3f * p2 + p3) * (3f * u * u));
			if (direction.magnitude > 1e-5f)
			{
				rotation = Quaternion.LookRotation(direction, rotation * Vector3.up);
			}
		}
		return rotation;
	}

	public Vector3 getPointAtPercent(float percent)
	{
		return getPointAtTime(percent * Duration);
	}

	public Quaternion getQuaternionAtPercent(float percent)
	{
		return getQuaternionAtTime(percent * Duration);
	}

	// The segment (from point i to i + 1) that time t falls in, and how far along it (0 to 1);
	// false with fewer than two points. Times outside 0..Duration hold at the ends. A path read
	// before any Setup takes its points then, with the control points' rotations.
	private bool Locate(float t, out int i, out float u)
	{
		if (points == null)
		{
			Setup(false);
		}
		int n = points.Length;
		i = 0;
		u = 0f;
		if (n < 2)
		{
			return false;
		}
		t = Mathf.Clamp(t, 0f, times[n - 1]);
		while (i < n - 2 && t >= times[i + 1])
		{
			i++;
		}
		float span = times[i + 1] - times[i];
		u = span > 0f ? Mathf.Clamp01((t - times[i]) / span) : 1f;
		return true;
	}

	// The four points that shape segment i; past the ends, the end point mirrored.
	private void Neighbours(int i, out Vector3 p0, out Vector3 p1, out Vector3 p2, out Vector3 p3)
	{
		int n = points.Length;
		p1 = points[i];
		p2 = points[i + 1];
		p0 = i > 0 ? points[i - 1] : 2f * p1 - p2;
		p3 = i + 2 < n ? points[i + 2] : 2f * p2 - p1;
	}
}
