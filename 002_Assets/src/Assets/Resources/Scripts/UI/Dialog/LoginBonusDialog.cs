/*
 * Shows the login bonus popup for one LoginBonusInfo. Create instantiates the prefab, and Init
 * looks up the shop item by the bonus item ID to fill in its icon and the present message.
 */
using UnityEngine;
using System;

public class LoginBonusDialog : ScaleInDialog
{
	private const string SELF_PREFAB_PATH = "Prefabs/Common/LoginBounsDialog";
    private const string MESSAGE_FORMAT = "「{0}」をプレゼント！";
	[SerializeField]
    private UISprite _itemIconSprite;
	[SerializeField]
    private UILabel _messageLabel;
    private LoginBonusInfo _loginBonusInfo;

    public static LoginBonusDialog Create(LoginBonusInfo info, Action closeCallback)
    {
        var obj = Helper.Instantiate(SELF_PREFAB_PATH);
        var dialog = obj.GetComponent<LoginBonusDialog>();
        dialog.Init(info, closeCallback);
        return dialog;
    }

    private void Init(LoginBonusInfo info, Action closeCallback)
    {
        _loginBonusInfo = info;
        // The close callback goes into the inherited _closeFinishAction field, not into a field
        // declared here.
        _closeFinishAction = closeCallback;
        var info2 = DataManager.GetShopItemInfo(_loginBonusInfo.ItemID);
        _itemIconSprite.spriteName = ItemData.IconSpriteNameMap[info2.ID];
        _messageLabel.text = string.Format(MESSAGE_FORMAT, info2.DisplayName);
    }
}
