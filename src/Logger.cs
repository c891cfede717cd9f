using UnityEngine;

/// <summary>
/// The project's log, written through Debug.Log and Debug.LogError.
/// </summary>
public static class Logger
{
	public static void Log(string message)
	{
		Debug.Log(message);
	}

	public static void LogError(string message)
	{
		Debug.LogError(message);
	}
}
