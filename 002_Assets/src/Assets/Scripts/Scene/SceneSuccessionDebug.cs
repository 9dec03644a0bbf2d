/*
 * Debug screen whose buttons write PlayerPrefs progress up to a chosen city and course, or return
 * to the boot scene.
 */
using UnityEngine;

public class SceneSuccessionDebug : SceneBase
{
	void OnGUI()
	{
		if (GUILayout.Button("ToSplash", GUILayout.Width(256f), GUILayout.Height(128f)))
		{
			AppManager.ChangeScene(SceneName.SceneBoot);
		}
		if (GUILayout.Button("1-5", GUILayout.Width(256f), GUILayout.Height(128f)))
		{
			PushData(1, 5);
		}
		if (GUILayout.Button("10-4", GUILayout.Width(256f), GUILayout.Height(128f)))
		{
			PushData(10, 4);
		}
		if (GUILayout.Button("10-5", GUILayout.Width(256f), GUILayout.Height(128f)))
		{
			PushData(10, 5);
		}
		if (GUILayout.Button("17-4", GUILayout.Width(256f), GUILayout.Height(128f)))
		{
			PushData(17, 4);
		}
		if (GUILayout.Button("17-5", GUILayout.Width(256f), GUILayout.Height(128f)))
		{
			PushData(17, 5);
		}
	}

	/// <summary>
	/// Marks every city before lastStage as fully cleared, with all five courses unlocked at medal
	/// value 3, then unlocks lastStage and its courses 1 to lastCourse. For example, PushData(10,
	/// 4) fills cities 1 to 9 and courses 1 to 4 of city 10, and a lastStage of 1 skips the first
	/// loop.
	/// </summary>
	private void PushData(int lastStage, int lastCourse)
	{
		for (int i = 1; i <= lastStage - 1; i++)
		{
			PlayerPrefs.SetInt("City_" + i + "_unlock", 1);
			for (int k = 1; k <= 5; k++)
			{
				PlayerPrefs.SetInt("City_" + i + "_" + k + "_unlock", 1);
				PlayerPrefs.SetInt("City_" + i + "_" + k + "_medal", 3);
			}
		}
		PlayerPrefs.SetInt("City_" + lastStage + "_unlock", 1);
		for (int j = 1; j <= lastCourse; j++)
		{
			PlayerPrefs.SetInt("City_" + lastStage + "_" + j + "_unlock", 1);
			PlayerPrefs.SetInt("City_" + lastStage + "_" + j + "_medal", 3);
		}
	}
}
