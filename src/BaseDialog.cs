using UnityEngine;
using DG.Tweening;

/// <summary>
/// Base of every dialog that UGUIManager opens; its dialogType picks the prefab. Closing fades the
/// dialog's CanvasGroup out in real time (so it also works while the game is paused) and then
/// destroys the dialog.
/// </summary>
public class BaseDialog : MonoBehaviour
{
	public UGUIManager.DialogType dialogType;

	private CanvasGroup _group;

	/// <summary>
	/// The CanvasGroup on the dialog's root, added when the prefab has none. Read lazily, since
	/// subclasses declare their own Awake.
	/// </summary>
	protected CanvasGroup group
	{
		get
		{
			if (_group == null)
			{
				_group = GetComponent<CanvasGroup>();
				if (_group == null)
				{
					_group = gameObject.AddComponent<CanvasGroup>();
				}
			}
			return _group;
		}
	}

	/// <summary>
	/// Closes the dialog; 0.3 s lets a slide-out started just before (GamePanel) finish.
	/// </summary>
	public void DestoryObj()
	{
		Close(0.3f);
	}

	/// <summary>
	/// Closes the EndPanel once its 0.5 s closing tweens are done.
	/// </summary>
	protected void DestoryEndPanel()
	{
		Close(0.5f);
	}

	private void Close(float duration)
	{
		GameObject obj = gameObject;
		group.DOFade(0, duration).SetUpdate(true).OnComplete(() =>
		{
			Destroy(obj);
		});
	}
}
