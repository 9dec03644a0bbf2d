using UnityEngine;

/// <summary>
/// デバッグ出力
/// </summary>
public class DebugLog
{
	public static void D(string message)
	{
		Debug.Log(message);
	}
}
