/*
 * Drives the normal gacha button: each frame it refreshes ticket state and rewrites the label to
 * show the ticket count, a watch-video prompt, or the time until the next ticket. A click starts
 * the gacha at once when a free gacha is available. Otherwise it hands StartGatyaAnimation to the
 * ad controller as a callback, or plays a cancel sound if no ad is prepared. The isMovie flag set
 * on click picks which gacha type is requested from the GatyaWindow object.
 */
using UnityEngine;

public class NormalGatyaButton : MonoBehaviour
{
    public UILabel description;
    bool isPreparedMovie = false;
    /// <summary>
    /// Static so other code can see that a video choice is pending; it is cleared once the gacha
    /// actually starts.
    /// </summary>
    public static bool isSelectWatchMovie = false;
    bool isMovie = false;

    void Start()
    {
        isMovie = false;
        isSelectWatchMovie = false;
    }
    
    void OnEnable()
    {
        // The ad readiness is cached here and after clicks, not polled every frame.
        isPreparedMovie = AdfurikunController.IsPrepared();
    }

    void Update()
    {
        GatyaManager.UpdateGatyaTicket();
        SetDescription();
    }

    void SetDescription()
    {
        int ticketCount = GatyaManager.GetCurrentGatyaTicketsSum();
        if (ticketCount > 0)
        {
            description.text = "(チケット：" + ticketCount + "枚)";
        }
        else if (this.isPreparedMovie)
        {
            description.text = "(動画を見てガチャ)";
        }
        else
        {
            description.text = "(配布まで" + GatyaManager.GetTicketReviveRestTime() + ")";
        }       
    }

    void OnClick()
    {
        if (GatyaWindow.isAnimation)
        {
            return;
        }

        //ガチャチケットあり
        if (GatyaManager.IsAvailableUseFreeGatya())
        {
            AudioManager.SeOut(SeDataIndex.SE_KETTEI);
            isMovie = false;
            StartGatyaAnimation();
        }
        else if (AdfurikunController.IsPrepared())
        {
            isSelectWatchMovie = true;
            isMovie = true;
            AdfurikunController.ShowVideoAdAndPlayedCallback(StartGatyaAnimation);
        }
        else
        {
            AudioManager.SeOut(SeDataIndex.SE_CANCEL);
        }
        isPreparedMovie = AdfurikunController.IsPrepared();
    }

    //ガチャ開始処理
    public void StartGatyaAnimation()
    {
        isSelectWatchMovie = false;
        GatyaManager.UseGatyaTicket();
        GatyaWindow.GatyaType type = isMovie ? GatyaWindow.GatyaType.NORMAL_MOVIE : GatyaWindow.GatyaType.NORMAL;
        GameObject.Find("GatyaWindow").GetComponent<GatyaWindow>().StartGatyaAnimation(type);
        isPreparedMovie = AdfurikunController.IsPrepared();
    }

}
