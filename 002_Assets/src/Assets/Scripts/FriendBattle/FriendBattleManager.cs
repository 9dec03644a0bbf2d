/*
 * Builds the friend battle selection screen, a flickable row with one panel per playable friend
 * battle, and keeps those panels in step with ranking, life and present state. Awake creates the
 * panels through SetupPanel and sizes the Flick pager and PagePointer to match. OnEnable
 * subscribes to life, present and ranking callbacks, refreshes each panel and shows a login alert.
 * OnDisable removes the same subscriptions. Update follows the flicked page to set
 * selectingGranPrixID and redraws the life timer each frame.
 */
using UnityEngine;
using System.Collections;

public class FriendBattleManager : FlickPanelManager
{
    //Picker
    public GameObject emptyPrefab;
    public float space = 0.1f;
    /// <summary>
    /// Running x position for the next panel, advanced by SetupPanel.
    /// </summary>
    float x;
    PagePointer pagePointer;
    Flick flick;
    ArrayList grandPrixPanel;
    string[] grandPrixIDList;
    public string selectingGranPrixID;

    /// <summary>
    /// Set once a login alert has been shown, so each instance raises at most one alert.
    /// </summary>
    bool isAlertLogin;
    // Use this for initialization
    void Awake()
    {
        grandPrixPanel = new ArrayList();
        flick = GameObject.Find("Flick").GetComponent<Flick>();
        int setPageNumber = 0;

        ArrayList idList = new ArrayList();
        if (Status.friendBattleData != null)
        {
            //本リリースでは最新リリース分のみ遊べるようになっていいるため
            for (int i = Status.friendBattleData.Length - 1; i < Status.friendBattleData.Length; i++)
            {
                // The loop only looks at the last entry, and an empty array gives no pass. A last
                // entry that has no positive ID or is unreleased gives no panels, so setPageNumber
                // stays 0.
                if (Status.friendBattleData[i].grandPrixID > 0 && Status.friendBattleData[i].released == 1)
                {
                    SetupPanel(Status.friendBattleData[i]);
                    idList.Add(Status.friendBattleData[i].grandPrixID + string.Empty);
                    setPageNumber++;
                }
            }
        }
        // Holds one string ID per panel in panel order, so a page index can be used as an index
        // here.
        grandPrixIDList = (string[])idList.ToArray(typeof(string));

        // With one panel pageXMax and pageXID are both 0; with none pageXMax is -1.
        flick.pageXMax = setPageNumber - 1;
        flick.pageXID = flick.pageXMax;

        pagePointer = GameObject.Find("PagePointer").GetComponent<PagePointer>();
        pagePointer.pageNum = setPageNumber;
        pagePointer.nowPage = 0;
        pagePointer.enabled = false;

        Status.SetMinMaxGrandPrixId();
    }
    void OnEnable()
    {
        // Before boot finishes nothing is subscribed or refreshed.
        if (!Status.isBootFinished) return;
        LifeManager.updateLife += changeLifeIcon;
        PresentManager.GetPresentsCallback += getPresents;
        PlaygieController.asyncFetchRankingCurrentWithStageCallback += gotPlaygieCurrentRankingData;
        changeLifeIcon();
        string currentFriendBattleID = PlayerPrefs.GetString("CurrentFriendBattleID");
        //フレバス
        foreach (GameObject grandPrixPanel in grandPrixPanel)
        {
            string frindBattleId = grandPrixPanel.GetComponent<SaveCurrentStatusAction>().val;
            // Every panel reads the same "FriendBattle" record and shows its first entry.
            int[] hiScores = Record.GetHiScore("FriendBattle");
            grandPrixPanel.transform.FindChild("HiScore").GetComponent<GONumber>().str = hiScores[0] + "m";
            ///グローバル/フレンドの順位を決定する
            grandPrixPanel.transform.FindChild("GlobalRanking").GetComponent<GOString>().str = PlaygieController.getCurrentFriendBattleRanking();
            grandPrixPanel.transform.FindChild("GlobalRanking").GetComponent<GOString>().ResetString();
            grandPrixPanel.transform.Find("TimeLimitText").GetComponent<TextMesh>().text = PlaygieController.getCurrentRankingTimeLimit();
        }

        // Unregistered players get the invite alert and logged-out members get the login alert.
        // Presents are handled only for logged-in members.
        if (!PlaygieController.hasRegistered() && !isAlertLogin)
        {
            GameObject.Find("PlaygieController").GetComponent<PlaygieAlertManager>().showAlertMessage("InviteFriendBattle");
            isAlertLogin = true;
        }
        else if (!PlaygieController.isLoggedinMember() && !isAlertLogin)
        {
            GameObject.Find("PlaygieController").GetComponent<PlaygieAlertManager>().showAlertMessage("NotLoginFriendBattle");
            isAlertLogin = true;
        }
        else if (PlaygieController.isLoggedinMember())
        {
            if (!PresentManager.hasPresent())
            {
                PresentManager.asyncFetchPresents();
            }
            // Runs at once on whatever is already held; the callback subscribed above refreshes
            // again when a fetch completes.
            getPresents();
        }
    }
    void OnDisable()
    {
        LifeManager.updateLife -= changeLifeIcon;
        PresentManager.GetPresentsCallback -= getPresents;
        PlaygieController.asyncFetchRankingCurrentWithStageCallback -= gotPlaygieCurrentRankingData;
    }

