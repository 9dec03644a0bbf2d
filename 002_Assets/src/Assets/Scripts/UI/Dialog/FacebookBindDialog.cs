/*
 * Links the account to Facebook or Twitter through PlaygieController. A bind click sets
 * BindingProcess, shows a busy notice without a close button, starts the async bind and subscribes
 * the finish, prompt and alert handlers. It also stores a lambda that unsubscribes exactly those
 * three from the matching events. Whichever handler fires first, or a resume from pause during a
 * bind, runs that lambda, closes the frontmost CommonDialog, clears BindingProcess and closes this
 * dialog. On success it also queues opening FriendPresentDialog, which OnTweenFinish_FromNGUI runs
 * after the closing tween and before destroying this object.
 */
using UnityEngine;

public class FacebookBindDialog : MonoBehaviour {

	#region Delegates
	delegate void ActionHandler();
	/// <summary>
	/// Takes the three handlers to unsubscribe, so one stored lambda can detach them from whichever
	/// service's event the click used.
	/// </summary>
	private delegate void CallbackReleaseHandler( System.Action onFinish, System.Action<string> onError, System.Action<string> onAlert );
	#endregion

	#region Serialize members

	[SerializeField]
	UILabel MessageLabel;

	[SerializeField]
	TweenScale Tweener;

	#endregion

	#region Private members

	bool CloseTrigger
	{
		get;
		set;
	}

	ActionHandler NextAction
	{
		get;
		set;
	}

	/// <summary>
	/// Blocks a second bind while one is pending; every exit path resets it.
	/// </summary>
	bool BindingProcess
	{
		get;
		set;
	}

	#endregion

	//コールバックをOFFに設定するハンドラー
	private FacebookBindDialog.CallbackReleaseHandler callbackReleaseHandler;
	
	void Awake()
	{
		SeltabexStockButton.ShowingDialog	= gameObject;
	}

