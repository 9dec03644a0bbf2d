/*
 * Routes URL strings by their scheme. Web and unrecognised schemes go to Application.OpenURL. The
 * app's own SCHEME is split into an action and query options, which either switch scenes through
 * AppManager or open a WebViewDialog. CreateSceneChangeURL builds a URL that, passed back into
 * Open, reaches the scene-change branch.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// AppScheme制御の為のクラス
/// </summary>
public class AppScheme
{
	// スキーム
	public const string SCHEME = "newcharidx";

	// スキーム区切りのアクション
	public const string ACTION_CHANGE_SCENE = "changeto";
	public const string ACTION_OPEN_WEBVIEW = "webview";
	private static readonly string[] SCHEME_SEPARATOR = new string[]{ "://" };

	/// <summary>
	/// URLを解析して、なんか（小並み・・・・・）
	/// </summary>
	public static void Open(string url)
	{
		// A URL with no "://" has no scheme to route on, so it is ignored.
		if (url.IndexOf("://") < 0)
		{
			return;
		}

		switch (url.Substring(0, url.IndexOf("://")))
		{
		case "http":
		case "https":
			Application.OpenURL(url);
			break;
		case SCHEME:
			OpenAppScheme(url);
			break;
		default:
			Application.OpenURL(url);
			break;
		}
	}

	/// <summary>
	/// シーン移動のAppScheme生成
	/// </summary>
	public static string CreateSceneChangeURL (SceneName sceneName, params string[] options)
	{
		// Options are appended verbatim after "&", so each must already be "key=value" text. With
		// options "title=2", the URL ends "?scene=<name>&title=2".
		string url = SCHEME + SCHEME_SEPARATOR[0] + ACTION_CHANGE_SCENE + "?scene=" + sceneName.ToString();
		foreach (string s in options)
			url = url + "&" + s;
		return url;
	}

	static void OpenAppScheme(string url)
	{
		// Replace removes every occurrence of the scheme prefix, not only the leading one.
		string removedSc = url.Replace(SCHEME + SCHEME_SEPARATOR[0], string.Empty);
		
		// スキーム削除後、一番最初の文字列をアクションとする
		string action = removedSc.Split(new char[]{'?'})[0];

		// オプションがあった場合、その文字列を取り出す
		string optionString = removedSc.Split(new char[]{'?'}).Length > 1 ? removedSc.Split(new char[]{'?'})[1] : string.Empty;
		
		// なんでもかんでもディクショナリーに登録しちゃえ
		string[] optionList = optionString.Split(new char[]{'&'});
		var optionDic = new Dictionary<string, string>();
		
		// An empty query would split into one empty option, so parsing is skipped and the
		// dictionary stays empty.
		if(optionString != string.Empty)
		{	
			foreach (string option in optionList)
			{
				string[] oop = option.Split(new char[]{'='});
				
				// For a duplicate key the first value wins and later ones are dropped.
				if ( ! optionDic.ContainsKey(oop[0]) )
				{
					optionDic.Add(oop[0], oop[1]);
				}
			}
		}

		// 正式にIFを作るとしよう
		switch (action)
		{
			
		//////////////////////////////////////////////////
		// シーン移動
		case ACTION_CHANGE_SCENE:
			if ( optionDic.ContainsKey("title") )
			{
				// MainGame.series is set before ShowScene runs.
				MainGame.series = int.Parse( optionDic["title"] );
			}

			// The "scene" option is required here, because indexing a Dictionary with a missing
			// key throws.
			AppManager.ShowScene( optionDic["scene"]);
			break;
		
		//////////////////////////////////////////////////
		// WebView表示
		case ACTION_OPEN_WEBVIEW:
			if ( optionDic.ContainsKey("url") ){
				WebViewDialog.Create( optionDic["url"] );
			}
			break;
		}
	}
}
