/*
 * Full-screen dialog that opens one URL in a WebViewObject. Create loads the prefab from
 * Resources, instantiates it and calls Init, which loads the page and shows the view. Start then
 * sizes the window and the web view margins around the close button.
 */
using UnityEngine;

public class WebViewDialog : ScaleInDialog
{
	#region Constant

	private const string SELF_PREFAB_PATH = "Prefabs/Dialogs/WebViewDialog";

	#endregion



	#region Member Variables

	[SerializeField]
	private UISprite _window = null;

	[SerializeField]
	private UISprite _closeButton = null;

	[SerializeField]
	private WebViewObject _webView = null;

	[SerializeField]
	private int _margin = 24;

	#endregion



	#region Static Method

	/// <summary>
	/// Initialize
	/// </summary>
	/// <param name="url">URL</param>
	public static WebViewDialog Create(string url)
	{
		GameObject original = Resources.Load(SELF_PREFAB_PATH) as GameObject;
		GameObject dialogObject = AppManager.Instantiate(original);
		WebViewDialog dialog = dialogObject.GetComponent<WebViewDialog>();

		dialog.Init(url);
		return dialog;
	}

	#endregion



	#region MonoBehaviour Method

	private void Start()
	{
		float screenScale = (float)AppManager.GameHeight / (float)Screen.height;
		int x = (int)(Screen.width * screenScale);
		int y = (int)(Screen.height * screenScale);


		int screenW = Mathf.Max(AppManager.GameWidth, Screen.width);
		int screenH = Mathf.Max(AppManager.GameHeight, Screen.height);

		// Puts the close button 8 units in from the corner, measured from the centre. With screenW
		// 1136 and a 64-wide button, pos_x is (1136 - 64) / 2 - 8 = 528.
		int pos_x = (screenW - _closeButton.width) / 2 - 8;
		int pos_y = (screenH - _closeButton.height) / 2 - 8;
		Helper.SetPos(_closeButton.gameObject, pos_x, pos_y);

		_window.width = screenW - _closeButton.width / 2;
		_window.height = screenH - _closeButton.height / 2;
		int margin_w = _closeButton.width;
		int margin_h = _closeButton.height;
		// Margins are given as left, top, right, bottom; the top leaves a full button height clear
		// for the close button.
		_webView.SetMargins(margin_w / 2, margin_h, margin_w / 2, margin_h / 2);
	}

	#endregion



	#region Developping

	public void Init(string url)
	{
		Debug.Log("Open WebView. URL -> " + url);
		_webView.Init();
		_webView.LoadURL(url);
		_webView.SetVisibility(true);
	}

	#endregion
}
