/*
 * Web view dialog that shows a queue of URLs one after another. The static _urlList holds the
 * queue: Create stores it, and Init shows and removes its first entry. Each close creates a new
 * dialog while entries remain. While the dialog is open, background music is turned off if the
 * saved SetBgmButtonEnable flag is set, and it is turned back on at close.
 */
using UnityEngine;
using System.Collections;

public class WebViewDialogMulti : ScaleInDialog
{
	#region Constant

	private const string SELF_PREFAB_PATH = "Prefabs/Dialogs/WebViewDialogMulti";

	#endregion



	#region Member Variables

	[SerializeField]
	private UISprite _window = null;

	[SerializeField]
	private UISprite _closeButton = null;

	[SerializeField]
	private WebViewObject _webView = null;

	[SerializeField]
	private int _margin = 50;

	public static ArrayList _urlList = new ArrayList();

	#endregion



	#region Static Method

	/// <summary>
	/// Initialize
	/// </summary>
	/// <param name="urlList">URL list</param>
	public static WebViewDialogMulti Create(ArrayList urlList)
	{
		GameObject original = Resources.Load(SELF_PREFAB_PATH) as GameObject;
		GameObject dialogObject = AppManager.Instantiate(original);
		WebViewDialogMulti dialog = dialogObject.GetComponent<WebViewDialogMulti>();

        // Stores the caller's list itself rather than a copy, so the caller's ArrayList is emptied
        // as the URLs are shown.
        _urlList = urlList;
		dialog.Init();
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

		int pos_x = (screenW - _closeButton.width) / 2;
		int pos_y = (screenH - _closeButton.height) / 2;
		Helper.SetPos(_closeButton.gameObject, pos_x, pos_y);

		_window.width = screenW;
		_window.height = screenH;
		int margin_w = _closeButton.width;
		int margin_h = _closeButton.height;
		// The top margin is the button width plus 25: an 80-wide button gives margins 40, 105, 40,
		// 40.
		_webView.SetMargins(margin_w / 2, margin_w + 25, margin_w/2,  margin_w/2);

		if(DataManager.SaveData.SetBgmButtonEnable)
		{
			AudioManager.SetBgmEnabled(false);
		}
	}

	#endregion



	#region Developping

	public void Init()
	{
		if(_urlList.Count > 0)
		{
			string url = _urlList[0].ToString();
			Debug.Log("Open WebView. URL -> " + url);
			_webView.Init();
			_webView.LoadURL(url);
			_webView.SetVisibility(true);

			_urlList.RemoveAt(0);
		}
	}

	#endregion


	#region Method Field (Public)

	public void OnCloseClick_FromNGUI()
	{
		AudioManager.SeOut(SeDataIndex.SE_CANCEL);

		_webView.LoadURL("localhost");
		_webView.SetVisibility(false);

		if(DataManager.SaveData.SetBgmButtonEnable)
		{
			AudioManager.SetBgmEnabled(true);
		}

		Close();
		
		if(_urlList.Count > 0)
		{
			// Passes the same shared list back, so the next dialog continues the queue; an empty
			// queue ends the chain.
			Create(_urlList);
		}
		
	}

	#endregion
}
