/*
 * On click, switches to TargetScene through AppManager.ShowScene when IsCacheCurrent is set, and
 * through ChangeScene otherwise.
 */
using UnityEngine;

public class SceneChangeButton : MonoBehaviour
{

	#region Member Varibales

	public SceneName TargetScene;
	public bool IsCacheCurrent = true;

	#endregion

	#region Method

	private void OnClick()
	{
		if(IsCacheCurrent)
		{
			AppManager.ShowScene(TargetScene.ToString());
		}
		else
		{
			AppManager.ChangeScene(TargetScene.ToString());
		}
	}

	#endregion
}
