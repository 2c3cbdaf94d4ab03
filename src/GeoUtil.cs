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
		Vector2 v = JumpVelocity(jumpForce, angle);
		float t = x / v.x;
		return v.y * t + 0.5f * Physics2D.gravity.y * t * t;
	}

	/// <summary>
	/// The launch velocity Player.Jump gives at z rotation angle: jumpForce along angle+90 degrees,
	/// always upward.
	/// </summary>
	public static Vector2 JumpVelocity(float jumpForce, float angle)
	{
		float rad = Mathf.Deg2Rad * (angle + 90);
		return new Vector2(Mathf.Cos(rad), Mathf.Abs(Mathf.Sin(rad))) * jumpForce;
	}
}
