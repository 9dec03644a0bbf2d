/*
 * Shows an announcement dialog with close, shop and ask buttons, and registers it as
 * SeltabexStockButton.ShowingDialog while it is open. Shop and ask clicks play the closing tween
 * and store a NextAction. When the tween reports it has finished, OnTweenFinish_FromNGUI runs that
 * action, unregisters the dialog and destroys it. In the main game scene the dialog is moved to
 * layer 10, the layer the stock button uses in game mode. In the shop scene the shop button is
 * hidden and the ask button is recentred.
 */
using UnityEngine;

public class SeltabexAnnounceDialog : MonoBehaviour
{
    #region [Definitions] ////////////////////////////////////////

    private delegate void ActionHandler();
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

    private GameObject AskButtonObj { get; set; }
    private GameObject ShopButtonObj { get; set; }
    #endregion

    #region [Unity Execution Events] /////////////////////////////
    private void Awake()
    {
        SeltabexStockButton.ShowingDialog = gameObject;

        AskButtonObj = Helper.FindChild(gameObject, "ButtonAskFriend", true);
        ShopButtonObj = Helper.FindChild(gameObject, "ButtonToShop", true);
    }

    private void Start()
    {
        if (AppManager.CurrentSceneName == SceneName.SceneMainGame.ToString())
        {
            Helper.ChangeLayerRecursively(gameObject, 10);
        }
        else if (AppManager.CurrentSceneName == SceneName.SceneShop.ToString())
        {
            ShopButtonObj.SetActive(false);

            // Moves the ask button halfway toward where the shop button was. For example, shop at
            // y=-40 and ask at y=40 give diffY=-80, so ask moves to y=0.
            float diffY = ShopButtonObj.transform.localPosition.y - AskButtonObj.transform.localPosition.y;
            Helper.AddPosY(AskButtonObj, diffY / 2);
        }
    }

    private void Update()
    {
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

        Close();
    }

    public void OnShopClick_FromNGUI()
    {
        AudioManager.SeOut(SeDataIndex.SE_KETTEI);

        Close();

        // Assigned after Close because the reverse tween only reports completion on a later frame,
        // and by then this action is in place.
        NextAction = delegate
        {
            if (AppManager.CurrentSceneName == SceneName.SceneMainGame.ToString())
            {
                // Before leaving the game scene, the main camera's HelpScreen and ResultMenu are
                // called and the stock button goes back to menu mode (layer 0, slide reset). In
                // any other scene the shop is shown over the current one.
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
        Close();

        NextAction = delegate
        {
            Helper.InstantiateWithParent("Prefabs/Dialogs/FacebookBindDialog", AppManager.CurrentSceneObject, true);
        };
    }

    public void OnTweenFinish_FromNGUI()
    {
        // If the opening tween also reports here, NextAction is still null and CloseTrigger false
        // at that point, so nothing happens.
        if (NextAction != null)
        {
            NextAction();
        }

        if (CloseTrigger)
        {
            // NextAction has already run and may have opened another dialog that registered
            // itself, so the shared reference is cleared only while it still points at this one.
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
