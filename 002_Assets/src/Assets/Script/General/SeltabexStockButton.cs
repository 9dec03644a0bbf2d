/*
 * Runs the single life-stock button. Each frame it shows the rest time to the next life, the life
 * count clamped to LifeMax, and a badge for gifted lives or requests pending in PresentManager.
 * Static members reach the singleton instance, so other code can change its layer and slide
 * position, enable it, or play life up and down effects. Those effects run through
 * SeltabexStockAnimator, whose OnStockUpdate is where the caller's life change is applied. The
 * class also holds the ShowingDialog reference that dialogs set on Awake and clear on close. A
 * click opens the request, life, present or announcement dialog, depending on account binding and
 * pending items.
 */
using System;
using System.Collections;
using UnityEngine;
using Utility;
using Binding;

public class SeltabexStockButton : SingletonMonoBehaviour<SeltabexStockButton>
{
    #region [Defnitions] /////////////////////////////////////////
    private const string NumberSpriteNameFormat = "LifeNum{0}";
    private const string LifeNotifySpriteName = "LifeNoticeSeltabex";
    private const string RequestNotifySpriteName = "LifeNoticeOnegai";

    private const float MenuPosY = -36.0f;
    /// <summary>
    /// Base y of the button's sprite; SetDiff offsets from it.
    /// </summary>
    private const float GameStartPosY = 36.0f;
    #endregion

    /// <summary>
    /// Callback form that receives the amount passed to the value overloads of StartPlusAnim and
    /// StartMinusAnim.
    /// </summary>
    public delegate void LifeAddCallback(int value);

    #region [Properties] /////////////////////////////////////////
    private UISprite BaseSprite { get; set; }
    private UISprite NotifySprite { get; set; }
    private UISprite Digit1Sprite { get; set; }
    private UISprite Digit2Sprite { get; set; }
    private UISprite PlusBadgeSprite { get; set; }
    private UISprite DisableIconSprite { get; set; }
    private UILabel StateLabel { get; set; }

    private TweenAlpha NotifyTweener { get; set; }
    private TweenAlpha DisableAlphaTweener { get; set; }
    private TweenScale DisableScaleTweener { get; set; }
    private TweenPosition BasePosTweener { get; set; }

    private Animation StockPlusAnimation { get; set; }

    private int DisplayLife { get; set; }

    private bool RecieveLife { get; set; }
    private bool RecieveRequest { get; set; }

    /// <summary>
    /// While false, a click plays the error sound and the disable icon instead of opening a dialog.
    /// </summary>
    private bool IsButtonEnable { get; set; }

    /// <summary>
    /// Static gate checked first in OnClick_FromNGUI. While it is false, clicks are ignored
    /// entirely.
    /// </summary>
    public static bool IsEnable { get; set; }
    #endregion

    #region [Fields] /////////////////////////////////////////////
    [SerializeField]
    private GameObject StockUpAnimation;

    [SerializeField]
    private GameObject StockDownAnimation;

    private GameObject _showingDialog;

    /// <summary>
    /// Reads return null when no instance exists, but writes go straight to the instance.
    /// </summary>
    public static GameObject ShowingDialog
    {
        get
        {
            return SingletonMonoBehaviour<SeltabexStockButton>.Instance == null ?
                null : SingletonMonoBehaviour<SeltabexStockButton>.Instance._showingDialog;
        }
        set
        {
            SingletonMonoBehaviour<SeltabexStockButton>.Instance._showingDialog = value;
        }
    }

    private BoxCollider _hitCollider;
    public static BoxCollider HitCollider
    {
        get
        {
            return SingletonMonoBehaviour<SeltabexStockButton>.Instance._hitCollider;
        }
        private set
        {
            SingletonMonoBehaviour<SeltabexStockButton>.Instance._hitCollider = value;
        }
    }

    /// <summary>
    /// _isTweening latches once the notify blink has been scheduled, so UpdateNotifyState, which
    /// runs every frame, starts WaitTween only once. _isReverseTweening tells the tween-finish
    /// handler which half of the blink just ended.
    /// </summary>
    private bool _isTweening = false;
    private bool _isReverseTweening = false;
    #endregion

    #region [Public Methods] /////////////////////////////////////

