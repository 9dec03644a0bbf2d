/*
 * Turns string codes from PlaygieController into on-screen feedback. Alert codes become a modal OK
 * dialog and prompt codes become a short progress prompt, both parented under this manager. While
 * the component is enabled, the controller's two callbacks point at showAlertMessage and
 * showPromptMessage. Each show method maps a code to fixed text and, for dialogs, to an action
 * name handed to the OK button's ActionController. The create methods do the prefab lookup, reuse
 * or replacement. showAchivementMessage also changes the life count through LifeManager before its
 * dialog is built.
 */
using UnityEngine;
using System;

/// <summary>
/// プレイジ用のアラートダイアログを表示するマネージャー
/// </summary>
public class PlaygieAlertManager : MonoBehaviour
{
	
	//ダイアログ名
	public const string DIALOG_NAME = "OKButtonDialog";

	// Use this for initialization
	void Start ()
	{
	}
	


	/// <summary>
	/// 有効
	/// </summary>
	void OnEnable () {
		// Subscribing here and removing the same handlers in OnDisable keeps one subscription per
		// enabled period, so a disabled manager receives no codes and re-enabling adds no
		// duplicate.
		PlaygieController.alertMessageCallback += showAlertMessage;
		PlaygieController.promptMessageCallback += showPromptMessage;
	}
	
	/// <summary>
	/// 無効
	/// </summary>
	void OnDisable () {
		PlaygieController.alertMessageCallback -= showAlertMessage;
		PlaygieController.promptMessageCallback -= showPromptMessage;
	}

