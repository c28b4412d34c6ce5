/*
 * Inspector context-menu helpers that restart the DOTween animations on this GameObject.
 */
using UnityEngine;
using DG.Tweening;
public class TestDotween : MonoBehaviour
{

	// Use this for initialization
	void Start()
	{

	}
	[ContextMenu("Restart")]
	public void Restart()
	{
		foreach (var anim in GetComponents<DOTweenAnimation>())
		{
			anim.DORestart(false);
		}
	}
	[ContextMenu("ReWind")]
	public void ReWind()
	{
		// Restarts the tweens that target this Transform; true includes their delays.
		DOTween.Restart(transform, true);
	}
}