	// Use this for initialization
	void Start ()
	{
		BindingProcess	= false;

		if(AppManager.CurrentSceneName == SceneName.SceneMainGame.ToString()){
			Helper.ChangeLayerRecursively(gameObject, 10);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	private void Close()
	{
		CloseTrigger	= true;
		Tweener.PlayReverse();
	}

	public void OnCloseClick_FromNGUI()
	{
		AudioManager.SeOut(SeDataIndex.SE_CANCEL);

		Close();
	}

	public void OnBindFBClick_FromNGUI()
	{
		// A second click while a bind is pending is ignored.
		if(BindingProcess){
			return;
		}
		BindingProcess	= true;

		AudioManager.SeOut(SeDataIndex.SE_KETTEI);

		// Passing false removes the close button, so this notice stays until CloseForefront
		// removes it.
		CommonDialog dialog	= CommonDialog.CreateNotice("通信中", false);
		if(AppManager.CurrentSceneName == SceneName.SceneMainGame.ToString()){
			Helper.ChangeLayerRecursively(dialog.gameObject, 10);
		}
		
		PlaygieController.asyncBindFacebookAccount();
		PlaygieController.asyncBindFacebookAccountCallback += OnBindFinish;
		PlaygieController.promptMessageCallback += OnBindError;
		PlaygieController.alertMessageCallback += OnBindAlert;

		//コールバックのOFFに、ハンドラーから指定できます
		callbackReleaseHandler	= (onFinish, onError, onAlert) => {
			PlaygieController.asyncBindFacebookAccountCallback -= onFinish;
			PlaygieController.promptMessageCallback -= onError;
			PlaygieController.alertMessageCallback -= onAlert;
		};

	}
	public void OnBindTwitterClick_FromNGUI()
	{
		if(BindingProcess){
			return;
		}
		BindingProcess	= true;

		AudioManager.SeOut(SeDataIndex.SE_KETTEI);

		CommonDialog dialog	= CommonDialog.CreateNotice("通信中", false);
		if(AppManager.CurrentSceneName == SceneName.SceneMainGame.ToString()){
			Helper.ChangeLayerRecursively(dialog.gameObject, 10);
		}

		PlaygieController.asyncBindTwitterAccount();
		PlaygieController.asyncBindTwitterAccountCallback += OnBindFinish;

		PlaygieController.promptMessageCallback += OnBindError;
		PlaygieController.alertMessageCallback += OnBindAlert;

		//コールバックのOFFに、ハンドラーから指定できます
		callbackReleaseHandler	= (onFinish, onError, onAlert) => {
			PlaygieController.asyncBindTwitterAccountCallback -= onFinish;
			PlaygieController.promptMessageCallback -= onError;
			PlaygieController.alertMessageCallback -= onAlert;
		};
	}

	private void OnBindFinish()
	{
		// Queued rather than run now: it fires from OnTweenFinish_FromNGUI after the reverse tween
		// started by Close.
		NextAction	= () => {
			Helper.InstantiateWithParent("Prefabs/Dialogs/FriendPresentDialog", AppManager.CurrentSceneObject );
		};
		callbackReleaseHandler(OnBindFinish, OnBindError, OnBindAlert);

		// Closes the highest-depth CommonDialog, normally the busy notice created on click.
		CommonDialog.CloseForefront();

		// Notifies the scene object of the binding change via SendMessage before this dialog
		// closes.
		AppManager.CurrentSceneObject.SendMessage( "OnChangeSNSBinding" );
		BindingProcess	= false;

		Close();
	}

	private void OnBindError(string message)
	{
		callbackReleaseHandler(OnBindFinish, OnBindError, OnBindAlert);
		CommonDialog.CloseForefront();

		// Unlike the busy notice, this notice keeps its close button (the default).
		CommonDialog dialog	= CommonDialog.CreateNotice("エラーが発生しました。\n通信環境の良い場所で再度おためしください。" );
		if(AppManager.CurrentSceneName == SceneName.SceneMainGame.ToString()){
			Helper.ChangeLayerRecursively(dialog.gameObject, 10);
		}
		
		BindingProcess	= false;
		Close();
	}

	private void OnBindAlert(string message)
	{
		callbackReleaseHandler(OnBindFinish, OnBindError, OnBindAlert);
		CommonDialog.CloseForefront();

		CommonDialog dialog;
		// Alert text containing that key gets the flight-mode message; any other alert gets the
		// general network message.
		if(message.Contains("ALERT/NetworkFlightMode")){
			dialog	= CommonDialog.CreateNotice("エラーが発生しました。\n機内モードの設定をご確認の上、\n再度おためしください。" );
		} else {
			dialog	= CommonDialog.CreateNotice("エラーが発生しました。\n通信環境の良い場所で再度おためしください。" );
			
		}
		if(AppManager.CurrentSceneName == SceneName.SceneMainGame.ToString()){
			Helper.ChangeLayerRecursively(dialog.gameObject, 10);
		}
		
		BindingProcess	= false;
		Close();
	}


	private void OnApplicationPause( bool paused  ){
		// Acts only on resume (paused is false) with a bind still pending. It treats the bind as
		// abandoned, detaching the callbacks and closing both dialogs without an error notice, so
		// a later click can start over.
		if(!paused && BindingProcess)
		{
			//繋いでる最中に切断された場合、コールバックが帰ってこず、
			//繋がない限り、次できない問題への対処

			callbackReleaseHandler(OnBindFinish, OnBindError, OnBindAlert);
			CommonDialog.CloseForefront();
			BindingProcess	= false;
			Close();

		}
	}


	/// <summary>
	/// Error, alert and resume paths set no NextAction, so on those paths this only destroys the
	/// dialog.
	/// </summary>
	public void OnTweenFinish_FromNGUI()
	{
		if(NextAction != null)
		{
			NextAction();
		}

		if(CloseTrigger)
		{
			if(SeltabexStockButton.ShowingDialog.Equals(gameObject)){
				SeltabexStockButton.ShowingDialog	= null;
			}
			Tweener.ResetToBeginning();
			DestroyImmediate(gameObject);
		}
	}
}
