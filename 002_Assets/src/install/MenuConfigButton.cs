/*
 * Drives the settings button group: an open button, sound and notification toggles, and a Playgie
 * settings button. SetState first collapses the three slide-out buttons with ResetState. It then
 * shows all four buttons, only the Playgie button, or none, depending on the state. The open
 * button slides the other three out or back by playing their position tweens forward or in
 * reverse, with IsOpen tracking the direction. The toggle handlers flip audio or notification
 * settings and switch sprites between On and Off variants; every handler returns early while the
 * shared IsEnable flag is off.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuConfigButton : MonoBehaviour {
    #region enum
    public enum State {
        OpenableList = 0,
        PlaygieConfig,
        Disable
    }
    #endregion

    #region const
    private const string SoundButtonSpriteNameBase  = "ButtonSetting_Sound";
    private const string NotifyButtonSpriteNameBase = "ButtonSetting_PushNotification";

	#endregion

    #region property


	private UIButton ConfigOpenButton  { get; set; }
    private UIButton SoundButton       { get; set; }
    private UIButton NotificationButton{ get; set; }
    private UIButton PlaygieConfigButton { get; set; }

    private UISprite NotificationSprite    { get; set; }
    private UISprite SoundSprite           { get; set; }
    private UISprite PlaygieConfigSprite   { get; set; }

    private TweenPosition SoundTweener            { get; set; }
    private TweenPosition NotificationTweener     { get; set; }
    private TweenPosition PlaygieConfigTweener    { get; set; }

    /// <summary>
    /// The three slide-out tweeners, which are always opened, closed and reset together.
    /// </summary>
    private List<TweenPosition> TweenerList { get; set; }

    private State MenuState { get; set; }
    private bool  IsOpen    { get; set; }

    /// <summary>
    /// Shared by all instances and set to true by each Awake.
    /// </summary>
    public static bool IsEnable { get; set; }
    #endregion

    //===========================================================
    // private method
    //===========================================================
    /// <summary>
    /// Awake
    /// </summary>
    private void Awake() {
        // オブジェクト取得
        MenuState = State.Disable;

        ConfigOpenButton = Helper.FindChildComponent<UIButton>( gameObject, "00_ConfigOpenButton", true );
        SoundButton      = Helper.FindChildComponent<UIButton>( gameObject, "01_SoundButton", true );
        NotificationButton      = Helper.FindChildComponent<UIButton>( gameObject, "02_NotificationButton", true );
        PlaygieConfigButton      = Helper.FindChildComponent<UIButton>( gameObject, "03_PlaygieConfigButton", true );

        SoundSprite   = SoundButton.GetComponent<UISprite>();
        NotificationSprite   = NotificationButton.GetComponent<UISprite>();
        PlaygieConfigSprite   = PlaygieConfigButton.GetComponent<UISprite>();

        SoundTweener         = SoundButton.GetComponent<TweenPosition>();
        NotificationTweener  = NotificationButton.GetComponent<TweenPosition>();
        PlaygieConfigTweener = PlaygieConfigButton.GetComponent<TweenPosition>();

        TweenerList = new List<TweenPosition>();
        TweenerList.Add( SoundTweener );
        TweenerList.Add( NotificationTweener );
        TweenerList.Add( PlaygieConfigTweener );

        IsEnable = true;
    }

    /// <summary>
    /// Start
    /// </summary>
    private void Start() {
        // Each sprite name is the base plus On or Off, for example ButtonSetting_SoundOn when BGM
        // is enabled.
        SoundSprite.spriteName          = SoundButtonSpriteNameBase + ( ( AudioManager.EnableBgm )                   ? "On" : "Off" );
        NotificationSprite.spriteName   = NotifyButtonSpriteNameBase + ( ( AppPlaygieManager.EnableNotification )    ? "On" : "Off" );
    }

    /// <summary>
    /// オープン状態じゃなくて、ConfigButton状態の時に押されたら
    /// </summary>
    private void ChangeOpenState() {
        if( IsOpen ) {
            foreach( TweenPosition tweener in TweenerList ) {
                tweener.PlayReverse();
            }
        }
        else {
            foreach( TweenPosition tweener in TweenerList ) {
                tweener.PlayForward();
            }
        }
        // Flipped after the tweens start, so it records the direction just played.
        IsOpen = !IsOpen;
    }

    public void SetState( State state ) {
        // Runs first so that no state change leaves buttons open or mid-slide. Example:
        // OpenableList shows all four buttons with the settings sprite, PlaygieConfig shows only
        // the Playgie button with the green sprite, and Disable hides all four.
        ResetState();

        bool isEnableConfigOpen = false;
        bool isEnablePlaygieButton = false;

        switch( state ) {
        case State.OpenableList:
            PlaygieConfigSprite.spriteName = "ButtonSetting_Settings";
            NGUIHelper.CorrectDimensions( PlaygieConfigSprite );

            isEnableConfigOpen      = true;
            isEnablePlaygieButton   = true;
            break;
        case State.PlaygieConfig:
            PlaygieConfigSprite.spriteName = "ButtonSettings_Green";
            NGUIHelper.CorrectDimensions( PlaygieConfigSprite );

            isEnablePlaygieButton = true;
            break;
        case State.Disable:
            break;
        }

        ConfigOpenButton.gameObject.SetActive( isEnableConfigOpen );
        SoundButton.gameObject.SetActive( isEnableConfigOpen );
        NotificationButton.gameObject.SetActive( isEnableConfigOpen );
        PlaygieConfigButton.gameObject.SetActive( isEnablePlaygieButton );

        MenuState = state;
    }

    /// <summary>
    /// Rewinds each tween to factor 0, disables it and puts its button at (0, 0), then marks the
    /// group closed.
    /// </summary>
    private void ResetState() {
        foreach( TweenPosition tweener in TweenerList ) {
            tweener.ResetToBeginning();
            tweener.tweenFactor = 0.0f;
            tweener.enabled = false;
            Helper.SetPos( tweener.gameObject, 0f, 0f );
        }

        IsOpen = false;
    }

    /// <summary>
    /// 設定ボタンを押されたときに呼ばれる。
    /// </summary>
    public void OnConfigOpenClick_FromNGUI() {
        if( !IsEnable ) {
            return;
        }

		AudioManager.SeOut( SeDataIndex.SE_KETTEI );

        // The confirm sound above plays before this check, so it is heard even when
        // AdManager.istouchCkeck stops the toggle.
        if(AdManager.istouchCkeck){
			return;
		}

        ChangeOpenState();
    }

    /// <summary>
    /// サウンドボタンを押したときに呼ばれる
    /// </summary>
    public void OnSoundClick_FromNGUI() {
        if( !IsEnable ) {
            return;
        }

        bool enable = AudioManager.EnableBgm;
        // BGM and sound effects are switched together, both based on the current BGM flag; the
        // sprite then shows the new value.
        AudioManager.SetBgmEnabled( !enable );
        AudioManager.SetSeEnabled( !enable );

        AudioManager.SeOut( SeDataIndex.SE_KETTEI );
        SoundSprite.spriteName = SoundButtonSpriteNameBase + ( ( !enable ) ? "On" : "Off" );
    }

    /// <summary>
    /// 通知ボタンを押したときに呼ばれる
    /// </summary>
    public void OnNotificationClick_FromNGUI() {
        if( !IsEnable ) {
            return;
        }

        AudioManager.SeOut( SeDataIndex.SE_KETTEI );
        bool enable = AppPlaygieManager.EnableNotification;
        NotificationSprite.spriteName = NotifyButtonSpriteNameBase + ( ( !enable ) ? "On" : "Off" );
        AppPlaygieManager.SetEnableNotification( !enable );

        // Pending local notifications are cleared only when notifications are being turned off.
        if( enable ) {
            PlaygieController.clearLocalNotification();
        }
    }

    /// <summary>
    /// Playgie設定ボタンを押したときに呼ばれる
    /// </summary>
    public void OnPlaygieConfigClick_FromNGUI() {
        if( !IsEnable ) {
            return;
        }

        // Only plays the confirm sound here.
        AudioManager.SeOut( SeDataIndex.SE_KETTEI );
    }
}
