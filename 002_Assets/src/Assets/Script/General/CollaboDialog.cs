/*
 * Shows a web page inside a dialog window. Create loads and instantiates the prefab, then Init
 * loads the URL into the web view. Start later sizes the window to the screen and sets the web
 * view's margins so the page sits inside it.
 */
using UnityEngine;
using Binding;

public class CollaboDialog : ScaleInDialog
{
    #region [Definitions] ////////////////////////////////////////
    private const string SELF_PREFAB_PATH = "Prefabs/Dialogs/CollaboDialog";
    #endregion

    #region [Fields] /////////////////////////////////////////////
    [SerializeField]
    private UISprite _window;

    [SerializeField]
    private UISprite _closeButton;

    [SerializeField]
    private WebViewObject _webView;
    
    [SerializeField]
    private int _margin = 24;
    #endregion

    public static CollaboDialog Create(string url)
    {
        var prefab = Resources.Load(SELF_PREFAB_PATH) as GameObject;
        var gameObject = AppManager.Instantiate(prefab, null, true);
        
        var dialog = gameObject.GetComponent<CollaboDialog>();
        // Init runs right after instantiation, so the URL starts loading before Start sets the
        // margins.
        dialog.Init(url);

        return dialog;
    }

    #region [Unity Execution Events] /////////////////////////////
    private void Start()
    {
        // Ratio maps screen pixels to game units; for example, a GameHeight of 960 on a 1920-pixel
        // screen gives 0.5.
        float ratio = (float)AppManager.GameHeight / Screen.height;
        int width = (int)(Screen.width * ratio);
        int height = (int)(Screen.height * ratio);

        int dx = (width - _closeButton.width) / 2 - 8;
        int dy = (height - _closeButton.height) / 2 - 8;
        Helper.SetPos(_closeButton.gameObject, dx, dy);

        _window.width = width - _margin * 2;
        // Since dy is about height/2 minus half the button height minus 8, this gives roughly
        // height minus the button height minus 32.
        _window.height = height - (height /2 - dy + 8) * 2; 

        // Dividing by ratio turns game units back into screen pixels for the margins.
        int webLeft = (int)(((width - _window.width)/2 + 42) / ratio);
        int webTop = (int)(((height - _window.height)/2 + 42) / ratio);
        _webView.SetMargins(webLeft, webTop, webLeft, webTop);
    }
    #endregion

    public  void Init(string url)
    {
        _webView.Init(null);
        _webView.LoadURL(url);
        _webView.SetVisibility(true);
    }
}
