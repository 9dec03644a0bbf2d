/*
 * Shows the settings screen. Awake builds the orientation's prefab under the UI root, and enabling
 * the scene resets the ad controller and switches ads and analytics to the settings slot.
 */
using System;
using UnityEngine;

public class SceneConfig : SceneBase
{
	[SerializeField]
	private GameObject _uiRoot;

	[SerializeField]
	private string _portraitPrefabPath = string.Empty;

	[SerializeField]
	private string _landscapePrefabPath = string.Empty;

	private void Awake()
	{
		string prefabPath = (!AppManager.IsPortrait()) ? this._landscapePrefabPath : this._portraitPrefabPath;
		Helper.Instantiate(prefabPath, this._uiRoot, true);
		// This runs after the prefab is instantiated, so a button brought in by the prefab can be
		// found and removed.
		UnityEngine.Object.Destroy(Helper.FindChild(base.gameObject, "AchievementButton", true));
	}

	private void Start()
	{
		Texture2D blurTexture;
		Helper.CaptureScreen(this, out blurTexture);
		TransactionManager.Hide();
		AudioManager.DirectBgmOut(2, BgmDataIndex.TITLE, 0);
	}

	private void OnEnable()
	{
		// The value is fixed at 1, so the branch always runs and isChangeOrientation ends up
		// false.
		int changeOrientation = 1;
		ConfigWindow.isChangeOrientation = (changeOrientation != 0);
		if (changeOrientation != 0)
		{
			ConfigWindow.isChangeOrientation = false;
			AdXController.Destroy();
			AdXController.init();
		}
		ADGController.hide("all");
		ADGController.show("setting");
		SeltabexGoogleAnalytics.SendScreen("/setting");
	}

	private void OnDisable()
	{
		ADGController.hide("setting");
	}
}