	/// <summary>
	/// 実績取得時のアラートメッセージを出す
	/// </summary>
	/// <param name="score">スコア.</param>
	public void showAchivementMessage(int score){
		string heart_message;
		// With four or more lives, two are added through AddLife. With fewer, the count is set to
		// 5 outright, so 2 lives becomes 5 while 4 lives goes through AddLife(2).
		if(LifeManager.Life() >= 4){
			heart_message = "記念にハートが追加されます。";
			LifeManager.AddLife(2);
		}else{
			heart_message = "記念にハートが全て回復されます。";
			LifeManager.SetLife(5);
		}
		// The score is placed in the title, so a score of 500 gives a title about first passing
		// 500m. OK runs DestroyParent.
		createAlertMessage("【はじめて" + score + "mを超えました！】", "\n" + heart_message + "\nどんどん記録を伸ばしてましょう！", "DestroyParent");
	}
	/// <summary>
	/// 指定された文字列のメッセージでアラートを表示する
	/// </summary>
	/// <param name="message">Message.</param>
	public void showAlertMessage(string message)
	{
		// Codes are matched as substrings in this order and the first hit wins. Longer codes such
		// as NotLoginFriendBattle and NotLoginAndPushLifeRequest must stay ahead of the plain
		// NotLogin test, which would otherwise catch them. A code that matches no branch shows
		// nothing.
		if (message.IndexOf ("InviteFriendBattle") >= 0) {
			createAlertMessage("フレンドバトルへようこそ！", "フレンドバトルは、"
			 	             + "\n友だちとスコアを競う新しいゲームです！"
			                 + "\n友だちと遊ぶにはアカウントが必要です。"
				             + "\nアカウントを作りますか？", 
				             "SwitchPlaygieRegister");
		} else if (message.IndexOf ("NotLoginFriendBattle") >= 0) {
			createAlertMessage("【ログインしてください】", "フレンドバトルでランキングを競うには"
			 	             + "\nログインする必要があります。"
				             + "\nログインしますか？", 
				             "SwitchPlaygieRegister");
		}else if (message.IndexOf ("NoLifeAndAndPushPlay") >= 0) {
			createAlertMessage("【ハートがありません】", "ログインすると、"
			 	             + "\n友だちとハートをプレゼントし合えます。"
				             + "\nログインしますか？", 
				             "SwitchPlaygieRegister");
		}else if (message.IndexOf ("NotLoginAndPushLifeRequest") >= 0) {
			createAlertMessage("【ハートが必要ですか？】", "ログインすると、"
			 	             + "\n友だちにハートをリクエストできます。"
				             + "\nログインしますか？", 
				             "SwitchPlaygieRegister");
		}else if (message.IndexOf ("NotLogin") >= 0) {
			createAlertMessage("【ログインしてください】", "この機能を使うには"
			 	             + "\nログインする必要があります。"
				             + "\nログインしますか？", 
				             "SwitchPlaygieRegister");
		}else if (message.IndexOf ("FacebookSessionNotActive") >= 0) {
			createAlertMessage ("【Facebookログアウト】", "Facebookのセッションが"
			                    + "\n解除されています。"
			                    + "\n再連携してよろしいですか？",
			                    "ActiveFacebookSession"); 
		}else if (message.IndexOf ("PhoneNumberLoginWithout3G") >= 0) {
			createAlertMessage ("【3G回線が確認できません】", "電話帳の登録には3Gが必要です。"
			                    + "\n設定で3G回線を有効にしてから"
			                    + "\n再開してください。",
				"DestroyParent"); 
		}else if (message.IndexOf ("BindWithPhone/AlreadyRegisterd") >= 0) {
			createAlertMessage ("【アカウントが登録済みです】", "連携しようとしたアカウントは"
			                    + "\n既に登録されています。"
			                    + "\nご利用中のアカウントの連携を解除して"
			                    + "\n再度ログインしてください。",
			                    "DestroyParent"); 
		} else if (message.IndexOf ("BindWithFacebook/AlreadyRegisterd") >= 0) {
			createAlertMessage ("【アカウントが登録済みです】", "連携しようとしたアカウントは"
			                    + "\n既に登録されています。"
			                    + "\nご利用中のアカウントの連携を解除して"
			                    + "\n再度ログインしてください。",
			                    "DestroyParent"); 
		} else if (message.IndexOf ("AccountBanned") >= 0) {
			createAlertMessage ("【アカウント停止】", "只今お客様のアカウントでは"
			                    + "\nログインできません",
			                    "DestroyParent"); 
		} else if (message.IndexOf ("Maintenance") >= 0) {
			// Only the text after the first underscore is shown, so "Maintenance_until noon"
			// displays "until noon". With no underscore, IndexOf gives -1, the start becomes 0,
			// and the whole code is shown.
			var maintenaceMessage = message.Substring (message.IndexOf ("_") + 1);
			createAlertMessage ("【サーバーメンテナンス】", maintenaceMessage,
			                    "DestroyParent"); 
		} else if (message.IndexOf ("NetworkFlightMode") >= 0) {
			// When the failure happened while sending a score, the code is passed on as a
			// SendScore prompt instead of a blocking dialog. NetworkUnAvailable below does the
			// same.
			if (message.IndexOf ("SendScore") >= 0) {
				showPromptMessage("SendScore");
			}else{
				createAlertMessage ("【機内モード】", "ご利用の端末で通信ができません。"
				                    + "\n設定を確認してください。",
				                    "DestroyParent");
			}
		} else if (message.IndexOf ("NetworkUnAvailable") >= 0) {
			if (message.IndexOf ("SendScore") >= 0) {
				showPromptMessage("SendScore");
			}else{
			createAlertMessage ("【圏外】", "電波の届くところに移動して、"
			                    + "\nもう一度やりなおしてください。",
			                    "DestroyParent");
			}
		} else if (message.IndexOf ("ServerFailed") >= 0) {
			createAlertMessage ("【サーバ側システムエラー】", "サービスにエラーが発生しており。"
			                    + "\n一時的にご利用できません。",
			                    "DestroyParent");
		} else if (message.IndexOf ("ServerTooBusy") >= 0) {
			createAlertMessage ("【通信エラー】", "アクセスが集中しています。"
			                    + "\nしばらく待ってもう一度やりなおしてください。",
			                    "DestroyParent");
		} else if (message.IndexOf ("CopySuccess") >= 0) {
			createAlertMessage ("【コピー成功】", "コピーに成功しました。",
			                    "DestroyParent");
		} else if (message.IndexOf ("CopyFailed") >= 0) {
			createAlertMessage ("【コピー失敗】", "コピーに失敗しました。",
			                    "DestroyParent");
		} else if (message.IndexOf (SettingManager.CHECK_IMAGE_PICK_SUCCESSFUL) >= 0) {
			createAlertMessage ("【画像が正常に取得できませんでした】", "選択した画像のサイズが大きすぎるか、"
			                    + "\nメモリを大量に消費している可能性があります。"
			                    + "\n小さい画像を選択するか、"
			                    + "\n他のアプリを終了してください。",
			                    "DestroyParent");
		} else if (message.IndexOf ("GetPasswordChangeCode") >= 0) {
			// The code is read from PlaygieController.changePasswordCode when the dialog is built,
			// so it has to be set before this alert code arrives. OK runs
			// PlaygieCopyChangePasswordCode.
			createAlertMessage ("【機種変更コード】",("機種変更コードは【" + PlaygieController.changePasswordCode + "】です。"
			                    + "\nコピーしますか？"
			                    + "\n※機種変更した際にログインで必要になります。\nコードは発行から60分間有効です"),
			                    "PlaygieCopyChangePasswordCode");

		} else if (message.IndexOf ("FirstVisitSettingAfterPlaygie") >= 0) {
			createAlertMessage ("ご利用ありがとうございます\n",("友だちに自分と分かるように、"
			                    + "\n名前とアイコンを設定してみましょう。"),"DestroyParent");
		}
	}
	
