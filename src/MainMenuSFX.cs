using UnityEngine;

/// <summary>
/// Menu click and error sounds, played through AudioManager so the effects toggle applies.
/// </summary>
public class MainMenuSFX : MonoBehaviour
{
	public AudioClip clickSfx;
	public AudioClip errorSfx;

	public void PlaySFX()
	{
		UnitySingleton<AudioManager>.Instance.PlaySFX(clickSfx);
	}

	public void PlayErrorSfx()
	{
		UnitySingleton<AudioManager>.Instance.PlaySFX(errorSfx);
	}
}
