using UnityEngine;

/// <summary>
/// ヘルプ画面 (ヘルプ画像のパスと、場面転換中に出すヘルプ付きの画面)
/// </summary>
public class HelpScreen : MonoBehaviour
{
	/// <summary> ヘルプ画像 (画像のバイト列の TextAsset) の Resources パス </summary>
	private const string HELP_PATH_FORMAT = "Help/TextureHelp{0:00}";

	/// <summary>
	/// ヘルプ ID の画像のパスを得る
	/// </summary>
	public static string GetPath(int helpID)
	{
		return string.Format(HELP_PATH_FORMAT, helpID);
	}

	/// <summary>
	/// 場面転換中の画面を出す (withHelp が 0 以外ならヘルプ画像付き、longWait が 0 以外なら長待ち表示)
	/// </summary>
	public void MakeHelpScreen(int helpID, int withHelp, int longWait)
	{
		TransactionManager.Show(withHelp != 0, helpID);
		if (longWait != 0)
		{
			TransactionManager.ShowAsLongWait();
		}
	}
}
