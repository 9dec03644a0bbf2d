/*
 * Shows a dialog whose label counts down to the next life recovery, refreshed from LifeManager on
 * every frame. It registers as SeltabexStockButton.ShowingDialog on Awake. Close, shop and ask
 * clicks all play the closing tween, and shop and ask also store a NextAction. When the tween
 * finishes, OnTweenFinish_FromNGUI runs that action, unregisters the dialog and destroys it. In
 * the main game scene the whole dialog is moved to layer 10.
 */
using UnityEngine;

public class SeltabexEmptyDialog : MonoBehaviour
{
    #region [Definitions] ////////////////////////////////////////
    private delegate void ActionHandler();

    /// <summary>
    /// {0} is filled with LifeManager's rest-time string. The text before it is a fixed heading on
    /// its own line.
    /// </summary>
    private const string MessageFormat = "次の回復までの時間\n{0}";
    #endregion

    #region [Fields] /////////////////////////////////////////////
    [SerializeField]
    private UILabel MessageLabel;

    [SerializeField]
    private TweenScale Tweener;
    #endregion


    #region [Properties] /////////////////////////////////////////
    private bool CloseTrigger { get; set; }
    private ActionHandler NextAction { get; set; }
    #endregion

    #region [Unity Execution Events] /////////////////////////////
    private void Awake()
    {
        SeltabexStockButton.ShowingDialog = gameObject;
    }

    private void Start()
    {
        if (AppManager.CurrentSceneName == SceneName.SceneMainGame.ToString())
        {
            Helper.ChangeLayerRecursively(gameObject, 10);
        }

        MessageLabel.text = string.Format(MessageFormat, LifeManager.GetLifeIncrementalRestTimeString());
    }

    private void Update()
    {
        // Rewritten every frame so the countdown stays current while the dialog is open.
        MessageLabel.text = string.Format(MessageFormat, LifeManager.GetLifeIncrementalRestTimeString());
    }
    #endregion

    #region [Public Methods] /////////////////////////////////////
    private void Close()
    {
        CloseTrigger = true;
        Tweener.PlayReverse();
    }
    #endregion

    #region [UI Event Receiver] //////////////////////////////////
    public void OnCloseClick_FromNGUI()
    {
        AudioManager.SeOut(SeDataIndex.SE_CANCEL);

        // Same effect as Close: CloseTrigger makes the tween-finish handler destroy the dialog,
        // and NextAction stays null so nothing follows.
        CloseTrigger = true;
        Tweener.PlayReverse();
    }

    public void OnShopClick_FromNGUI()
    {
        AudioManager.SeOut(SeDataIndex.SE_KETTEI);

        Close();

        NextAction = delegate
        {
            // In the game scene, the main camera's HelpScreen and ResultMenu are called and the
            // stock button returns to menu mode before the scene changes. In other scenes the shop
            // is shown on top instead.
            if (AppManager.CurrentSceneName == SceneName.SceneMainGame.ToString())
            {
                var cameraObj = GameObject.Find("Main Camera");
                cameraObj.GetComponent<HelpScreen>().MakeHelpScreen(1, 1, 0);
                cameraObj.GetComponent<ResultMenu>().removeButton();

                SeltabexStockButton.ChangeMode(false);

                AppManager.ChangeScene(SceneName.SceneShop.ToString());
            }
            else
            {
                AppManager.ShowScene(SceneName.SceneShop.ToString(), true, false);
            }
        };
    }

    public void OnAskClick_FromNGUI()
    {
        AudioManager.SeOut(SeDataIndex.SE_KETTEI);
        // Players bound to Facebook or Twitter go to the friend present dialog. Others are sent to
        // the Facebook binding dialog instead.
        if(PlaygieController.hasBindedFacebook() || PlaygieController.hasBindedTwitter())
        {
            Close();

            NextAction = delegate
            {
                Helper.InstantiateWithParent("Prefabs/Dialogs/FriendPresentDialog", AppManager.CurrentSceneObject, true);
            };
        }
        else
        {
            Close();

            NextAction = delegate
            {
                Helper.InstantiateWithParent("Prefabs/Dialogs/FacebookBindDialog", AppManager.CurrentSceneObject, true);
            };
        }
    }

    public void OnTweenFinish_FromNGUI()
    {
        if (NextAction != null)
        {
            NextAction();
        }

        if (CloseTrigger)
        {
            // NextAction runs first and may have created a dialog that registered itself, so the
            // shared reference is cleared only while it still names this one. The object is then
            // destroyed immediately rather than at frame end.
            if (SeltabexStockButton.ShowingDialog.Equals(gameObject))
            {
                SeltabexStockButton.ShowingDialog = null;
            }

            Tweener.ResetToBeginning();
            DestroyImmediate(gameObject);
        }

    }
    #endregion
}
