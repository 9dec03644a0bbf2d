/*
 * Wraps a rewarded-video ad SDK behind static calls. Init sets the Android app id and registers
 * this object to receive SDK callbacks, which arrive in MovieRewardCallback as numeric event
 * codes. PlayMovie mutes background music and clears the reward flag. The finish and close events
 * then restore the music, report the reward and run the caller's callback. Two callback styles
 * exist: ShowVideoAd gets reward info at finish, while ShowVideoAndPlayedCallback gets a plain
 * action run at close only if the video was finished.
 */
using UnityEngine;
using System.Collections;

public class AdfurikunController : SingletonMonoBehaviour<AdfurikunController>
{
	public delegate void ShowableCheckCallback(bool showable);
	public delegate void PlayAdCallback(AdRewardInfo info);

	static ShowableCheckCallback _showableCheckCallback = null;
	static PlayAdCallback _playAdCallback = null;

	private static AdRewardInfo _reward;

	private static System.Action _playedAdCallback;
	private static string logText = string.Empty;

	private static AdfurikunController mInstance;


	#region 広告システム

	[SerializeField]
	string _iOSAppId = "[YOUR_IOS_APP_ID]";
	[SerializeField]
	string _androidAppId = "[YOUR_IOS_ANDROID_ID]";

	private static string _appId = string.Empty;

	private enum SCENE_STATE
	{
		MAIN = 0,
		QUIT_WAIT,
		QUIT,
		END
	}

	private static SCENE_STATE sceneState;

	static bool initialized = false;

	static bool rewarded = false;

	static bool callprepare = false;


	static public void CheckShowable(ShowableCheckCallback callback)
	{
			// Before Init has run, this starts it on the singleton and reports false; the caller
			// must check again later.
			if (!initialized){
				print ("Adfurikun is not initialie");
				Instance.Init ();
				callback (false);
			}else {
				if (AdfurikunController.IsPrepared ()) {
					print ("Adfurikun is prepared");
					callback (true);
				} else {
					print ("Adfurikun is not prepared");
					callback (false);
				}
			}
	}

	/// <summary>
	///  プレハブが生成した時にインスタンスを設定し破棄されないようにする
	/// </summary>
	public void Awake ()
	{
		// Keeps the first instance across scene loads and destroys any later copy, so SDK
		// callbacks reach one object.
		if (mInstance == null) {
			mInstance = this;
			DontDestroyOnLoad (gameObject);
		} else {
			Destroy (gameObject);
		}
	}

	void Start ()
	{
			Init ();
	}

	void Init(){
		initialized = true;
			// The Android id is used on every platform; the iOS field is never read here.
			_appId = _androidAppId;
		AdfurikunMovieRewardUtility.instance.setMovieRewardSrcObject( this.gameObject );
			 callprepare = true;
	}

	void Update ()
	{
		// When set to QUIT_WAIT, the game quits two frames later by moving through QUIT and then
		// END.
		switch (sceneState) {
		case SCENE_STATE.MAIN:
			break;
		case SCENE_STATE.QUIT_WAIT:
			sceneState = SCENE_STATE.QUIT;
			break;
		case SCENE_STATE.QUIT:
			sceneState = SCENE_STATE.END;
			Application.Quit ();
			break;
		case SCENE_STATE.END:
			break;
		}
	}
	/// <summary>
	/// フルスクリーンタイプの広告表示
	/// </summary>
	static public bool ShowVideoAd (PlayAdCallback callback)
	{
		_playAdCallback = callback;
		PlayMovie ();
		// Always returns true, even if no ad was ready.
		return true;
	}

	static public void ShowVideoAdAndPlayedCallback (System.Action act)
	{
		_playedAdCallback = act;
		PlayMovie ();
	}

	static public void PlayMovie ()
	{
				if (DataManager.SaveData.SetBgmButtonEnable) {
					AudioManager.SetBgmEnabled (false);
				}
				// Reset so that only the first finish event after this play counts as a reward.
				rewarded = false;
				callprepare = false;
				AdfurikunMovieRewardUtility.instance.playMovieReward (_appId);
	}
	static public bool IsPrepared ()
	{
		return AdfurikunMovieRewardUtility.instance.isPreparedMovieReward (_appId);
	}

	static public void PrepareAd()
	{
		if (IsPrepared () == false) {
						if (callprepare == false) {
								callprepare = true;
						}
		}
	}
	public void DoCallBack (bool success)
	{
		// When an action callback is pending, reward reporting is left to the close event.
		if (_playedAdCallback != null) {
			return;
		}
		_reward = new AdRewardInfo ();
		if (success) {
			if (rewarded == false) {
				rewarded = true;
				// A repeated success for the same play reports false, so the reward is granted
				// once.
				_reward.isRewarded = true;
			} else {
				_reward.isRewarded = false;
			}
		} else {
			_reward.isRewarded = false;
		}
		
		_playAdCallback (_reward);
		
		
		
	}
	void MovieRewardCallback (ArrayList vars)
	{
		// vars holds the event code, then two ids that are read but not used.
		int type = (int)vars [0];
		string groupId = vars [1].ToString ();
		string aId = vars [2].ToString ();

		switch (type) {
		case 1:
			//[MOVIEREWARD_PREPARE_SUCCESS]動画リワード準備完了, 詳細なパラメータについてはドキュメントまで
			print ("################Adfuri PrepareSuccess");

			break;
		case 2:
			//[MOVIEREWARD_START_PLAY]動画リワード再生開始, 詳細なパラメータについてはドキュメントまで
			print ("################Adfuri StartPlaying");

			break;
		case 3:
			//[MOVIEREWARD_PLAY_FINISH]動画リワード再生終了(動画を最後まで見た場合), 詳細なパラメータについてはドキュメントまで
			DoCallBack(true);
			// Set here because DoCallBack returns early on the action-callback path, and case 5
			// needs this flag.
			rewarded = true;
			print ("################Adfuri FinishedPlaying");

					if (NormalGatyaButton.isSelectWatchMovie == true) {
							GatyaManager.AddGatyaTicket ();
							DataManager.Save ();
					}
			break;
		case 4:
			//[MOVIEREWARD_PLAY_FAILED]動画リワード再生失敗, 詳細なパラメータについてはドキュメントまで
			if (DataManager.SaveData.SetBgmButtonEnable) {
				AudioManager.SetBgmEnabled (true);
			}
			// A failed play drops the pending action without running it.
			_playedAdCallback = null;
			print ("################Adfuri FailedPlaying");

			break;
		case 5:
			//[MOVIEREWARD_AD_CLOSE]動画リワードを閉じた場合, 詳細なパラメータについてはドキュメントまで
			if (DataManager.SaveData.SetBgmButtonEnable) {
				AudioManager.SetBgmEnabled (true);
			}
			if (_playedAdCallback != null) {
				if (rewarded) {
					// The action runs only if the finish event came before close.
					_playedAdCallback ();
				}
				_playedAdCallback = null;
			}
			NormalGatyaButton.isSelectWatchMovie = false;
			print ("################Adfuri AdClose");

			break;
		default:
			print ("################Adfuri dont througn switch");
			break;
		}
	}
	#endregion

}
