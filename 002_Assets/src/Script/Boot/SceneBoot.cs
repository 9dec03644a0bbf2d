/*
 * Waits a quarter of a second, then loads the scene named by the _nextScene enum value.
 */
using System.Collections;
using UnityEngine;

public class SceneBoot : MonoBehaviour
{
	[SerializeField]
	private SceneName _nextScene = SceneName.SceneSplash;

	private IEnumerator Start()
	{
		yield return new WaitForSeconds(0.25f);
		Application.LoadLevel(this._nextScene.ToString());
		yield break;
	}
}
