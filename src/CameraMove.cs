using UnityEngine;
using DG.Tweening;

/// <summary>
/// On the main menu camera: moves it between its spots (0 start panel, 1 the panels opened from
/// it, 2 the panels one step further), taking each spot's position and rotation.
/// </summary>
public class CameraMove : MonoBehaviour
{
	public Transform[] spots;
	public float duration = 0.8f;

	/// <summary>
	/// The move starts from where the camera is, not from spot from, so a move that cuts another
	/// short still ends on spot to.
	/// </summary>
	public void Move(int from, int to)
	{
		transform.DOMove(spots[to].position, duration, false).SetEase(Ease.InOutQuad);
		transform.DORotate(spots[to].eulerAngles, duration, RotateMode.Fast).SetEase(Ease.InOutQuad);
	}
}
