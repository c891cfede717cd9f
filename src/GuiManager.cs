using System;

/// <summary>
/// Pause notice of the in-game GUI (true = paused); MainTheme ducks the music on it.
/// </summary>
public class GuiManager
{
	public static event Action<bool> OnPauseTheGame;
}
