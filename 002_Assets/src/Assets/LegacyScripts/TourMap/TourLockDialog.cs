/*
 * Shows the dialog opened from a locked icon. Create instantiates the prefab under a parent, or
 * under the current scene object when none is given, and Init fills the title, message and image
 * from per-series arrays. The unlock button sends the player to the shop scene. The purchase
 * handlers record the product in save data and save it, detach both handlers from PurchaseManager
 * and reset the static selection flag, which Start also clears once the database is ready.
 */
using System;
using System.Collections;
using UnityEngine;

/**
* @brief ロックアイコンをタップした際に表示するダイアログ
*/
public class TourLockDialog : ScaleInDialog {
	private const string SELF_PATH = "Prefabs/Common/TourLockDialog";
	[SerializeField]
	private UILabel _titleLabel = null;
	[SerializeField]
	private UILabel _messageLabel = null;
	[SerializeField]
	private UISprite _imageSprite = null;
	[SerializeField]
	private string[] _title = new string[6];
	[SerializeField]
	private string[] _message = new string[6];
	[SerializeField]
	private string[] _spriteName = new string[6];
	private int _targetSeries = 1;
	
	private bool _isInitialized = false;
	/// <summary>
	/// Static, so every instance shares it and it outlives any one dialog. Start and both purchase
	/// handlers set it back to false.
	/// </summary>
	private static bool _isSelected = false;
	
	public static bool IsSelected {
		get { return _isSelected; }
		set { _isSelected = value; }
	}

	/**
	* @brief 生成処理
	*/
	public static TourLockDialog Create(int series, GameObject parent = null) {
		var instance = Helper.InstantiateWithParent(SELF_PATH, parent ?? AppManager.CurrentSceneObject);
		var component = instance.GetComponent<TourLockDialog>();
		component.Init(series);

		return component;
	}

	IEnumerator Start() {
		while(!DataManager.IsReadyDatabase) {
			yield return 0;
		}
		_isSelected = false;
	}

	/**
	* @brief 初期化処理
	*/
	private void Init(int series) {
		// Only the first call takes effect, so a later Init cannot overwrite the labels.
		if(_isInitialized) {
			return;
		}
		_targetSeries = series;
		
		// Series 2 reads entry 0 of each array, series 3 reads entry 1, and so on.
		_titleLabel.text = _title[_targetSeries -2];
		_messageLabel.text = _message[_targetSeries -2];
		_imageSprite.spriteName = _spriteName[_targetSeries -2];

		// おわり
		_isInitialized = true;
	}

	/**
	* @brief 解放ボタン押下時のイベントハンドラ
	*/
	public void OnUnlockButton_FromNGUI() {
		// 効果音を鳴らす
		AudioManager.SeOut(SeDataIndex.SE_KETTEI);

		AppManager.ShowScene(SceneName.SceneShop);
		Close();
	}

	// 購入成功時のハンドラ
	private void OnPurchaseComplete(string productId, DateTime purchaseTime) {
		// 購入したので購入フラグを立てる
		DataManager.SaveData.TourPurchasedFlagMap[productId] = true;
		DataManager.Save();

		// ハンドラ登録解除
		PurchaseManager.OnPurchaseComplete -= OnPurchaseComplete;
		// Both handlers are detached on success and on error alike, so neither runs again for a
		// later purchase.
		PurchaseManager.OnPurchaseError -= OnPurchaseError;
		
		// ダイアログを閉じる
		CommonDialog.CloseForefront();

		// 背景セールフラグをもとに戻す
		_isSelected = false;

		// コモンダイアログのボタンの状態を更新させる
		CommonMenu.UpdateButtonState();

		AppManager.ReloadScene(true);
	}

	// 購入エラー時のハンドラ
	private void OnPurchaseError() {
		// ハンドラ登録解除
		PurchaseManager.OnPurchaseComplete -= OnPurchaseComplete;
		PurchaseManager.OnPurchaseError -= OnPurchaseError;

		// ダイアログを閉じる
		CommonDialog.CloseForefront();

		// 背景セールフラグをもとに戻す
		_isSelected = false;
	}
}
