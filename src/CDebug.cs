/*
 * Forwards log messages and debug lines to UnityEngine.Debug only when Debug.isDebugBuild is true.
 * The editor and development builds therefore run these calls, and release players skip them. Each
 * parameter passes through unchanged.
 */
using System;
using Object = UnityEngine.Object;
using Debug = UnityEngine.Debug;
using Color = UnityEngine.Color;
using Vector3 = UnityEngine.Vector3;

public static class CDebug
{
	public static void Log(System.Object message, Object context = null)
	{
		if (Debug.isDebugBuild)
		{
			Debug.Log(message, context);
		}
	}
	
	public static void LogWarning(System.Object message, Object context = null)
	{
		if (Debug.isDebugBuild)
		{
			Debug.LogWarning(message, context);
		}
	}
	
	public static void LogError(System.Object message, Object context = null)
	{
		if (Debug.isDebugBuild)
		{
			Debug.LogError(message, context);
		}
	}
	
	/// <summary>
	/// new Color() has all four channels at zero, so a call without a colour passes a fully
	/// transparent black.
	/// </summary>
	public static void DrawLine(Vector3 start, Vector3 end, Color color = new Color(), float duration = 0, bool depthTest = false)
	{
		if (Debug.isDebugBuild)
		{
			Debug.DrawLine(start, end, color, duration, depthTest);
		}
	}

	public static void DrawRay(Vector3 start, Vector3 dir, Color color = new Color(), float duration = 0, bool depthTest = false)
	{
		if (Debug.isDebugBuild)
		{
			Debug.DrawRay(start, dir, color, duration, depthTest);
		}
	}
}
