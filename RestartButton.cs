/*
 * Handles the restart button: if the game director allows input, it broadcasts a restart
 * notification, then moves the button mesh down and back up and flashes the label yellow then
 * white.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class RestartButton : MonoBehaviour
{
	public Text text;
	public Transform RestartButtonMesh;
	[SerializeField]
	private Space TweenSpace;
	/// <summary>
	/// Both positions are read in the space chosen by TweenSpace, either world or local.
	/// </summary>
	public Vector3 StartPosition = new Vector3(7.75f, 3.8f, 1.88f);
	public Vector3 PressedPosition = new Vector3(7.628f, 3.66f, 2.13f);
	[Tooltip("按下去到最底部所用时间")]
	public float PressTweenDuration = 0.15f;
	[Tooltip("弹起来所用时间")]
	public float BounceTweenDuration = 0.15f;
	public void RestartGame()
	{
		if (!GameDirector.CanRespone)
		{
			return;
		}
		NotificationCenter.DefaultCenter().PostNotification(new Notification(this, "RestartGame", null));
		if (TweenSpace == Space.World)
		{
			// The bounce back is chained in OnComplete, so it starts only once the press reaches
			// the bottom.
			RestartButtonMesh.DOMove(PressedPosition, PressTweenDuration).SetAutoKill(true).OnComplete(delegate
			{
				RestartButtonMesh.DOMove(StartPosition, BounceTweenDuration).SetAutoKill(true);
			});
		}
		else
		{
			RestartButtonMesh.DOLocalMove(PressedPosition, PressTweenDuration).SetAutoKill(true).OnComplete(delegate
			{
				RestartButtonMesh.DOLocalMove(StartPosition, BounceTweenDuration).SetAutoKill(true);
			});
		}
		text.DOColor(Color.yellow, 0.15f).OnComplete(() =>
		{
			text.DOColor(Color.white, 0.15f).SetAutoKill(true);
		});
	}
}
