/*
 * Log, LogWarning and LogError each run their arguments through Format before handing the text to
 * Debug; the one-argument Assert calls the two-argument one with a fixed message.
 */
using UnityEngine;

/// <summary>
/// Formatted logging through Debug; Assert logs an error when its condition is false.
/// </summary>
public static class CDebug
{
	public static void Log(string format, params object[] args)
	{
		Debug.Log(Format(format, args));
	}

	public static void LogWarning(string format, params object[] args)
	{
		Debug.LogWarning(Format(format, args));
	}

	public static void LogError(string format, params object[] args)
	{
		Debug.LogError(Format(format, args));
	}

	public static void Assert(bool condition)
	{
		Assert(condition, "Assertion failed");
	}

	public static void Assert(bool condition, string message)
	{
		if (!condition)
			Debug.LogError(message);
	}

	private static string Format(string format, object[] args)
	{
		// With no arguments string.Format is skipped, so a plain message containing braces, such
		// as "{x}", is logged as written.
		return args == null || args.Length == 0 ? format : string.Format(format, args);
	}
}
