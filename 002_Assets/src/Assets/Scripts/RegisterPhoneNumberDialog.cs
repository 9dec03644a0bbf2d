/*
 * Runs a dialog with an "InfomationText" text child and a "Number" input child. Awake picks the
 * text's font by system language, and OnEnable pushes the current message and prompt into both
 * children. sendInviteCode hands the typed text to an asynchronous invite-code registration call.
 */
using UnityEngine;

public class RegisterPhoneNumberDialog : MonoBehaviour {
	private int transaction;
	public bool isRegister = true;
	public string message = "電話番号を入力してください\nSMSに認証番号が送信されます";
	public string prompt = "電話番号を入力してください";

	void Awake(){
		transaction = 0;
		// テキストの取得
		Transform InfomationText = gameObject.transform.FindChild("InfomationText");
		Font font;
		// Chinese and Korean systems get their own fonts from Resources, and every other language
		// falls back to the third. The renderer's material is replaced as well, so the TextMesh
		// draws with that font's texture.
		if(Application.systemLanguage == SystemLanguage.Chinese) {
			font = Resources.Load("Fonts/DFHeiGB-W7") as Font;
		} else if(Application.systemLanguage == SystemLanguage.Korean) {
			font = Resources.Load("Fonts/NanumGothic") as Font;
		} else {
			font = Resources.Load("Fonts/mplus-2m-bold") as Font;
		}
		InfomationText.GetComponent<TextMesh>().font   = font;
		InfomationText.renderer.materials = new Material[]{font.material};
	}

	public void SetAlertMessage (string newMessage, string newPrompt) {
		// These setters only change fields. The texts are written in OnEnable, so the setters must
		// run before the dialog is enabled.
		message = newMessage;
		prompt = newPrompt;
	}

	public void SetInviteCodeMode() {
		message = "招待コードをお持ちですか？";
		prompt = "招待コードを入力してください";
	}
	
	void OnEnable () {
		Transform InfomationText = gameObject.transform.FindChild("InfomationText");
		// メッセージ変更
		InfomationText.GetComponent<TextMesh>().text   = message;
		// Prompt変更
		InputString inputWord = gameObject.transform.FindChild("Number").GetComponent<InputString>();
		inputWord.resetWord(prompt);
	}
	void OnDisable () {
	}
	private void destroySelf(){
		//リスト再表示
		GameObject.Find("SceneSetting").GetComponent<SettingManager>().redisplayFriendList();
		Destroy(this.gameObject);
	}

	// 次の画面に移るときの処理 
	private void setNextScene () { 
		// transaction counts the moves to the next step, starting from 0 in Awake; each move then
		// rewrites the message and the prompt for the code entry.
		transaction++;
		Transform infoText = gameObject.transform.FindChild("InfomationText");
		// メッセージ変更
		infoText.GetComponent<TextMesh>().text = "認証番号を入力してください\nSMSが送られてこない場合はダイアログを閉じ\n最初からやり直してください";
		// Prompt変更
		InputString inputWord = gameObject.transform.FindChild("Number").GetComponent<InputString>();
		inputWord.resetWord("認証番号を入力してください");
	}
	
	public void goNextTransaction(){

	}

	public void sendInviteCode(){
		// 招待コードを取得
		InputString inputWordScript = gameObject.transform.FindChild("Number").GetComponent<InputString>();
		string mailText = inputWordScript.inputWord;

		PlaygieController.asyncRegisterInviteCode(mailText);
	}

	public void sendChangePasswordCode(){
		// コード送信時の処理
		// 電話番号取得
		InputString inputWordScript = gameObject.transform.FindChild("Number").GetComponent<InputString>();
		string confirmText = inputWordScript.inputWord;
	}
}
