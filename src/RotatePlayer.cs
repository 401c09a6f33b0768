/*
 * Turns this object each frame by the first touch's drag, scaled by RotationSpeedFactor.
 */
using UnityEngine;

public class RotatePlayer : MonoBehaviour {

	public float RotationSpeedFactor;
	private Vector2 oldTouchVector;
	private float oldTouchDistance;
	private Vector2?[] oldTouchPositions = { null, null };

	// Update is called once per frame
	void Update ()
	{
		if (Input.touchCount == 0)
			return;

		// Vertical drag is inverted; e.g. delta (10, 4) with factor 0.5 adds -2 to x and 5 to y.
		float verticalAngleOffset = (Input.GetTouch (0).deltaPosition.y * -1f * RotationSpeedFactor);
		float horizontalAngleOffset = (Input.GetTouch (0).deltaPosition.x * 1f * RotationSpeedFactor);

		transform.localEulerAngles = new Vector3 (transform.localEulerAngles.x + verticalAngleOffset, transform.localEulerAngles.y + horizontalAngleOffset, transform.localEulerAngles.z);
    }
}
