/*
 * Shows the stage unlock confirmation in one of two modes: unlockable, or too few coins.
 * CreateUnlockable and CreateNotEnough both go through Create, which instantiates the prefab, sets
 * the coin count, callback and video-ad option, and then applies the mode. SetMode restyles the
 * coin label, message and button for that mode. Update reapplies the mode whenever _mode differs
 * from the last one applied. Pressing the button runs the callback and closes the dialog, except
 * in the not-enough mode.
 */
using System;
using UnityEngine;

/**
* @brief ステージアンロック確認ダイアログ
*/
public class StageUnlockDialog : ScaleInDialog {
	// モード
	private enum Mode {
		Unlockable = 0, //!< ステージがアンロックできる
		NotEnough,      //!< ステージがアンロックできない（コイン数不足）
	}

	//!< 自身のプレハブのパス
	private const string SELF_PREFAB_PATH = "Prefabs/TourMap/TourStageUnlock";
	//!< コイン数ラベル
	[SerializeField]
	private UILabel _coinLabel = null;
	//!< メッセージラベル
	[SerializeField]
	private UILabel _messageLabel = null;
	//!< ボタンのスプライト画像
	[SerializeField]
	private UISprite _buttonSprite = null;

	//!< 必要なコイン数
	private int _needCoins = 0;
	//!< 前回のモード
	private Mode _prevMode = Mode.Unlockable;
	//!< ビデオ広告を見る機能を使うか
	private bool _showVideoAd = true;
	//!< 現在のモード
	[SerializeField]
	private Mode _mode = Mode.Unlockable;

	// アンロック可能時の表示要素
	[SerializeField]
	private Color _unlockableColor = Color.black;
	[SerializeField]
	private int _unlockableFontSize = 22;
	[SerializeField]
	private string _unlockableMessage = string.Empty;
	[SerializeField]
	private string _unlockableButtonName = string.Empty;

	// アンロック不可時の表示要素
	[SerializeField]
	private Color _notEnoughColor = Color.red;
	[SerializeField]
	private int _notEnoughFontSize = 30;
	[SerializeField]
	private string _notEnoughMessage = string.Empty;
	[SerializeField]
	private string _notEnoughButtonName = string.Empty;

	/**
	* @brief 必要なコイン数のプロパティ
	*/
	public int NeedCoins {
		get { return _needCoins; }
		set {
			_needCoins = value;
			// Setting the count also writes it to the label, e.g. 30 shows "30".
			_coinLabel.text = string.Empty + _needCoins;
		}
	}

	/**
	* @brief 動画を再生して開放といった機能を使うか
	*/
	public bool ShowVideoAd {
		get { return _showVideoAd; }
		set {
			_showVideoAd = value;
			// In NotEnough mode the message shows regardless of this setting; otherwise it follows
			// the video-ad option.
			_messageLabel.gameObject.SetActive(_mode == Mode.NotEnough || ShowVideoAd);
		}
	}

	/**
	* @brief ボタンが押された際のコールバック
	*/
	public Action Callback {
		get; set;
	}

	// Update is called once per frame
	void Update () {
		// _mode is serialized, so a change made to it outside SetMode is picked up and applied on
		// the next frame.
		if(_mode != _prevMode) {
			SetMode(_mode);
			_prevMode = _mode;
		}
	}

	// モード切り替え
	private void SetMode(Mode mode) {
		switch(mode) {
		case Mode.Unlockable:
			_coinLabel.color = _unlockableColor;
			_messageLabel.fontSize = _unlockableFontSize;
			_messageLabel.text = _unlockableMessage;
			_buttonSprite.spriteName = _unlockableButtonName;
			_buttonSprite.color = Color.white;
			_messageLabel.gameObject.SetActive(ShowVideoAd);
			break;
		case Mode.NotEnough:
			_coinLabel.color = _notEnoughColor;
			_messageLabel.fontSize = _notEnoughFontSize;
			_messageLabel.text = _notEnoughMessage;
			_buttonSprite.spriteName = _unlockableButtonName;
			// In this mode the button is tinted dark grey and the message is shown regardless of
			// ShowVideoAd.
			_buttonSprite.color = new Color(0.3f, 0.3f, 0.3f, 1.0f);
			_messageLabel.gameObject.SetActive(true);
			break;
		}
		_mode = mode;
	}

	/**
	* @brief アンロック可能時のダイアログを生成する
	*/
	public static StageUnlockDialog CreateUnlockable(int needCoins, bool showVideoAd, Action callback) {
		return Create(Mode.Unlockable, needCoins, showVideoAd, callback);
	}

	/**
	* @brief アンロック不可時のダイアログを生成する
	*/
	public static StageUnlockDialog CreateNotEnough(int needCoins, bool showVideoAd, Action callback) {
		return Create(Mode.NotEnough, needCoins, showVideoAd, callback);
	}

	// インスタンス生成共通処理
	private static StageUnlockDialog Create(Mode mode, int needCoins, bool showVideoAd, Action callback) {
		var prefab = Resources.Load(SELF_PREFAB_PATH) as GameObject;
		var instance = AppManager.Instantiate(prefab, null);
		var component = instance.GetComponent<StageUnlockDialog>();

		// 初期化
		component.NeedCoins = needCoins;
		component.Callback = callback;
		// ShowVideoAd reads _mode while the prefab's serialized mode is still in place. SetMode
		// runs afterwards and sets the message visibility for the requested mode.
		component.ShowVideoAd = showVideoAd;
		component.SetMode(mode);

		return component;
	}

	/**
    * @brief NGUIから呼ばれる、ボタン押下のイベントハンドラ
    */
	public void OnUnlockClick_FromNGUI() {
		// With the video-ad option on, the button does nothing while offline. Without it, no
		// connection check is made.
		if(!ShowVideoAd || AppManager.CheckOnline()) {
			// 効果音を鳴らす
			AudioManager.SeOut(SeDataIndex.SE_KETTEI);

			// コールバックを呼ぶ
			if(Callback != null) {
				Callback();
			}

			// ダイアログを閉じる
			// Note: NotEnoughはいつまでも閉じられないようにしている
			if(_mode != Mode.NotEnough) {
				Close();
			}
		}
	}
}
