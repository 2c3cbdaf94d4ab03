/*
 * Keeps the camera a fixed distance ahead of the target on x, moving only forward and never
 * changing y.
 */
using UnityEngine;

public class Camera2DFollow : MonoBehaviour {
	public Transform target;
	public float damping = 1f;
	public bool enable = true;
	public float offset = 2.0f;
	public float jumpOffset = 0.2f;
	private Vector3 m_LastTargetPosition;
	public int interpolationType = 0;
	private float m_DesignAspect = 0.75f;
	private bool m_Sign;

	// Use this for initialization
	void Start () {
		m_LastTargetPosition = target.position;
		transform.parent = null;
		// Scales the offset by screen aspect against 0.75; at 16:9, 2.0 × 1.778 / 0.75 ≈ 4.74.
		offset *= Camera.main.aspect / m_DesignAspect;
	}
	
	void FixedUpdate () {
		if (GameEngine.instance.pause) {
			return;
		}
		if (enable) {
			Vector3 originPosition = this.transform.position;
			float x = target.position.x + offset;
			// The 0.02 margin ignores tiny forward moves, and the camera never moves back when the
			// target does.
			if (x > originPosition.x + 0.02f) {
				Vector3 dest = this.transform.position;
				dest.x = x;
				Vector3 velocity;
				// Velocity restarts at zero every step, so SmoothDamp over 0.1 seconds covers only
				// part of the gap per step.
				velocity = new Vector3();
				dest = Vector3.SmoothDamp (originPosition, dest, ref velocity, 0.1f);
				dest.y = originPosition.y;
				this.transform.position = dest;
			}
		}
	}

	public void LookAtPosition(Vector3 target) {
		// Moves at once, with no smoothing and no forward-only check.
		Vector3 dest = this.transform.position;
		float x = target.x + offset;
		dest.x = x;
		this.transform.position = dest;
	}
}
