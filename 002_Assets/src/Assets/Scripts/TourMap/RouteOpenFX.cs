/*
 * Waits _duration seconds of summed frame time, then swaps the route sprite to its unlocked image,
 * runs the callback and destroys its own GameObject.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// コースのルートが開く演出 (ルート画像を開いた絵に替え、終わったら知らせて消える)
/// </summary>
public class RouteOpenFX : MonoBehaviour
{
	private const string UNLOCKED_ROUTE_FILE_FORMAT = "bg_root{0}{1:D2}";
	private const string SIX_STAGE_FILE_OPTION = "dx3_";

	[SerializeField]
	private float _duration = 1.0f;

	public void InitAndPlay(bool isSixStage, int course, UISprite route, Action callback)
	{
		StartCoroutine(Play(isSixStage, course, route, callback));
	}

	private IEnumerator Play(bool isSixStage, int course, UISprite route, Action callback)
	{
		float elapsed = 0f;
		while (elapsed < _duration)
		{
			elapsed += Time.deltaTime;
			yield return null;
		}

		if (route != null)
		{
			// For example, a six-stage course 3 gives bg_rootdx3_03. Otherwise course 12 gives
			// bg_root12. D2 pads the course to two digits.
			route.spriteName = string.Format(UNLOCKED_ROUTE_FILE_FORMAT, isSixStage ? SIX_STAGE_FILE_OPTION : string.Empty, course);
		}
		if (callback != null)
		{
			callback();
		}
		Destroy(gameObject);
	}
}
