/*
 * Draws an immediate-mode debug screen for lives, presents, account status and friend rankings,
 * rebuilt by OnGUI every frame. Buttons call straight into LifeManager, PresentManager,
 * PlaygieController and FriendRankingManager, each playing a sound effect first. Start prepares
 * the drawing area and state and subscribes to PlaygieController's current-ranking callback, which
 * later stores a fresh ranking list and clears IsUpdating. The friend and score panels are drawn
 * only while a member is logged in, and the score text is parsed and clamped back into MyScore on
 * every frame.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Binding;

public class ScenePlayGieTest : AbstractSceneBase
{
    protected const string TEST_STAGE_ID = "test";

    protected Rect  ScreenRect { get; set; }

    protected int   MyScore { get; set; }

    protected string TextScore { get; set; }
    protected bool IsUpdating { get; set; }

    protected ArrayList RankingList { get; set; }

    protected string    PhoneNumber { get; set; }
    protected string    VerifyNumber { get; set; }
    // Use this for initialization
    void Start()
    {
        // Insets the layout area by 16 pixels on each side, so on a 1280x720 screen it covers
        // 1248x688 starting at (16,16).
        ScreenRect = new Rect(16, 16, Screen.width - 32, Screen.height - 32);

        TextScore = string.Empty;
        IsUpdating = false;
        // RankingList starts empty and is replaced as a whole by gotPlaygieCurrentRankingData once
        // the ranking callback fires.
        RankingList = new ArrayList(0);

        PhoneNumber = string.Empty;
        VerifyNumber = string.Empty;

        // Delegate
        PlaygieController.asyncFetchRankingCurrentWithStageCallback += gotPlaygieCurrentRankingData;
    }

    public override void OpenScene()
    {
    }

    public override void CloseScene()
    {
    }
    // Update is called once per frame
    void Update()
    {

    }

    void OnGUI()
    {
        GUI.skin.name = "List Item";
        GUI.skin.label.fontSize = 24;
        GUI.skin.label.alignment = TextAnchor.UpperLeft;
        GUI.skin.button.fontSize = 24;
        GUI.skin.textField.fontSize = 24;
        GUI.skin.textField.alignment = TextAnchor.UpperLeft;
        // Every Begin call below is paired with an End in the same frame; Unity's layout raises
        // errors on an unbalanced pair, so keep pairs together when adding controls.
        GUILayout.BeginArea(ScreenRect);
        GUILayout.BeginVertical();

        // 戻る
        if (GUILayout.Button("Back", GUILayout.Width(100), GUILayout.Height(50)))
        {
            AudioManager.SeOut(SeDataIndex.SE_CANCEL);
        }

        GUILayout.Space(24);    // スペース
        GUILayout.BeginHorizontal();

        {
            GUILayout.BeginVertical("box");

            // ライフ
            {
                // The label embeds the current life count and the time until the next life,
                // re-read from LifeManager each frame; pressing with zero lives plays the error
                // sound and leaves the count untouched.
                if (GUILayout.Button("LIFE[" + LifeManager.Life() + "] " + LifeManager.GetLifeIncrementalRestTimeString(), GUILayout.Width(160), GUILayout.Height(32)))
                {
                    // ライフを使用する
                    if (LifeManager.Life() > 0)
                    {
                        AudioManager.SeOut(SeDataIndex.SE_COURSE_KETTEI);
                        LifeManager.DecrementLife();
                    }
                    else
                    {
                        AudioManager.SeOut(SeDataIndex.SE_ERROR);
                    }
                }

                GUILayout.BeginHorizontal();
                if (GUILayout.Button("Add", GUILayout.Width(128), GUILayout.Height(64)))
                {
                    AudioManager.SeOut(SeDataIndex.SE_CURSOR);
                    LifeManager.IncrementLife();
                }

                // The && short-circuits, so the GetPresent button is neither laid out nor
                // clickable unless a present is waiting.
                if(PresentManager.hasPresent() && GUILayout.Button("GetPresent", GUILayout.Width(128), GUILayout.Height(64)))
                {
                    AudioManager.SeOut(SeDataIndex.SE_CURSOR);
                    PresentManager.getPresents();
                }
                GUILayout.EndHorizontal();
            }
            GUILayout.EndVertical();
        }

        {
            GUILayout.BeginVertical("box");
            GUILayout.Label("Registered:" + PlaygieController.hasRegistered());
            GUILayout.BeginHorizontal();

            GUILayout.BeginVertical();
            GUILayout.EndVertical();

            if (GUILayout.Button("Regist(FB)", GUILayout.Width(128), GUILayout.Height(64)))
            {
                AudioManager.SeOut(SeDataIndex.SE_KETTEI);
            }
            GUILayout.EndHorizontal();
            GUILayout.EndVertical();
        }

        {
            GUILayout.BeginVertical("box");
            GUILayout.Label("Loggedin:" + PlaygieController.isLoggedinMember());
            GUILayout.BeginHorizontal();
            if (GUILayout.Button("Login(PN)", GUILayout.Width(128), GUILayout.Height(64)))
            {
                AudioManager.SeOut(SeDataIndex.SE_KETTEI);
            }
            if (GUILayout.Button("Login(FB)", GUILayout.Width(128), GUILayout.Height(64)))
            {
                AudioManager.SeOut(SeDataIndex.SE_KETTEI);
            }
            GUILayout.EndHorizontal();
            GUILayout.EndVertical();
        }

        GUILayout.BeginVertical("box");

        GUILayout.EndVertical();

        GUILayout.BeginVertical("box");
        GUILayout.Label("Binded(FB):" + PlaygieController.hasBindedFacebook());
        if (GUILayout.Button("Bind(FB)", GUILayout.Width(128), GUILayout.Height(64)))
        {
            AudioManager.SeOut(SeDataIndex.SE_KETTEI);
            // Starts the Facebook binding asynchronously; the Binded label reads hasBindedFacebook
            // every frame, so it changes only once the binding state does.
            PlaygieController.asyncBindFacebookAccount();
        }
        GUILayout.EndVertical();

        GUILayout.EndHorizontal();


        // フレンドランキング
        if (PlaygieController.isLoggedinMember())
        {
            // This block runs only for logged-in members, so the friend list and score controls
            // disappear on the first frame after the member is no longer logged in.
            GUILayout.BeginVertical("box");
            // 取得
            var friendsList = PlaygieController.getFriendsList();
            // friendsList.Count is the full list size, even though the loop below draws at most
            // five entries.
            GUILayout.Label("Friends:" + friendsList.Count, GUILayout.MinWidth(128));


            GUILayout.BeginHorizontal();
            if (GUILayout.Button("Update", GUILayout.Width(128), GUILayout.Height(64)))
            {
                AudioManager.SeOut(SeDataIndex.SE_KETTEI);
                PlaygieController.checkFriendsListEmpty();
                PlaygieController.asyncUpdateGraphDiff();
            }
            for (int i = 0; i < friendsList.Count; ++i)
            {
                GUILayout.BeginVertical("box");

                // Elements are cast to cFriend, so the list must hold only cFriend objects or the
                // cast throws InvalidCastException.
                cFriend friend = (cFriend)friendsList[i];
                GUILayout.Label("name:" + friend.name, GUILayout.Width(192));
                GUILayout.Label("id:" + friend.playgieId, GUILayout.Width(192));
                // SendLife and SendRequest buttons appear for a friend only when PresentManager
                // allows that action for the friend's playgie id.
                if (PresentManager.CheckEnableSendLife(friend.playgieId))
                {
                    if (GUILayout.Button("SendLife", GUILayout.Width(192), GUILayout.Height(64)))
                    {
                        AudioManager.SeOut(SeDataIndex.SE_KETTEI);
                        PresentManager.SendLife(friend.playgieId);
                    }
                }
                if (PresentManager.CheckEnableRequest(friend.playgieId))
                {
                    if (GUILayout.Button("SendRequest", GUILayout.Width(192), GUILayout.Height(64)))
                    {
                        AudioManager.SeOut(SeDataIndex.SE_KETTEI);
                        PresentManager.SendRequest(friend.playgieId);
                    }
                }
                GUILayout.EndVertical();

                // The break comes after drawing, so indexes 0 through 4 are shown: with eight
                // friends, five cards are drawn and the other three are skipped.
                if (i >= 4)
                {
                    break;
                }
            }
            GUILayout.EndHorizontal();
            GUILayout.EndVertical();
            GUILayout.BeginHorizontal();
            GUILayout.BeginVertical("box");
            GUILayout.BeginHorizontal();
            GUILayout.Label("Score:", GUILayout.Width(80), GUILayout.Height(64));
            // The field is seeded from MyScore each frame, so only text that parses survives:
            // "1234567" is clamped to 999999, "-5" to 0, an empty field gives 0, and "12a" leaves
            // MyScore unchanged, so the old value reappears next frame.
            TextScore = GUILayout.TextField(MyScore.ToString(), GUILayout.Width(96), GUILayout.Height(64));
            int score = 0;
            if (int.TryParse(TextScore, out score))
            {
                MyScore = Mathf.Clamp(score, 0, 999999);
            }
            else if (TextScore == string.Empty)
            {
                MyScore = 0;
            }
            GUILayout.EndHorizontal();
            if (GUILayout.Button("Submit", GUILayout.Width(128), GUILayout.Height(64)))
            {
                AudioManager.SeOut(SeDataIndex.SE_KETTEI);
                // Submits the clamped score; the second argument is always 0 here.
                FriendRankingManager.SendScore(MyScore, 0);
            }
            // The label switches to dashes while a fetch is in progress, but the button stays
            // clickable and a press requests another update.
            if (GUILayout.Button(FriendRankingManager.IsFetchingFriendRankingData ? "  --  " : "Update", GUILayout.Width(128), GUILayout.Height(64)))
            {
                AudioManager.SeOut(SeDataIndex.SE_KETTEI);
                IsUpdating = true;
                FriendRankingManager.UpdateRanking();
            }

            if (GUILayout.Button("Show", GUILayout.Width(128), GUILayout.Height(64)))
            {
                AudioManager.SeOut(SeDataIndex.SE_KETTEI);
                FriendRanking.ShowRankingDialog(false);
            }

            GUILayout.EndVertical();
            GUILayout.EndHorizontal();
        }

        GUILayout.EndVertical();

        GUILayout.EndArea();
    }

    /// <summary>
    /// Handler for PlaygieController's current-ranking callback: the stageId argument is ignored,
    /// and the list is always taken from getRankingCurrentGrandPrix.
    /// </summary>
    public void gotPlaygieCurrentRankingData(string stageId)
    {
        IsUpdating = false;
        RankingList = PlaygieController.getRankingCurrentGrandPrix();
    }
}