    public static void ChangeMode(bool isGameScene)
    {
        // Game mode moves the whole button hierarchy to layer 10 and leaves its position alone.
        // Menu mode returns it to layer 0, rewinds and disables the slide tween, and puts the
        // tweened object back at (0, 0), so a later SlideOut starts from the beginning.
        if (isGameScene)
        {
            Helper.ChangeLayerRecursively(SingletonMonoBehaviour<SeltabexStockButton>.Instance.gameObject, 10);
        }
        else
        {
            Helper.ChangeLayerRecursively(SingletonMonoBehaviour<SeltabexStockButton>.Instance.gameObject, 0);

            SingletonMonoBehaviour<SeltabexStockButton>.Instance.BasePosTweener.ResetToBeginning();
            SingletonMonoBehaviour<SeltabexStockButton>.Instance.BasePosTweener.tweenFactor = 0.0f;
            SingletonMonoBehaviour<SeltabexStockButton>.Instance.BasePosTweener.enabled = false;

            Helper.SetPos(SingletonMonoBehaviour<SeltabexStockButton>.Instance.BasePosTweener.gameObject,
                          0.0f, 0.0f);
        }
    }

    public static void SetButtonEnable(bool enable)
    {
        SingletonMonoBehaviour<SeltabexStockButton>.Instance.IsButtonEnable = enable;
		// The plus badge is visible exactly when the button is enabled.
		SingletonMonoBehaviour<SeltabexStockButton>.Instance.PlusBadgeSprite.gameObject.SetActive (enable);
    }

    public static void SetDiff(float y)
    {
        // Absolute, not cumulative: SetDiff(-10) puts the base sprite at y=26, and calling it
        // again with -10 leaves it there.
        Helper.SetPosY(SingletonMonoBehaviour<SeltabexStockButton>.Instance.BaseSprite.gameObject, GameStartPosY + y);
    }

    public static void SetActive(bool value)
    {
        SingletonMonoBehaviour<SeltabexStockButton>.Instance.gameObject.SetActive(value);
    }

    /// <summary>
    /// ライフが増える際の処理
    /// </summary>
    /// <param name="lifeUpdateCallback"></param>
    public static void StartPlusAnim(Action lifeUpdateCallback, Action finishCallback)
    {
        // Does nothing, and calls neither callback, when no instance exists.
        if (!SingletonMonoBehaviour<SeltabexStockButton>.HasInstance)
        {
            return;
        }

        // Each call creates a new effect object, which destroys itself when its animation ends.
        var anim = Helper.InstantiateWithParent(SingletonMonoBehaviour<SeltabexStockButton>.Instance.StockUpAnimation,
                                                SingletonMonoBehaviour<SeltabexStockButton>.Instance.BaseSprite.gameObject, true);
        var script = anim.GetComponent<SeltabexStockAnimator>();

        script.OnStockUpdate += delegate
        {
            if (lifeUpdateCallback != null)
            {
                lifeUpdateCallback();
            }

            // Calling Stop before Play restarts the button's own animation from the start, even if
            // it is still playing from an earlier effect.
            SingletonMonoBehaviour<SeltabexStockButton>.Instance.StockPlusAnimation.Stop();
            SingletonMonoBehaviour<SeltabexStockButton>.Instance.StockPlusAnimation.Play();
        };

        script.OnAnimationFinished += delegate
        {
            if (finishCallback != null)
            {
                finishCallback();
            }
        };
    }

    /// <summary>
    /// ライフが増える際の処理
    /// </summary>
    /// <param name="lifeUpdateCallback"></param>
    public static void StartPlusAnim(LifeAddCallback lifeUpdateCallback, int value, Action finishCallback)
    {
        // Same as the Action overload but passes value to the callback. It has no instance check,
        // so the singleton must exist.
        var anim = Helper.InstantiateWithParent(SingletonMonoBehaviour<SeltabexStockButton>.Instance.StockUpAnimation,
                                                SingletonMonoBehaviour<SeltabexStockButton>.Instance.BaseSprite.gameObject, true);
        var script = anim.GetComponent<SeltabexStockAnimator>();

        script.OnStockUpdate += delegate
        {
            if (lifeUpdateCallback != null)
            {
                lifeUpdateCallback(value);
            }

            SingletonMonoBehaviour<SeltabexStockButton>.Instance.StockPlusAnimation.Stop();
            SingletonMonoBehaviour<SeltabexStockButton>.Instance.StockPlusAnimation.Play();
        };

        script.OnAnimationFinished += delegate
        {
            if (finishCallback != null)
            {
                finishCallback();
            }
        };
    }