	/// <summary>
	/// アラートを作成
	/// </summary>
	/// <param name="title">Title.</param>
	/// <param name="message">Message.</param>
	/// <param name="actionName">OKボタンに設定されたアクション</param>
	public void createAlertMessage (string title, string message, string actionName) {
		GameObject dialog;
		string dialogName = DIALOG_NAME;
		// A dialog already present under this name is reused. A second alert therefore overwrites
		// the open dialog's text and OK action instead of stacking another one.
		if(GameObject.Find(dialogName)){
			dialog = GameObject.Find(dialogName);
		}else{
			dialog = GameObject.Instantiate(Resources.Load("Prefabs/Dialogs/OKButtonDialog") as GameObject) as GameObject;
		}
		// Renaming removes the "(Clone)" suffix that Instantiate adds, which the Find above
		// depends on next time.
		dialog.name = dialogName;
		string messages = title + "\n" + message;
		dialog.GetComponentInChildren<TextMesh>().text = messages;
		dialog.transform.FindChild("DialogOK").GetComponent<ActionController>().actionName = actionName;
		dialog.transform.parent = this.gameObject.transform;
		// Overlays that could cover the dialog are cleared. The ranking list and friend list are
		// hidden through their own components, and any friend dialog is destroyed. Each is looked
		// up by name and skipped when absent.
		if(GameObject.Find("RankingList")){
			GameObject.Find("RankingList").GetComponent<PlaygieRankingList>().hideRankingList();
		}
		if(GameObject.Find("SceneSetting") != null){
			GameObject.Find("SceneSetting").GetComponent<SettingManager>().hideFriendList();
		}
		if(GameObject.Find("PlaygieFriendDialog")){
			Destroy(GameObject.Find("PlaygieFriendDialog"));
		}
	}
	
	/// <summary>
	/// プログレスプロンプトを出す
	/// </summary>
	/// <param name="message">プロンプト</param>
	public void showPromptMessage(string message)
	{
		// The first substring match wins. Unlisted codes are shown verbatim unless they contain
		// PlaygieError, in which case no prompt appears; for example, "Timeout" is displayed as
		// is.
		if (message.IndexOf ("autoLoginPlaygie") >= 0) {
			createPromptMessage ("ログイン中です…");
		} else if (message.IndexOf ("SendScore") >= 0) {
			createPromptMessage ("【スコア送信失敗】 ハイスコアは後で送信されます。");
		} else if (message.IndexOf ("PlaygieTryLogin") >= 0) {
			createPromptMessage ("ログイン中です。少々お待ちください。");
		} else if (message.IndexOf ("asyncLogin") >= 0) {
			createPromptMessage ("ログインしました。");
		} else if (message.IndexOf ("asyncFetchFriends") >= 0) {
			createPromptMessage ("友だちを更新しました。");
		} else if (message.IndexOf ("GetRequests") >= 0) {
			createPromptMessage ("ハートのリクエストを受信しました！");
		} else if (message.IndexOf ("GetLifes") >= 0) {
			createPromptMessage ("ハートを受信しました！");
		} else if (message.IndexOf ("UpdateRanking") >= 0) {
			createPromptMessage ("ランキングが更新されました！");
		} else if (message.IndexOf ("CopySuccess") >= 0) {
			createPromptMessage ("コピーに成功しました。");
		} else if (message.IndexOf ("CopyFailed") >= 0) {
			createPromptMessage ("コピーに失敗しました。");
		} else if (message.IndexOf ("NoChangedProfile") >= 0) {
			createPromptMessage ("変更されていません。");
		} else if (message.IndexOf ("SelectedIconTrouble") >= 0) {
			createPromptMessage ("何らかのトラブルにより画像を使用できません。");
		} else if (message.IndexOf ("InvalidAPIParameter") >= 0) {
			createPromptMessage ("InvalidAPIParameter:入力した内容に誤りがあります。");
		} else if (message.IndexOf ("AlreadyInvited") >= 0) {
			createPromptMessage ("AlreadyInvited:既に招待コードを利用済みです。");
		} else if (message.IndexOf ("PlaygieError") == -1) {
			createPromptMessage (message);
		}
	}
	
	/// <summary>
	/// プログレスプロンプトを作成
	/// </summary>
	/// <param name="message">Message.</param>
	public void createPromptMessage (string message) {
		// Only one prompt is kept, so an older one is destroyed before the new prefab is created.
		if (GameObject.Find("prompt")) {
			Destroy (GameObject.Find("prompt"));
		}
		GameObject prompt = GameObject.Instantiate (Resources.Load("Prefabs/Dialogs/PlaygiePrompt") as GameObject) as GameObject;
		// The fixed name lets the lookup above find this prompt when the next one replaces it.
		prompt.name = "prompt";
		prompt.GetComponentInChildren<TextMesh>().text = message;
		prompt.transform.parent = this.gameObject.transform;
		
	}
}
