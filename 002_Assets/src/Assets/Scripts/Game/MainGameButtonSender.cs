/*
 * Gives UI callbacks static entry points that forward to the MainGame set in the Inspector of the
 * singleton instance. Retry instead restarts the game scene through AppManager and does not touch
 * MainGame.
 */
using UnityEngine;

public class MainGameButtonSender : SingletonMonoBehaviour<MainGameButtonSender>
{
	[SerializeField]
	MainGame _mainGame;

	public static void OnPrintReStar(bool value)
	{
		Instance._mainGame.OnPrintReStart_FromNGUI(value);
	}

	public static void OnReStart()
	{
		Instance._mainGame.OnReStart_FromNGUI();
	}

	public static void OnPrintGranpriScreenClose()
	{
		Instance._mainGame.OnPrintGranpriScreenClose_FromNGUI();
	}

	public static void OnPauseClick()
	{
		Instance._mainGame.OnPauseClick_FromNGUI();
	}

	public static void OnBackClick()
	{
		Instance._mainGame.OnBackClick_FromNGUI();
	}

	public static void OnRetryClick()
	{
		AppManager.StartGameScene(true);
	}

	public static void OnReviveClick()
	{
		Instance._mainGame.OnReviveClick_FromNGUI();
	}

	public static void OnResumeClick()
	{
		Instance._mainGame.OnResumeClick_FromNGUI();
	}
}