    /// <summary>
    /// ライフが減る際の処理
    /// </summary>
    /// <param name="lifeUpdateCallback"></param>
    public static void StartMinusAnim(Action lifeUpdateCallback, Action finishCallback)
    {
        // Unlike the plus effects, the button's own animation is not replayed when life goes down.
        var anim = Helper.InstantiateWithParent(SingletonMonoBehaviour<SeltabexStockButton>.Instance.StockDownAnimation,
                                                SingletonMonoBehaviour<SeltabexStockButton>.Instance.BaseSprite.gameObject, true);
        var script = anim.GetComponent<SeltabexStockAnimator>();

        script.OnStockUpdate += delegate
        {
            if (lifeUpdateCallback != null)
            {
                lifeUpdateCallback();
            }
        };

        script.OnAnimationFinished += delegate
        {
            if (finishCallback != null)
            {
                finishCallback();
            }
        };
    }

    /// <summary>
    /// ライフが減る際の処理
    /// </summary>
    /// <param name="lifeUpdateCallback"></param>
    public static void StartMinusAnim(LifeAddCallback lifeUpdateCallback, int value, Action finishCallback)
    {

        // A zero change skips the effect. Both callbacks run at once, update before finish, so
        // callers see the same order as with an animation.
        if (value == 0)
        {
            if (lifeUpdateCallback != null)
            {
                lifeUpdateCallback(value);
            }
            if (finishCallback != null)
            {
                finishCallback();
            }
        }
        else
        {

            var anim = Helper.InstantiateWithParent(SingletonMonoBehaviour<SeltabexStockButton>.Instance.StockDownAnimation,
                                                    SingletonMonoBehaviour<SeltabexStockButton>.Instance.BaseSprite.gameObject, true);
            var script = anim.GetComponent<SeltabexStockAnimator>();

            script.OnStockUpdate += delegate
            {
                if (lifeUpdateCallback != null)
                {
                    lifeUpdateCallback(value);
                }

                Debug.Log("Minus: " + value);
            };

            script.OnAnimationFinished += delegate
            {
                if (finishCallback != null)
                {
                    finishCallback();
                }
            };
        }
    }

    /// <summary>
    /// SlideIn plays the position tween backward to its start and SlideOut plays it forward to its
    /// end. ChangeMode(false) rewinds it to the start.
    /// </summary>
    public static void SlideIn()
    {
        SingletonMonoBehaviour<SeltabexStockButton>.Instance.BasePosTweener.PlayReverse();
    }

    public static void SlideOut()
    {
        SingletonMonoBehaviour<SeltabexStockButton>.Instance.BasePosTweener.PlayForward();
    }
    #endregion

    #region [Unity Execution Events] /////////////////////////////
    private void Awake()
    {
        // Only the accepted singleton caches its children. Every lookup is by child name, so the
        // names here must match the prefab.
        if (CheckInstance())
        {
            BaseSprite = Helper.FindChildComponent<UISprite>(gameObject, "SeltabexButtonBaseSprite", true);
            NotifySprite = Helper.FindChildComponent<UISprite>(gameObject, "SeltabexButtonNotifySprite", true);
            Digit1Sprite = Helper.FindChildComponent<UISprite>(gameObject, "SeltabexButtonDigit01Sprite", true);
            Digit2Sprite = Helper.FindChildComponent<UISprite>(gameObject, "SeltabexButtonDigit02Sprite", true);
            PlusBadgeSprite = Helper.FindChildComponent<UISprite>(gameObject, "SeltabexButtonPlusSprite", true);
            DisableIconSprite = Helper.FindChildComponent<UISprite>(gameObject, "SeltabexButtonDisableIconSprite", true);
            BasePosTweener = Helper.FindChildComponent<TweenPosition>(gameObject, "SeltabexButtonPositionBase", true);

            StateLabel = Helper.FindChildComponent<UILabel>(gameObject, "SeltabexButtonLabel", true);

            NotifyTweener = NotifySprite.GetComponent<TweenAlpha>();
            DisableAlphaTweener = DisableIconSprite.GetComponent<TweenAlpha>();
            DisableScaleTweener = DisableIconSprite.GetComponent<TweenScale>();

            HitCollider = BaseSprite.GetComponent<BoxCollider>();

            StockPlusAnimation = BaseSprite.GetComponent<Animation>();

            IsButtonEnable = true;
            // Because IsEnable is static, each new instance's Awake resets it to true.
            IsEnable = true;
        }
    }

