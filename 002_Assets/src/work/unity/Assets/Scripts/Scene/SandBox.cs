/*
 * Sets up an inset screen area, asks FriendRanking to show its ranking dialog on start, and
 * defines a chain of registration prompts that all share the Dialog property. Each handler swaps
 * the dialog's content for a two-button choice whose callbacks name the next handler. The flow
 * goes from the registration pitch either to a sign-up method or to a reconfirmation, which can
 * loop back to the pitch. Every branch that ends the flow closes the dialog.
 */
using UnityEngine;
using System.Collections.Generic;


public class SandBox : MonoBehaviour
{
	private const string MessageWelcom = "チャリ走DX2へようこそ！\n\n" +
										 "友達とスコアでランキングを競うことができます。\n" +
										 "友達と遊ぶにはアカウントが必要です\n" +
										 "アカウントを作りますか？";
	private const string MessageToRegistration = "インターネットを通じて友達とプレイして、\n" +
										 "ゲームをより楽しくしませんか？\n" +
										 "友達とスコアでランキングを競ったり、\n" +
										 "ゲームの進捗を確認したり、\n" +
										 "ゲームが何倍も楽しくなります。\n\n" +
										 "Facebookアカウントか電話番号があれば\n" +
										 "登録はすぐに完了します。\n";
	private const string MessageReconfirm = "PlayGieに登録すると、\n" +
										 "友達とランキングを競い合って\n" +
										 "遊ぶことができます。\n";
	private const string MessageNotice = "利用規約をよく読んで、\n" +
										 "電話番号かFacebookを選択してボタンを押して下さい。\n" +
										 "ボタンを押すと利用規約に同意したものとみなします。\n\n" +
										 "登録後にアカウントを連携することも可能です。\n" +
										 "※Facebookの連携にはFacebookアプリの\n" +
										 "インストールが必須になります。\n";
											

#region Public Members
    protected Rect ScreenRect { get; set; }
    protected CommonDialog Dialog { get; set; }
#endregion
#region Private Members
    private bool _isReady;
    int result;
    Dictionary<string, UITexture> Dict = new Dictionary<string, UITexture>();
#endregion
#region Public Members

#endregion
    // Use this for initialization
    void Start()
    {
        // Insets the area by 16 pixels on each side, so on a 1080x1920 screen the rect starts at
        // (16,16) and is 1048x1888.
        ScreenRect = new Rect(16, 16, Screen.width - 32, Screen.height - 32);
		FriendRanking.ShowRankingDialog(true);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnGUI()
    {
        // Skin settings are global GUI state, so they are set again on each OnGUI call before
        // layout.
        GUI.skin.name = "List Item";
        GUI.skin.label.fontSize = 24;
        GUI.skin.label.alignment = TextAnchor.UpperLeft;
        GUI.skin.button.fontSize = 24;
        GUI.skin.textField.fontSize = 24;
        GUI.skin.textField.alignment = TextAnchor.UpperLeft;

        GUILayout.BeginArea(ScreenRect);
		GUILayout.EndArea();
	}
	
	private void OnWelcomeOk()
	{
		// The first button leads to the sign-up method choice and the second to the reconfirmation
		// prompt.
		Dialog.SetSelectable("新規登録", "利用しない", MessageToRegistration, new CommonDialog.DialogButtonCallback(OnRegist), new CommonDialog.DialogButtonCallback(OnNotRegist), true);
	}
	
	private void OnRegist()
	{
		Dialog.SetSelectable("Facebookで登録する", "電話番号で登録する", MessageNotice, new CommonDialog.DialogButtonCallback(OnRegistWithFacebook), new CommonDialog.DialogButtonCallback(OnRegistWithPhoneNumber), true);
	}
	private void OnRegistWithFacebook()
	{
		Dialog.Close();
	}
	private void OnRegistWithPhoneNumber()
	{
		Dialog.Close();
	}
	
    private void OnNotRegist()
    {
        // OK calls OnWelcomeOk again, so a user who declines and then accepts is shown the
        // registration pitch once more.
        Dialog.SetSelectable("ＯＫ", "利用しない", MessageReconfirm, new CommonDialog.DialogButtonCallback(OnWelcomeOk), new CommonDialog.DialogButtonCallback(OnGotoTitle), true);
    }
    private void OnGotoTitle()
    {
        Dialog.Close();
    }
}
