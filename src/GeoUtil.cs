/*
 * Geometry helpers for paths and jump arcs.
 */
using UnityEngine;

public static class GeoUtil
{
	/// <summary>
	/// The midpoint of from-to, moved perpendicular to it (to the upper side) by rate times the
	/// distance.
	/// </summary>
	public static Vector3 GetMiddleVerticalPoint(Vector3 from, Vector3 to, float rate)
	{
		Vector3 d = to - from;
		Vector3 normal = new Vector3(-d.y, d.x, 0);
		if (normal.y < 0) {
			normal = -normal;
		}
		return (from + to) * 0.5f + normal.normalized * (rate * d.magnitude);
	}

	/// <summary>
	/// Height, relative to the start, at horizontal distance x of the jump Player.Jump makes at z
	/// rotation angle: speed jumpForce along angle+90 degrees (upward), under Physics2D.gravity.
	/// </summary>
	public static float CalcJumpCoordY(float jumpForce, float angle, float x)
	{
		float rad = Mathf.Deg2Rad * (angle + 90);
		float vx = Mathf.Cos(rad) * jumpForce;
		float vy = Mathf.Abs(Mathf.Sin(rad)) * jumpForce;
		float t = x / vx;
		return vy * t + 0.5f * Physics2D.gravity.y * t * t;
	}
}