    private void Start()
    {
        UpdateNotifyState();
    }

    /// <summary>
    /// Polling every frame keeps the rest-time label, notify badge and digits in step with
    /// LifeManager and PresentManager without any change events.
    /// </summary>
    private void Update()
    {
        StateLabel.text = LifeManager.GetLifeIncrementalRestTimeString();

        UpdateNotifyState();
        UpdateStockSprite();
    }

    private void UpdateNotifyState()
    {
        RecieveLife = PresentManager.hasLife();
        RecieveRequest = PresentManager.hasRequest();

        // With both kinds pending, the badge is shown and, 1.5 seconds later, starts a blink. The
        // blink swaps between the life and request sprites through OnNotifyTweenFinished_FromNGUI.
        if (RecieveRequest && RecieveLife)
        {
            NotifySprite.gameObject.SetActive(true);
            if (!_isTweening)
            {
                _isTweening = true;
                StartCoroutine(WaitTween());
            }
        }
        else if (RecieveRequest)
        {
            NotifySprite.gameObject.SetActive(true);
            NotifySprite.spriteName = RequestNotifySpriteName;
            // With one kind pending the sprite is fixed, and a blink that has already started is
            // rewound to its beginning.
            if (_isTweening)
                NotifyTweener.ResetToBeginning();
        }
        else if (RecieveLife)
        {
            NotifySprite.gameObject.SetActive(true);
            NotifySprite.spriteName = LifeNotifySpriteName;
            if (_isTweening)
                NotifyTweener.ResetToBeginning();
        }
        else
        {
            NotifySprite.gameObject.SetActive(false);
            if(_isTweening)
                NotifyTweener.ResetToBeginning();
        }
    }

    private void UpdateStockSprite()
    {
        int life = LifeManager.Life();

        // Clamped for display: with LifeMax 5 and life 8 the button shows 5. Digit1 holds the ones
        // and Digit2 the tens, and Digit2 is hidden when the tens digit is 0.
        if (life > LifeManager.LifeMax())
        {
            life = LifeManager.LifeMax();
        }
            int life2 = life % 10;
            int life1 = (life % 100) / 10;

            Digit1Sprite.spriteName = string.Format(NumberSpriteNameFormat, life2);
            Digit2Sprite.spriteName = string.Format(NumberSpriteNameFormat, life1);

            Digit2Sprite.gameObject.SetActive(!(life1 == 0));

            DisplayLife = life;
    }
    #endregion

    #region [Private Methods] ////////////////////////////////////
    private void OpenDialog()
    {
        // Without a Facebook or Twitter binding, only the announcement dialog opens. With one,
        // pending requests take priority over gifted lives, and with neither pending the friend
        // present dialog opens.
        if(PlaygieController.hasBindedFacebook()|| PlaygieController.hasBindedTwitter())
        {
            // リクエストがあれば、リクエスト画面
            if (RecieveRequest)
            {
                // The list is copied before recieveRequestList, so the dialog is given the entries
                // as they stood before being received.
                var list = new ArrayList(PresentManager.getRequestList());

                PresentManager.recieveRequestList();

                var obj = Helper.InstantiateWithParent("Prefabs/Dialogs/RequestRecieveDialog",
                                                       AppManager.CurrentSceneObject, true);

                var script = obj.GetComponent<RecieveDialog>();
                script.Initialize(list);
            }
            // リクエストがなく、ライフがあればライフの画面
            else if (RecieveLife)
            {
                var lives = new ArrayList(PresentManager.getLifeList());

                PresentManager.recieveLifeList();

                // The life total grows by the number of gifts, e.g. 3 gifts add 3, but only once
                // the up effect reaches its update point. The dialog opens straight away.
                StartPlusAnim(delegate
                {
                    LifeManager.AddLife(lives.Count);
                }, null);

                var obj = Helper.InstantiateWithParent("Prefabs/Dialogs/LifeRecieveDialog",
                                                       AppManager.CurrentSceneObject, true);

                var script = obj.GetComponent<RecieveDialog>();
                script.Initialize(lives);
            }
            // リクエストもライフもなければ送る画面
            else
            {
                Helper.InstantiateWithParent("Prefabs/Dialogs/FriendPresentDialog",
                                             AppManager.CurrentSceneObject, true);
            }
        }
        else 
        {
            Helper.InstantiateWithParent("Prefabs/Dialogs/SeltabexAnnounceDialog",
                                             AppManager.CurrentSceneObject, true);
        }
    }

