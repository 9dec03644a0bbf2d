/*
 * Plays one life-change effect, which SeltabexStockButton instantiates under its base sprite and
 * subscribes to. Every frame the effect mirrors LifeManager's rest-time text and life count. Once
 * StockUpdateDuration seconds have passed it raises OnStockUpdate a single time; that is where the
 * caller applies the life change, and the digit tweens start then. When NGUI reports the animation
 * finished, it raises OnAnimationFinished and destroys itself.
 */
using System;
using UnityEngine;
using Utility;

public class SeltabexStockAnimator : MonoBehaviour
{
    #region [Defnitions] /////////////////////////////////////////
    private const string NumberSpriteNameFormat = "LifeNum{0}";
    #endregion

    #region [Events] /////////////////////////////////////////////
    public event Action OnStockUpdate;
    public event Action OnAnimationFinished;
    #endregion

    #region [Properties] /////////////////////////////////////////
    private UILabel StateLabel { get; set; }
    private UISprite Digit1Sprite { get; set; }
    private UISprite Digit2Sprite { get; set; }

    private float ElapsedTime { get; set; }
    private int DisplayLife { get; set; }
    private bool IsStockUpdated { get; set; }
    #endregion

    #region [Fields] /////////////////////////////////////////////
    /// <summary>
    /// Seconds, set in the inspector, between the effect appearing and OnStockUpdate firing.
    /// </summary>
    [SerializeField]
    private float StockUpdateDuration;
    #endregion

    #region [Unity Execution Events] /////////////////////////////
    private void Awake()
    {
        StateLabel = Helper.FindChildComponent<UILabel>(gameObject, "StockAnimLabel", true);
        Digit1Sprite = Helper.FindChildComponent<UISprite>(gameObject, "StockAnimDigit01Sprite", true);
        Digit2Sprite = Helper.FindChildComponent<UISprite>(gameObject, "StockAnimDigit02Sprite", true);

        ElapsedTime = 0.0f;
        IsStockUpdated = false;
    }

    private void Start()
    {
        StateLabel.text = LifeManager.GetLifeIncrementalRestTimeString();
        UpdateStockSprite();
    }

    private void Update()
    {
        StateLabel.text = LifeManager.GetLifeIncrementalRestTimeString();
        UpdateStockSprite();

        if (!IsStockUpdated)
        {
            ElapsedTime += Time.deltaTime;

            // IsStockUpdated is set even when nothing is subscribed, so the update point is passed
            // only once per effect.
            if (ElapsedTime >= StockUpdateDuration)
            {
                if (OnStockUpdate != null)
                {
                    OnStockUpdate();

                    // Life is read after the callback, so a change made inside it decides which
                    // branch runs. The digits themselves show the new value from the next frame's
                    // UpdateStockSprite.
                    if (LifeManager.Life() > LifeManager.LifeMax())
                    {
                        Digit1Sprite.gameObject.SetActive(false);
                        Digit2Sprite.gameObject.SetActive(false);
                    }
                    else
                    {
                        StateLabel.gameObject.SetActive(false);

                        Digit1Sprite.GetComponent<TweenAlpha>().PlayForward();
                        Digit1Sprite.GetComponent<TweenScale>().PlayForward();
                        Digit2Sprite.GetComponent<TweenAlpha>().PlayForward();
                        Digit2Sprite.GetComponent<TweenScale>().PlayForward();
                    }
                }

                IsStockUpdated = true;
            }
        }
    }
    #endregion

    #region [Private Methods] ////////////////////////////////////
    private void UpdateStockSprite()
    {
        int life = LifeManager.Life();

        // Above LifeMax the digits are hidden rather than clamped, unlike on the button's own
        // display.
        if (life > LifeManager.LifeMax())
        {
            Digit1Sprite.gameObject.SetActive(false);
            Digit2Sprite.gameObject.SetActive(false);

            return;
        }
        // Digit1 shows ones and Digit2 tens. Life 12 gives LifeNum2 and LifeNum1; life 7 gives
        // LifeNum7 with the tens sprite hidden because life1 is 0.
        int life2 = life % 10;
        int life1 = (life % 100) / 10;

        Digit1Sprite.spriteName = string.Format(NumberSpriteNameFormat, life2);
        Digit2Sprite.spriteName = string.Format(NumberSpriteNameFormat, life1);

        Digit2Sprite.gameObject.SetActive(!(life1 == 0));

        DisplayLife = life;
    }
    #endregion

    #region [UI Event Receiver] //////////////////////////////////
    public void OnAnimationFinished_FromNGUI()
    {
        if (OnAnimationFinished != null)
        {
            OnAnimationFinished();
        }

        Destroy(gameObject);
    }
    #endregion
}
