/*
 * Queues result-screen notices and shows them one at a time: whenever no dialog is open, Update
 * opens a notice dialog for the head of the queue and removes that entry. IsShowingInfo stays true
 * until the queue is empty and the last dialog reference is gone. removeButton destroys the
 * serialized buttons.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// リザルト画面のメニュー (Main Camera に付く): ボタンとお知らせのリスト
/// </summary>
public class ResultMenu : MonoBehaviour {

	/// <summary>
	/// リザルト画面に出すお知らせ
	/// </summary>
	public class InfoStack {
		public string Message { get; private set; }
		public bool Flag { get; private set; }
		public int Value { get; private set; }

		public InfoStack(string message, bool flag, int value) {
			Message = message;
			Flag = flag;
			Value = value;
		}
	}

	// リザルト画面のボタン
	[SerializeField]
	private GameObject[] _buttons = new GameObject[0];

	private List<InfoStack> _infoList = new List<InfoStack>();
	private CommonDialog _infoDialog;

	/// <summary>
	/// お知らせを追加する
	/// </summary>
	public void AddInfoList(InfoStack info) {
		_infoList.Add(info);
	}

	/// <summary>
	/// 見せているお知らせか、まだ見せていないお知らせがある
	/// </summary>
	public bool IsShowingInfo {
		// MainGame.BackToMapAfter polls this and waits until it turns false before changing scene.
		get { return _infoList.Count > 0 || _infoDialog != null; }
	}

	// お知らせを一つずつダイアログで見せる (閉じたら次)
	private void Update() {
		// Only the Message of each entry is passed to the dialog.
		if (_infoList.Count > 0 && _infoDialog == null) {
			_infoDialog = CommonDialog.CreateNotice(_infoList[0].Message);
			_infoList.RemoveAt(0);
		}
	}

	/// <summary>
	/// リザルト画面のボタンを消す (別の画面へ移るとき)
	/// </summary>
	public void removeButton() {
		foreach (GameObject button in _buttons) {
			if (button != null) {
				Destroy(button);
			}
		}
		// Replaced with an empty array so a second call finds nothing left to destroy.
		_buttons = new GameObject[0];
	}
}
