/*
 * Adds the received pieces to the save data before the dialog is built from its prefab under the
 * current scene object. The message always states the piece count. A second line is added only
 * when AddRevivePiece reports completion above 0, and the text is set only if the label is wired.
 */
using UnityEngine;

/// <summary>
/// 復活の卵の破片をもらった時のダイアログ (破片を加え、そろった分を復活の卵に引き換える)
/// </summary>
public class RevivePieceGetDialog : ScaleInDialog
{
	private const string PREFAB_PATH = "Prefabs/Dialogs/RevivePieceGetDialog";
	private const string PIECE_MESSAGE_FORMAT = "復活の卵の破片を{0}個もらいました。";
	private const string REVIVE_MESSAGE_FORMAT = "\n破片がそろって、復活の卵が{0}個になりました。";

	[SerializeField]
	private UILabel _messageLabel;

	/// <summary>
	/// 破片を加えてダイアログを出す
	/// </summary>
	public static RevivePieceGetDialog CreateAndAddPiece(int pieceCount)
	{
		int completion;
		DataManager.SaveData.AddRevivePiece(pieceCount, out completion);

		GameObject obj = Helper.InstantiateWithParent(PREFAB_PATH, AppManager.CurrentSceneObject, true);
		RevivePieceGetDialog dialog = obj.GetComponent<RevivePieceGetDialog>();
		string message = string.Format(PIECE_MESSAGE_FORMAT, pieceCount);
		if (completion > 0)
		{
			message += string.Format(REVIVE_MESSAGE_FORMAT, completion);
		}
		if (dialog._messageLabel != null)
		{
			dialog._messageLabel.text = message;
		}
		return dialog;
	}

	public void OnCloseClick_FromNGUI()
	{
		AudioManager.SeOut(SeDataIndex.SE_CANCEL);
		Close();
	}
}
