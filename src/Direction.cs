using UnityEngine;

/// <summary>
/// The on-screen steering wheel. Its transform.position is its centre in screen pixels. A touch
/// that goes down within radius of the centre grabs it; while held, the wheel turns with the
/// touch's angle about the centre, up to maxAngle either way. Released, it turns back to the middle.
/// </summary>
public class Direction : MonoBehaviour {
	public float maxAngle = 180.0f;
	public float radius = 100.0f;
	public float returnSpeed = 360.0f;
	float angle;
	float touchAngle;
	bool held;

	void Update () {
		Vector3 d = Input.mousePosition - transform.position;
		float newTouchAngle = Mathf.Atan2 (d.y, d.x) * Mathf.Rad2Deg;
		if (Input.GetMouseButtonDown (0)) {
			held = d.magnitude <= radius;
		}
		else if (held && Input.GetMouseButton (0)) {
			angle = Mathf.Clamp (angle + Mathf.DeltaAngle (touchAngle, newTouchAngle), -maxAngle, maxAngle);
		}
		else {
			held = false;
			angle = Mathf.MoveTowards (angle, 0.0f, returnSpeed * Time.deltaTime);
		}
		touchAngle = newTouchAngle;
		transform.localRotation = Quaternion.Euler (0.0f, 0.0f, angle);
	}

	/// <summary>
	/// The turn as a fraction of maxAngle, -1 to 1, positive counter-clockwise.
	/// </summary>
	public float GetAngle () {
		return angle / maxAngle;
	}
}
