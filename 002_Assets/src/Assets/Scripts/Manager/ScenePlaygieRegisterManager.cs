/*
 * Runs the account screen. nowPlaygieMode selects either a policy page (ACCEPT) or a membership
 * page, whose button textures and text differ between REGISTER and LOGIN. goRegisterMembership and
 * goLoginMembership set the mode first and then rebuild through setContents, which swaps prefabs
 * under this object. The error methods open either an OK dialog or a number-entry dialog, each
 * wired to an action name that its buttons' ActionController carries out. isIphoneLoginByPassword
 * redirects one registration auth failure to password entry.
 */
using UnityEngine;

public class ScenePlaygieRegisterManager : MonoBehaviour {

	/// <summary>
	/// setContents reads this value to decide which page to build.
	/// </summary>
	public PLAYGIE_MODE nowPlaygieMode = PLAYGIE_MODE.ACCEPT;
	/// <summary>
	/// When true, the next showErrorRegisterAuthFailed opens password entry instead of the
	/// phone-already-registered dialog, then resets this flag to false.
	/// </summary>
	public bool isIphoneLoginByPassword;

	public enum PLAYGIE_MODE{
		ACCEPT, 
		LOGIN,
		REGISTER
	}

	void Awake () {
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// 有効
	/// </summary>
	private void OnEnable () {
	}

	public void showErrorAlreadyRegisteredDialog(){
		showErrorOkButtonDialog ("「アカウントが登録済みです」\n\nログイン画面からログインしてください。\nログインに進みますか？", "GoPlaygieLogin");
	}

	public void showErrorNotRegistered_iPhoneDialog(){
		showErrorOkButtonDialog ("「アカウントが未登録です」\n\n登録画面に戻り登録してください。\n機種変更コードをお持ちの場合は、\n「OK」を押して下さい。", "StartPlaygieLoginByPhoneAndPass");
	}

	public void showErrorNotRegisteredDialog(){
		showErrorOkButtonDialog ("「アカウントが未登録です」\n\n登録画面から登録してください。\n登録画面に進みますか？", "GoPlaygieRegister");
	}
	
	public void showErrorLoginAuthFailed(){
		// The number typed into this dialog is handled by the PlaygieSendChangePasswordCode action
		// on OK.
		ShowNumberDialog("機種変更パスワードをお持ちですか？", "パスワードを入力してください", "PlaygieSendChangePasswordCode");
	}
	
	public void showErrorRegisterAuthFailed(){
		if(!isIphoneLoginByPassword){
			showErrorOkButtonDialog ("「電話番号が登録済みです」\nログインは最初からやり直して下さい\n心当たりがない場合、\n以前の番号の持ち主様の可能性があります。\n新規登録は「OK」を押して下さい。", "CreateNewPlaygieAccountByPhone");
		}else{
			showErrorLoginAuthFailed();
			// The flag is cleared after the dialog opens, so each time it is set only one failure
			// goes to password entry.
			isIphoneLoginByPassword = false;
		}
	}
	
	public void ShowInviteCodeDialog () {
		ShowNumberDialog("招待コードをお持ちですか？", "招待コードを入力してください", "PlaygieSendInviteCode");
	}
	
	public void closeRegisterManager(){
		// Navigation back goes through the SceneManager component on the object named
		// SceneManager.
		GameObject.Find("SceneManager").GetComponent<SceneManager>().GoBack();
	}
	/// <summary>
	/// 無効
	/// </summary>
	void OnDisable () {

	}
	
	/**
	 * プレイジのコンテンツ設定
	 **/
	private void setContents () {
		// ACCEPT shows the policy page. The membership page is removed, and an existing policy
		// page is left as is instead of being rebuilt.
		if (nowPlaygieMode == PLAYGIE_MODE.ACCEPT) {
			if (GameObject.Find("registerMember")) {
				Destroy(GameObject.Find("registerMember"));
			}
			if (GameObject.Find("acceptablePolicy")) {
				return;
			}
			GameObject acceptPolicy = GameObject.Instantiate (Resources.Load("Prefabs/PlaygieRegister/PlaygieAcceptablePolicy") as GameObject) as GameObject;
			acceptPolicy.name = "acceptablePolicy";
			acceptPolicy.transform.parent = this.gameObject.transform;
			
			// textMesh and linkMesh are found by name after instantiation, so they must exist in
			// the spawned prefab or scene. The link is hidden on this page.
			GameObject.Find("textMesh").GetComponent<TextMesh>().text
			  = "インターネットを通じて仲間とプレイして、ゲームをより楽しくしませんか？\n"
			  + "友だちとスコアでランキングを争ったり、ゲームの進捗を確認したり、\n"
			  + "ゲームが何倍も楽しくなります！\n\n"
			  + "電話帳かFacebookアカウントがあれば登録はすぐに完了します。\n"
			  + "既にアカウントをお持ちの方はログインを選択してください。";
			  GameObject.Find("linkMesh").renderer.enabled=false;
		} else {
			
			if (GameObject.Find("acceptablePolicy")) {
				Destroy(GameObject.Find("acceptablePolicy"));
			}
			// Leaving ACCEPT also closes any open OK dialog.
			if (GameObject.Find("OKButtonDialog")) {
				Destroy(GameObject.Find("OKButtonDialog"));
			}
			// The membership page is created once and then reused, so switching between LOGIN and
			// REGISTER only swaps textures, text and the link.
			if (GameObject.Find("registerMember") == null) {
				GameObject registerMember = GameObject.Instantiate (Resources.Load("Prefabs/PlaygieRegister/PlaygieRegisterMembership") as GameObject) as GameObject;
				registerMember.name = "registerMember";
				registerMember.transform.parent = this.gameObject.transform;
			}
			
			if (nowPlaygieMode == PLAYGIE_MODE.REGISTER) {
				// Textures are loaded and instantiated on each switch and assigned to the two
				// button renderers, turning them into register or login buttons.
				GameObject.Find("PlaygieRegisterByFacebook").renderer.material.mainTexture = Instantiate(Resources.Load("Textures/PlaygieRegister/TextureButtonPlaygieRegisterByFacebook")) as Texture;
				GameObject.Find("PlaygieRegisterByPhone").renderer.material.mainTexture = Instantiate(Resources.Load("Textures/PlaygieRegister/TextureButtonPlaygieRegisterByPhone")) as Texture;
				
				GameObject.Find("textMesh").GetComponent<TextMesh>().text
				  = "利用規約をよく読んで、電話帳かFacebookを選択してボタンを押して下さい。\n"
				  + "ボタンを押すと利用規約に同意したものとみなします。\n\n"
				  + "登録後にアカウントを連携することも可能です。\n"
				  + "※Facebookの連携にはFacebookアプリのインストールが必須になります";

				GameObject.Find("linkMesh").renderer.enabled = true;
				GameObject.Find("linkMesh").GetComponent<TextMesh>().text = "利用規約";
				// The link keeps the same text and position in both modes.
				GameObject.Find("linkMesh").transform.localPosition = new Vector3(-0.62f,0.3f,-0.11f);
				
			} else if (nowPlaygieMode == PLAYGIE_MODE.LOGIN) {
				GameObject.Find("PlaygieRegisterByFacebook").renderer.material.mainTexture = Instantiate(Resources.Load("Textures/PlaygieRegister/TextureButtonPlaygieLoginByFacebook")) as Texture;
				GameObject.Find("PlaygieRegisterByPhone").renderer.material.mainTexture = Instantiate(Resources.Load("Textures/PlaygieRegister/TextureButtonPlaygieLoginByPhone")) as Texture;
				
				GameObject.Find("textMesh").GetComponent<TextMesh>().text
				  = "利用規約をよく読んで、ご利用中のアカウントを選択してください。\n"
				  + "ボタンを押すと利用規約に同意したものとみなします。\n\n"
				  + "※電話帳をアカウントとして利用している場合、\n"
				  + "機種変更などの際にパスワードが必要になる場合があります";

				GameObject.Find("linkMesh").renderer.enabled = true;
				GameObject.Find("linkMesh").GetComponent<TextMesh>().text = "利用規約";
				GameObject.Find("linkMesh").transform.localPosition = new Vector3(-0.62f,0.3f,-0.11f);
			}
		}
	}
	
	/// <summary>
	/// 登録用のコンテンツに変更
	/// </summary>
	public void goRegisterMembership () {
		nowPlaygieMode = PLAYGIE_MODE.REGISTER;
		setContents ();
	}
	
	/// <summary>
	/// ログインのコンテンツに変更
	/// </summary>
	public void goLoginMembership () {
		nowPlaygieMode = PLAYGIE_MODE.LOGIN;
		setContents();
	}
	
	/// <summary>
	/// 登録に関するエラーが発生した時のダイアログ表示
	/// </summary>
	/// <param name="message"></param>
	/// <param name="actionName"></param>
	private void showErrorOkButtonDialog (string message, string actionName) {
		// An open number dialog is removed first so the two dialog types do not stack. Unlike
		// PlaygieAlertManager.createAlertMessage, a new OK dialog is instantiated every time
		// rather than reused.
		if (GameObject.Find ("phoneNumberDialog") != null) {
			Destroy (GameObject.Find ("phoneNumberDialog"));
		}
		GameObject dialog = GameObject.Instantiate (Resources.Load ("Prefabs/Dialogs/OKButtonDialog") as GameObject) as GameObject;
		dialog.name = "OKButtonDialog";
		dialog.GetComponentInChildren<TextMesh> ().text = message;
		dialog.transform.FindChild ("DialogOK").GetComponent<ActionController>().actionName = actionName;
		dialog.transform.parent = this.gameObject.transform;
	}

	/// <summary>
	/// ナンバーボタンプロンプトを出す
	/// </summary>
	/// <param name="message">アラート</param>
	/// <param name="prompt">プロンプト</param>
	/// <param name="actionName">アクション名</param>
	private void ShowNumberDialog(string message, string prompt, string actionName) {
		if (GameObject.Find("phoneNumberDialog") != null) {
			Destroy(GameObject.Find("phoneNumberDialog"));
		}
		GameObject res = Resources.Load ("Prefabs/Dialogs/RegisterPhoneNumberDialog") as GameObject;
		// The prompt text is set on the loaded prefab's component before cloning, not on the
		// clone.
		res.GetComponent<RegisterPhoneNumberDialog> ().SetAlertMessage (message, prompt);
		GameObject dialog = GameObject.Instantiate(res) as GameObject;
		
		dialog.transform.FindChild("DialogOK").GetComponent<ActionController>().actionName = actionName;
		// OK runs the caller's action, while closing runs DestroyParentAndGoBack.
		dialog.transform.FindChild("CloseWindow").GetComponent<ActionController>().actionName = "DestroyParentAndGoBack";

		dialog.transform.parent = this.gameObject.transform;
		// Taking the prefab's name drops the "(Clone)" suffix, so later Find calls by that name
		// can match this dialog.
		dialog.name = res.name;
	}

}
