/// <summary>
/// Channel of a sound played by AudioManager; each channel can be muted on its own.
/// </summary>
public enum SoundType
{
	SFX,
	Music
}
