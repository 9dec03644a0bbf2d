/*
 * Static ad entry points whose bodies are empty, so calling them does nothing.
 */
using UnityEngine;

public class AdManager : MonoBehaviour
{
	public static bool istouchCkeck = false;

	void Start () {
	}

	public static void OnShowResultBanner()
	{
	}

	public static void HideBanner()
	{
	}

	public static void HideIcon()
	{
	}
}
