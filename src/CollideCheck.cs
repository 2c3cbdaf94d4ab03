/*
 * Decides how the player stands on the floater it landed on.
 */
using UnityEngine;

public static class CollideCheck
{
	public enum StayType
	{
		Full,
		Part,
		Border,
	}

	public struct CheckResult
	{
		public StayType result;
		public float edgeRate;
		public float adjustment;
	}

	/// <summary>
	/// In the floater's local space, with foot x f, floater half width W and player half width P:
	/// overhang o = |f| + P - W. Border when |f| > W (the foot is off the floater), Full when
	/// o &lt;= 0, otherwise Part with edgeRate = stayOnFloaterRate * o / P (0 to stayOnFloaterRate
	/// as the overhang grows to half the player) and adjustment = -sign(f) * o, the x shift that
	/// brings the player fully on. contactPosition and fixStayOnFloaterRate are not needed (the
	/// caller compares edgeRate with fixStayOnFloaterRate).
	/// </summary>
	public static CheckResult CheckStayOnFloater(Transform playerTransform, Vector2 playerSize, Vector3 playerFootPosition,
		Transform floaterTransform, Vector2 floaterSize, Vector3 contactPosition,
		float stayOnFloaterRate, float fixStayOnFloaterRate)
	{
		CheckResult r = new CheckResult();
		float footX = floaterTransform.InverseTransformPoint(playerFootPosition).x;
		float halfFloater = floaterSize.x / 2;
		float halfPlayer = playerSize.x / 2;
		float overhang = Mathf.Abs(footX) + halfPlayer - halfFloater;
		if (Mathf.Abs(footX) > halfFloater) {
			r.result = StayType.Border;
		} else if (overhang <= 0) {
			r.result = StayType.Full;
		} else {
			r.result = StayType.Part;
			r.edgeRate = stayOnFloaterRate * overhang / halfPlayer;
			r.adjustment = footX > 0 ? -overhang : overhang;
		}
		return r;
	}
}
