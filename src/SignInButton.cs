using System;

/// <summary>
/// Daily sign-in notice: OnSuccessSignIn tells listeners (RoleUIPanel) that a sign-in reward has
/// been saved, so they refresh what it may have unlocked.
/// </summary>
public static class SignInButton
{
	public static event Action OnSuccessSignIn;

	/// <summary>
	/// Raises OnSuccessSignIn; call it after the reward is written to PlayerPrefs.
	/// </summary>
	public static void SuccessSignIn()
	{
		if (OnSuccessSignIn != null)
		{
			OnSuccessSignIn();
		}
	}
}
