/*
 * Static registration, device-token and notification-clearing hooks whose bodies are empty.
 */
using UnityEngine;

public class Apns : MonoBehaviour
{
	public static void Register()
	{
	}
	
	// デバイストークンの取得
	public static void getDeviceToken()
	{
	}
	
	// ローカル通知のクリア
	public static void ClearNotifications()
	{
	}
}
