using System;

/// <summary>
/// Addresses of the game server. The base is read from the environment variable GAME_SERVER_URL
/// (default http://127.0.0.1:8765/). Urls ending in "?" or "=" get their query appended by the
/// caller. Read in field initialisers, so every value is ready when the type is first used.
/// </summary>
public static class GameConfig
{
	static readonly string ServerUrl = GetServerUrl();

	public static readonly string gameUIUrl = ServerUrl + "config/switch?";
	public static readonly string LevelConfigUrl = ServerUrl + "config/levelstar";
	public static readonly string ProvinceSwitchConfigUrl = ServerUrl + "config/province";
	public static readonly string SignInServerDataUrl = ServerUrl + "signin/state?";
	public static readonly string SignInRewardUrl = ServerUrl + "signin/reward?r=";
	public static readonly string SignInUrl = ServerUrl + "signin/sign?";
	public static readonly string MobilePhoneFunctionUrl = ServerUrl + "activity/phone?";
	public static readonly string gameUrlMultipleAds = ServerUrl + "ads/tasks";
	public static readonly string gameUrlDownloadAD = ServerUrl + "ads/download";

	/// <summary>
	/// The game's app id sent to the ad server (placeholder: the real id is not known).
	/// </summary>
	public const string AppidIOS = "000000000";

	/// <summary>
	/// The user id is the device identifier the platform gives.
	/// </summary>
	public static string GetIdentifier()
	{
		return PhonePlatform.Device.Identifier;
	}

	static string GetServerUrl()
	{
		string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
		if (string.IsNullOrEmpty(url))
		{
			url = "http://127.0.0.1:8765/";
		}
		if (!url.EndsWith("/"))
		{
			url += "/";
		}
		return url;
	}
}
