// The common dialogs: a confirm that closes through its tween or leads to the settings, the topmost one closed.
using UnityEngine;
using Xunit;

namespace Tests
{
    public class DialogTests : TestGame
    {
        [Fact]
        public void TheReviveLabelsConfirmClosesWhenItsTweenEndsOrMovesToTheSettings()
        {
            BootToTitle();
            Send("SceneTitle", "OnBannerClick_FromNGUI"); // the gatya, a scene with the common menu
            Engine.RunSeconds(1f);
            Send("CommonMenu", "OnReviveLabelClick_FromNGUI"); // not linked to an SNS: a confirm offers the settings
            var dialog = GameObject.Find("CommonDialogLarge(Clone)");
            Assert.NotNull(dialog);
            Assert.Equal("設定へ", dialog.transform.Find("PositiveLabel").GetComponent<UILabel>().text);
            Assert.StartsWith("友だちと「復活のカケラ」", dialog.transform.Find("MessageLabel").GetComponent<UILabel>().text);
            // A single choice: there is no negative button.
            Assert.False(dialog.transform.Find("ButtonNegative").gameObject.activeSelf);
            Assert.True(AppManager.IsShowingDialog());
            var tween = dialog.GetComponent<TweenScale>();
            // Lets the opening tween finish before the dialog is closed.
            Engine.RunSeconds(tween.duration);

            // its close button plays the scale tween backwards; the dialog goes when the tween finishes
            Send("CommonDialogLarge(Clone)", "OnClickClose_FromNGUI");
            // The dialog stops counting as shown as soon as it closes, though its object lives
            // until the tween ends.
            Assert.False(AppManager.IsShowingDialog());
            // Unity's null check: the object compares equal to null only once it is destroyed.
            Assert.True(dialog != null);
            Assert.Equal(AnimationOrTween.Direction.Reverse, tween.direction);
            Engine.RunSeconds(tween.duration);
            Assert.True(dialog == null);

            // again, and its button: the settings are shown over the gatya, whose root is hidden
            Send("CommonMenu", "OnReviveLabelClick_FromNGUI");
            Send("CommonDialogLarge(Clone)", "OnClickPositive_FromNGUI");
            Engine.RunSeconds(1f);
            Assert.Equal("SceneConfig", AppManager.CurrentSceneName);
            Assert.NotNull(GameObject.Find("SceneConfig"));
            // GameObject.Find skips inactive objects, so the hidden gatya root gives null.
            Assert.Null(GameObject.Find("SceneGatya"));
            Assert.False(CommonDialog.IsExistActiveDialog());
        }

        [Fact]
        public void CloseForefrontClosesOnlyTheTopmostDialog()
        {
            BootToTitle();
            // The notice has no close button, so only the dialog above it can be closed.
            var below = CommonDialog.CreateNotice("通信中...", false); // as the shop shows while it buys: no close button
            var top = CommonDialog.CreateConfirm("ＯＫ", "送信しました", () => CommonDialog.CloseForefront());
            // One frame sets both dialogs up.
            Engine.RunFrames(1);
            Assert.False(below.transform.Find("ButtonClose").gameObject.activeSelf);
            Assert.False(below.transform.Find("ButtonPositive").gameObject.activeSelf);
            Assert.Same(top, CommonDialog.GetForefront());

            // Read before the click, because top is destroyed once its tween ends.
            float closing = top.GetComponent<TweenScale>().duration;
            Send(top.gameObject, "OnClickPositive_FromNGUI");
            // The extra 0.1 s makes sure the end of the tween is reached.
            Engine.RunSeconds(closing + 0.1f);
            Assert.True(top == null);
            Assert.True(below != null);
            Assert.Same(below, CommonDialog.GetForefront());
            // The notice below still counts as a shown dialog.
            Assert.True(AppManager.IsShowingDialog());
        }
    }
}
