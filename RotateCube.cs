/*
 * Turns the object tagged MagicCube a quarter turn about the world up axis over half a second:
 * direction 1 turns -90 degrees, -1 turns +90, and other values do nothing.
 */
using UnityEngine;
using System.Collections;

public class RotateCube : MonoBehaviour
{
	public AnimationCurve curve;

	private Transform cube;

	private bool canRotate = true;

	void Awake()
	{
		cube = GameObject.FindGameObjectWithTag("MagicCube").transform;
		// Replaces any curve set in the Inspector with a linear ramp, so the turn runs at constant
		// speed.
		curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
	}

	public void Rotate(int direction)
	{
		if (direction == 1)
		{
			StartCoroutine(RotateAround(Vector3.up, 0.5f, -90));
		}
		else if (direction == -1)
		{
			StartCoroutine(RotateAround(Vector3.up, 0.5f, 90));
		}
	}

	IEnumerator RotateAround(Vector3 axis, float duration, float angle)
	{
		canRotate = false;
		float timer = 0f;
		float angleCorrector = 0f;

		while (timer < duration)
		{
			float pre = curve.Evaluate(timer / duration) * angle;
			float cur = curve.Evaluate((timer + Time.deltaTime) / duration) * angle;
			angleCorrector += cur - pre;
			cube.RotateAround(cube.position, axis, cur - pre);
			timer += Time.deltaTime;
			yield return null;
		}

		// Adds whatever the per-frame steps missed or overshot. For example, -90 minus an applied
		// -89.2 gives a last step of -0.8, so the cube ends exactly on the target angle.
		cube.RotateAround(cube.position, axis, angle - angleCorrector);
		canRotate = true;
	}
}