    private void ShowDisableIcon()
    {
        // Returns while the icon is still showing, so repeated clicks don't restart its animation.
        if (DisableIconSprite.gameObject.activeInHierarchy)
        {
            return;
        }

        DisableIconSprite.gameObject.SetActive(true);
        DisableAlphaTweener.PlayForward();
        DisableScaleTweener.PlayForward();

        StartCoroutine(DisableIconAnim());
    }

    private IEnumerator DisableIconAnim()
    {
        yield return 0;
    }
    #endregion

    #region [UI Event Receiver] //////////////////////////////////
    public void OnClick_FromNGUI()
    {
        // Ignored while the button is disabled globally, while AppManager reports a dialog
        // showing, or while AdManager's touch flag is set. No sound plays in these cases.
        if (!IsEnable || AppManager.IsShowingDialog())
        {
            return;
        }

        if(AdManager.istouchCkeck)
        {
            return;
        }

        if (IsButtonEnable)
        {
            AudioManager.SeOut(SeDataIndex.SE_KETTEI);

            OpenDialog();
        }
        else
        {
            AudioManager.SeOut(SeDataIndex.SE_ERROR);

            ShowDisableIcon();
        }
    }

    public void OnNotifyTweenFinished_FromNGUI()
    {
        // The blink is a loop. After the forward fade the sprite is swapped and the reverse fade
        // starts two frames later; after the reverse fade, WaitTween waits 1.5 seconds and fades
        // forward again.
        if (_isReverseTweening)
        {
            StartCoroutine(WaitTween());
            _isReverseTweening = false;

        }
        else
        {

            if (NotifySprite.spriteName == LifeNotifySpriteName)
            {
                NotifySprite.spriteName = RequestNotifySpriteName;
            }
            else
            {
                NotifySprite.spriteName = LifeNotifySpriteName;
            }

            StartCoroutine(WaitTweenReversely());
            // The coroutine yields before calling PlayReverse, so this flag is already set when
            // the reverse fade finishes.
            _isReverseTweening = true;
        }
    }

    public void OnDisableIconTweenFinished_FromNGUI()
    {
        // At the forward end, the icon is held for one second and then faded out. At the reverse
        // end, it is hidden and the scale tween is rewound so the next ShowDisableIcon grows it
        // from the start.
        if (DisableAlphaTweener.direction == AnimationOrTween.Direction.Forward)
        {
            StartCoroutine(Helper.WaitAndAction(1.0f, delegate
            {
                DisableAlphaTweener.PlayReverse();
            }));
        }
        else
        {
            DisableIconSprite.gameObject.SetActive(false);
            DisableScaleTweener.ResetToBeginning();
            DisableScaleTweener.tweenFactor = 0.0f;
        }
    }
    #endregion

    IEnumerator WaitTween()
    {
        //チカチカし始めるタイミング調整
        yield return new WaitForSeconds(1.5f);
        NotifyTweener.PlayForward();
    }

    IEnumerator WaitTweenReversely()
    {
        yield return 0;
        yield return 0;
        NotifyTweener.PlayReverse();
    }

    private ArrayList CreateDummyFriends()
    {
        ArrayList ret = new ArrayList();

        for (int i = 0; i < 10; ++i)
        {
            cFriend f = new cFriend();
            f.name = "Dummy" + i;
            f.playgieId = "";

            ret.Add(f);
        }

        return ret;
    }

    private ArrayList CreateDummyPreasents()
    {
        ArrayList ret = new ArrayList();

        for (int i = 0; i < 10; ++i)
        {
            cPresent p = new cPresent();
           
            p.presentId = "";
            p.sentFrom.name = "Dummy" + i;
            p.sentFrom.playgieId = "";
            p.sentAt = "";
            p.content = "";
            p.category ="PlaygieLife";

            ret.Add(p);
        }

        return ret;
    }
}