    /// <summary>
    /// Ranking callback: rewrites each panel's ranking and time limit. stageId is not used.
    /// </summary>
    public void gotPlaygieCurrentRankingData(string stageId)
    {
        foreach (GameObject grandPrixPanel in grandPrixPanel)
        {
            grandPrixPanel.transform.FindChild("GlobalRanking").GetComponent<GOString>().str = PlaygieController.getCurrentFriendBattleRanking();
            grandPrixPanel.transform.FindChild("GlobalRanking").GetComponent<GOString>().ResetString();
            grandPrixPanel.transform.Find("TimeLimitText").GetComponent<TextMesh>().text = PlaygieController.getCurrentRankingTimeLimit();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Guards the lookup below, which would fail when no panel exists.
        if (grandPrixIDList.Length > 0)
        {
            pagePointer.nowPage = flick.pageXID;
            selectingGranPrixID = grandPrixIDList[pagePointer.nowPage];
        }
        GameObject.Find("LifeTextMesh").GetComponent<TextMesh>().text
            = LifeManager.GetLifeIncrementalRestTimeString();
    }

    public void changeLifeIcon()
    {
        // For example, an image number of 3 loads ".../TextureIconPlaygieLife03".
        GameObject.Find("LifeSymbol").renderer.material.mainTexture = Resources.Load("Textures/FriendBattle/TextureIconPlaygieLife0" + LifeManager.LifeImageNumber()) as Texture;
    }
    public void getPresents()
    {
        GameObject fsButton = GameObject.Find("FriendSetting");
        GameObject rbadge = GameObject.Find("RequestBadge");
        // A pending request shows the badge and turns the friend setting button into a button for
        // the request action with the help texture. Otherwise it goes back to the setting action.
        if (PresentManager.hasRequest())
        {
            rbadge.renderer.enabled = true;
            fsButton.GetComponent<ActionController>().actionName = "PlaygieRequestFromFriend";
            fsButton.renderer.material.mainTexture =
                 Resources.Load("Textures/FriendBattle/TextureButtonPlaygieHelp") as Texture2D;
        }
        else
        {
            rbadge.renderer.enabled = false;
            fsButton.GetComponent<ActionController>().actionName = "SwitchFriendSetting";
            fsButton.renderer.material.mainTexture =
                 Resources.Load("Textures/FriendBattle/TextureButtonPlaygieSettingFriend") as Texture2D;
        }

        GameObject badge = GameObject.Find("LifeBadge");
        if (PresentManager.hasLife())
        {
            badge.renderer.enabled = true;
        }
        else
        {
            badge.renderer.enabled = false;
        }
    }

    void SetupPanel(FriendBattleData grandPrixData)
    {
        GameObject panel = (GameObject)Instantiate(emptyPrefab);
        panel.transform.parent = this.gameObject.transform;
        panel.transform.localPosition = new Vector3(x, 0, 0);
        panel.transform.Find("GrandPrixName").GetComponent<GOString>().str = grandPrixData.grandPrixName;
        int[] hiScores = Record.GetHiScore("FriendBattle");
        panel.transform.Find("HiScore").GetComponent<GONumber>().str = hiScores[0] + "m";
        ///グローバル/フレンドの順位を決定する
        panel.transform.Find("GlobalRanking").GetComponent<GOString>().str = PlaygieController.getCurrentFriendBattleRanking();
        panel.transform.Find("TimeLimitText").GetComponent<TextMesh>().text = PlaygieController.getCurrentRankingTimeLimit();
        // Stored as a string, so OnEnable can read it back from the panel.
        panel.GetComponent<SaveCurrentStatusAction>().val = grandPrixData.grandPrixID + string.Empty;
        panelXList.Add(x);
        // Panels sit side by side. A panel 2.0 wide with space 0.1 puts panels at 0, 2.1 and 4.2.
        x += panel.transform.Find("Panel").renderer.bounds.size.x + space;
        // Overwritten on each call, so it holds the step of the last panel set up.
        panelXDiff = panel.transform.Find("Panel").renderer.bounds.size.x + space;
        grandPrixPanel.Add(panel);
    }
}
