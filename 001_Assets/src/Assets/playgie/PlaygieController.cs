using UnityEngine;
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Text;
using System.Reflection;
using Binding;

public class PlaygieController : MonoBehaviour
{

	// --------------------------------------------------------
	#region "Constants"
	// --------------------------------------------------------
	
    private static string GLOBAL_MANAGER_NAME = "AppManager";

    public static string WORLD_TOUR = "dx1tour";
    public static string GALAXY_TOUR = "dx2tour";
    public static string TIMESLIP_TOUR = "dx3tour";
    public static string GRANDPRIX = "grandprix/";
    public static string GRANPRIX_DIR = GRANDPRIX;

	#endregion
	
	// --------------------------------------------------------
	#region "Private properties"
	// --------------------------------------------------------
	
	private static string currentActionName = string.Empty;

    private static int stringCounter = 0;

    private static Hashtable activeIcons = new Hashtable();

    private static bool isDeviceToken = false;

    public static bool isNowLogin = false;

    private bool _isOpenLog = false;

    #endregion
	

    // --------------------------------------------------------
    #region "Private Fields"
    // --------------------------------------------------------

    private static bool isAsyncUpdateGraphDiff = false;
    
    private static string myId;   // PlaygieId associated with playgie server.
    public static string changePasswordCode;
    public static string currentGrandPrixId;
    public static string currentFriendBattleId;
    public static string rankingTimeLimit;
    
    static AndroidJavaClass playgie;

    static StringBuilder sb;
    
    
    /**
     * Changes uploading counter.
     */
    private static int settinUploadCount = 0;
    
    
    private static int score = 0;
    

	#endregion
    
    // --------------------------------------------------------
    #region "Public events"
    // --------------------------------------------------------
    
    /* Called when playgie login is completed. */
	public static event Action asyncLoginCallback;
    
    /* Called when open InviteFriends window. */
	public static event Action asyncRegisterInviteCodeCallback;
    
    /* Called when open SettingBindAccount window. */
	public static event Action asyncAccountBindCallback;
    
    /* Called when open SettingBindAccount window of Facebook tab. */
    public static event Action asyncBindFacebookAccountCallback;

    /* Called when open SettingBindAccount window of Twitter tab. */
    public static event Action asyncBindTwitterAccountCallback;
    
    /* Called when finish updating friends list. */
    public static event Action asyncUpdateGraphDiffCallback;
    
    /* Called when downloading friends list. */
    public static event Action asyncFetchFriendsCallback;
    
    /* Called when uploading score succeeds. */
    public static event Action<string> asyncSendScoreWithStageCallback;
    
    /* Called when finish getting ranking of specific stage. */
    public static event Action<string> asyncFetchRankingStageCallback;
    
    /* Called when finish getting latest ranking of specific stage. */
    public static event Action<string> asyncFetchRankingCurrentWithStageCallback;

    /* Called when finish getting previous ranking of specific stage. */
    public static event Action<string> asyncFetchRankingPreviousWithStageCallback;

    /* Called when finish getting icon of the user. */
    public static event Action<string> asyncFetchIconCallback;
    
    /* Called when finish getting display name of the user. */
    public static event Action<string> asyncFetchDisplayNameCallback;
    
    /* Called when finish uploading displayName. */
    public static event Action asyncUpdateDisplayNameCallback;

    /* Called when finish uploading displayName. */
    public static event Action asyncUpdateDisplayNameErrorCallback;

    /* Called when finish uploading icon. */
    public static event Action asyncUpdateIconCallback;
    
    /* Called when getting related item. */
    public static event Action asyncFetchRelatedItemsCallback;
    
    /* Called when getting banner. */
    public static event Action<string> asyncFetchBannerCallback;
    
    /* Called when sending request life present. */
    public static event Action<string> asyncRequestLifeCallback;

    /* Called when sending life. */
    public static event Action<string> asyncSendLifeCallback;

    /* Called when finish getting present. */
    public static event Action asyncFetchPresentsCallback;

    /* Called when receiving presents by tapping notification. */
    public static event Action<string> asyncReceivePresentCallback;

    /* Called when alert message arives. */
    public static event Action<string> alertMessageCallback;

    /* Called when prompt message arives. */
    public static event Action<string> promptMessageCallback;

    /* Called when error message arives. */
    public static event Action<string> errorMessageCallback;

    /* Called when remaining time of ranking is updated. */
    public static event Action setRankingTimeLimitCallback;

	#endregion

    // --------------------------------------------------------
    #region "OnStart()"
    // --------------------------------------------------------
    /**
     * The function called when the screen starts to display.
     */
	void Start ()
    {
		isAsyncUpdateGraphDiff = false;
        sb = new StringBuilder();
        
        String packageName = "YOUR_PLAYGIE_APP_KEY";
        String packageTestName = "YOUR_PLAYGIE_TEST_APP_KEY";
        
        /* Android */
        try
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
            
            if (currentActivity != null)
            {
                playgie = new AndroidJavaClass("com.playgie.unity.PlaygieForCharisoDX2");
                
                if (!hasInitialized())
                {
                    playgie.CallStatic("initialize", currentActivity, packageName, packageTestName);
                }
            }
            currentActivity.Dispose();
            jc.Dispose();
        }
        catch (Exception e)
        {
            UnityEngine.Debug.Log(e);
        }

        /****************** AutoLogin **********************/
        if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android){
            if (isLoggedinMember()) {
                afterLogin();
            } else {
                asyncAutoLogin();
            }
		}
	}
    #endregion
	

    // --------------------------------------------------------
    #region "OnUpdate()"
    // --------------------------------------------------------
    /**
     * The function called when the screen is updated.
     */
	void Update()
    {		
        if (!isLoggedinMember()) {
            return;
        }
	}
    #endregion
    
    // --------------------------------------------------------
    #region "Unity Function:OnApplicationPause()"
    // --------------------------------------------------------
    private void afterLogin()
    {
        updatePlaygieId();
        asyncFetchRankingCurrentGrandPrix();
        asyncUpdateGraphDiff();
        PresentManager.asyncFetchPresents();
    }
    private void OnApplicationPause(bool pauseStatus)
    {
        if (!hasInitialized()) {
            Start();
        }
    }
    #endregion
    
    // --------------------------------------------------------
    #region "Public Methods"
    // --------------------------------------------------------
    /**
     * Register the notification to be shown when the game is closed.
     * @param message The notification to be displayed.
     * @param date The date the notification is shown.
     */
    public static void setLocalNotification(string message, string date)
    {
        if (!isLoggedinMember()) {
            return;
        }
        if (playgie == null) {
            return;
        }

        playgie.CallStatic("setLocalNotification", message, date);
    }
    /**
     * Cancel the notification previousely registered.
     */
    public static void clearLocalNotification()
    {
        if (!isLoggedinMember()) {
            return;
        }
        if (playgie == null) {
            return;
        }

        playgie.CallStatic("clearLocalNotification");
    }

    /**
     * Get the parameters of notification the game was closed.
     * @return The parameters of notification.
     */
    public static Hashtable getNotificationParameters()
    {
        append("getNotificationParameters");
        
        AndroidJavaObject data = playgie.CallStatic<AndroidJavaObject>("getNotificationParameters");

        Hashtable ht = new Hashtable();

        string category = data.Call<string>("get", "category");
        ht["category"] = category;
        
        if (category == "present") {
            ht["present"] = data.Call<string>("get", "present");
        }
        else if (category == "ranking") {
            ht["stage"] = data.Call<string>("get", "stage");
            ht["userId"] = data.Call<string>("get", "userId");
        }
        
        ht["message"] = data.Call<string>("get", "message");

        return ht;
    }

    /**
     * Should be called when resuming an app. Getting notification parameters.
     */
    public static void receiveNotification()
    {
        Hashtable param = getNotificationParameters();
        if(param.Count > 0 && param["category"] != null && promptMessageCallback != null) {

            // Show the alert message.
            if(param["category"].Equals("present")) {

                asyncFetchPresents();
                if(param["present"].Equals(PresentManager.sendLifeKey())){
                    // Send life
                    promptMessageCallback("GetLifes");
                }else if(param["present"].Equals(PresentManager.requstLifeKey())){
                    // Request life
                    promptMessageCallback("GetRequests");
                }
                
            }
            // When the latest rankings were uploaded, the parameter category(ranking) and the window will be opened.
            else if(param["category"].Equals("newRanking")) {
                asyncFetchRankingCurrentGrandPrix();
                if(getRankingPreviousGrandPrix().Count > 0) {
                    asyncFetchRankingPreviousGrandPrix();
                }
                promptMessageCallback("UpdateRanking");
            }
            // When the app receives the request from friends or the update information, just the message is shown and update latest ranking.
            else if(param["message"]!=null) {
                asyncFetchRankingCurrentGrandPrix();
                
                String msg = (string)param["message"];
                // Dividing the sentence by"！"or"。"
                string[] tmpMessage = msg.Split('！', '。');

                // Receive a request to others.
                promptMessageCallback(tmpMessage[0]);
            }
        }
    }

    /* Onetime to be called in onCreate() */
    public static void updatePlaygieId()
    {
        myId = playgie.CallStatic<string>("getMyPlaygieId");

        append("id:" + myId);
    }
    
    /* Get PlaygieId associated with playgie server. */
	public static string getMyPlaygieId()
    {
        Debug.Log("before update"+myId);
        if (myId == null) {
            updatePlaygieId();
        }
        Debug.Log("after update"+myId);
		return myId;
	}
    
    /* Confirm whether the transition destination is yourself or the other. */
	public static bool checkPlaygieIdIsMine(string playgieId)
    {
		return playgieId.Equals(myId);
	}
    
    /* Judge the status of login. */
    public static bool isLoggedinMember()
    {
        try {
            if (playgie == null) {
                return false;
            }
            return playgie.CallStatic<bool>("isLoggedinMember");
        }
        catch (Exception err) {
            Debug.Log("playgie:" + err.ToString());
            return false;
        }
    }
    
    /* Judging whether the member registration was finished or not. */
    public static bool hasRegistered()
    {
        if (playgie == null) {
            return false;
        }
        return playgie.CallStatic<bool>("hasRegistered");
    }
    
    /* Judging whether PlayGie association of Android could finish or not */
    public static bool hasInitialized()
    {
        if (playgie == null) {
            return false;
        }
        return playgie.CallStatic<bool>("hasInitialized");
    }
    
    /* Judge whether or not Facebook account is associated with playgie server. */
    public static bool hasBindedFacebook()
    {
        if (!isLoggedinMember()) {
            return false;
        }
        if (playgie == null) {
            return false;
        }
        return playgie.CallStatic<bool>("hasBindedFacebook");
    }
    
    /* Judge whether or not Twitter account is associated with playgie server. */
    public static bool hasBindedTwitter()
    {
        if (!isLoggedinMember()) {
            return false;
        }
        if (playgie == null) {
            return false;
        }
        return playgie.CallStatic<bool>("hasBindedTwitter");
    }
    
    /* Login asynchronous processing */
    public static void asyncAutoLogin()
    {   
        try
        {
            isNowLogin = true;
            playgie.CallStatic("asyncAutoLogin");            
        }
        catch(Exception err)
        {
            Debug.Log("Error about Playgie Login");
            isNowLogin = false;
        }
    }

    
    #endregion
    
    // --------------------------------------------------------
    #region "playgie SDK"
    // --------------------------------------------------------
    /* Activate of Facebook session */
    public static void activateFacebookSession()
    {
        string nextActionName = MethodBase.GetCurrentMethod().Name;
        if (currentActionName.Equals(nextActionName)) {
            return;
        }
        currentActionName = nextActionName;
        
        playgie.CallStatic("activateFacebookSession");
    }
    
    /* Check the Facebook session was activated or not. */
    public static bool isFacebookSessionActive()
    {
		if (!isLoggedinMember()) {
			return false;
		}
		if (playgie == null) {
			return false;
		}

        return playgie.CallStatic<bool>("isFacebookSessionActive");
    }
    

    /* Check the Twitter session was activated or not. */
	public static bool isTwitterSessionActive()
    {
		if (!isLoggedinMember()) {
			return false;
		}
		if (playgie == null) {
			return false;
		}
		return playgie.CallStatic<bool>("isTwitterSessionActive");
	}
	
    
    /* Get invitation code. */
	public static string getInviteCode()
	{
		return playgie.CallStatic<string>("getInviteCode");
	}
    
    /* Register the invitation code. */
	public static void asyncRegisterInviteCode(string code)
    {
        addTempCover();
        playgie.CallStatic("asyncRegisterInviteCode", code);
	} 
	
    
    /* Binding Facebook accounts. */
    public static void asyncBindFacebookAccount()
    {
        if (!isLoggedinMember()) {
            return;
        }
        string nextActionName = MethodBase.GetCurrentMethod().Name;
        if (currentActionName.Equals(nextActionName)) {
            return;
        }
        currentActionName = nextActionName;
        
        addTempCover();
        playgie.CallStatic("asyncBindFacebookAccount");
	}
	
    /* Unbinding Facebook accounts. */
    public static void asyncUnbindFacebookAccount()
    {
        if (!isLoggedinMember()) {
            return;
        }

        string nextActionName = MethodBase.GetCurrentMethod().Name;
        if (currentActionName.Equals(nextActionName)) {
            return;
        }
        currentActionName = nextActionName;
        
        addTempCover();
        playgie.CallStatic("asyncUnbindFacebookAccount");
	}
    
    
    /* Binding Twitter accounts. */
	public static void asyncBindTwitterAccount()
    {
        if (!isLoggedinMember()) {
            return;
        }

        string nextActionName = MethodBase.GetCurrentMethod().Name;
        if (currentActionName.Equals(nextActionName)) {
            return;
        }
        currentActionName = nextActionName;
        
        addTempCover();
        playgie.CallStatic("asyncBindTwitterAccount");
	}
    
    /* Unbinding Twitter accounts. */
    public static void asyncUnbindTwitterAccount()
    {
        if (!isLoggedinMember()) {
            return;
        }
        string nextActionName = MethodBase.GetCurrentMethod().Name;
        if (currentActionName.Equals(nextActionName)) {
            return;
        }
        currentActionName = nextActionName;
        
        addTempCover();
        playgie.CallStatic("asyncUnbindTwitterAccount");
	} 
    
    /* Whether or not download friends list processing of the asynchronous. */
	public static bool isAsyncingUpdateGraphDiff()
    {
        return isAsyncUpdateGraphDiff;
	}

    /* Download friends list processing of the asynchronous. */
	public static void asyncUpdateGraphDiff()
    {
        if (!isLoggedinMember()) {
            return;
        }

        if (isAsyncUpdateGraphDiff) {
            return;
        }        
        isAsyncUpdateGraphDiff = true;
        resetDuplicationMethodProtection();

        if (asyncUpdateGraphDiffCallback != null) {
            asyncUpdateGraphDiffCallback();
        }
        
        try {
			playgie.CallStatic("asyncUpdateGraphDiff");
		}
        catch (Exception err) {
            append("Error:Graph Update caused Facebook?");
            isAsyncUpdateGraphDiff = false;
		}
	}

    /* Download friends list without any callback. */
	public static void asyncUpdateGraphDiffWithFacebook()
    {
        if (isAsyncUpdateGraphDiff) {
            return;
        }        
        isAsyncUpdateGraphDiff = true;

        try {
			playgie.CallStatic("asyncUpdateGraphDiffWithFacebook");
		}
        catch (Exception err) {
			Debug.Log(err);
			isAsyncUpdateGraphDiff = false;
		}
	}
    
    /* Confirm that you have friends or not */
	public static bool checkFriendsListEmpty()
    {
		if (playgie == null) {
			return false;
		}
		
		bool result = playgie.CallStatic<bool>("checkFriendsListEmpty");
		if (result) {
			asyncFetchFriends();
		}
		
		return result;
	}

    /* Get a item of the friends. */
	public static ArrayList getFriendsList()
    {
        ArrayList R = new ArrayList();

        if (!isLoggedinMember()) {
            return R;
        }
		if (playgie == null) {
			return R;
		}	
		
		AndroidJavaObject list = playgie.CallStatic<AndroidJavaObject>("getFriendsList");
        int size = list.Call<int>("size");
        for (int i=0; i<size; i++) {
            cFriend r = new cFriend();
            AndroidJavaObject f = list.Call<AndroidJavaObject>("get", i);
            r.playgieId = f.Call<string>("getPlaygieId");
            r.name = f.Call<string>("getDisplayName");
            r.isUsingApp = f.Call<bool>("isUsingApp")?1:0;
            R.Add(r);
        }

        return R;
	}

    /* Download list of friends */
	public static void asyncFetchFriends()
    {
        if (!isLoggedinMember()) {
            return;
        }

        string nextActionName = MethodBase.GetCurrentMethod().Name;
        if (currentActionName.Equals(nextActionName)) {
            return;
        }
        currentActionName = nextActionName;
        
		playgie.CallStatic("asyncFetchFriends");
	}
	

    /* Transmission of score details of Grand Prix mode stage. */
	public static void asyncSendScoreToGrandPrix(int score, string option) {
        if (!isLoggedinMember()) {
            return;
        }

		asyncSendScoreWithStage(score, GRANDPRIX, option);
	}  
	
    /* Download current Grand Prix ranking asynchronously. */
	public static void asyncFetchRankingCurrentGrandPrix()
    {
        if (!isLoggedinMember()) {
            return;
        }

		asyncFetchRankingCurrentWithStage(GRANDPRIX);
	}

    /* Download last Grand Prix ranking asynchronously. */
	public static void asyncFetchRankingPreviousGrandPrix()
    {
        if (!isLoggedinMember()) {
            return;
        }

		asyncFetchRankingPreviousWithStage(GRANDPRIX);
	}
	
    /* Display of Grand Prix ranking of the current. */
	public static ArrayList getRankingCurrentGrandPrix()
    {
		return getRankingCurrentWithStage(GRANDPRIX);
	}

    /* Display of Grand Prix ranking of the last. */
	public static ArrayList getRankingPreviousGrandPrix()
    {
		return getRankingPreviousWithStage(GRANDPRIX);
	}
	
    /* Get current Grand Prix ranking string of the player. */
	public static string getCurrentGrandPrixRanking()
    {
        if (!isLoggedinMember()) {
            return "-------- th";
        }

		return getMyRankingString(getRankingCurrentGrandPrix());
	}

    /* The player's ranking string in a ranking list. */
	static string getMyRankingString(ArrayList rankings)
    {
		for (int i=0; i<rankings.Count; i++) {
			cRanking r = (cRanking)rankings[i];
			string playgieId = r.friend.playgieId;
			int rank = r.rank;
			
			if (checkPlaygieIdIsMine(playgieId)) {
				switch (rank) {
                case 0: return "-------- th";
                case 1: return "1 st";
                case 2: return "2 nd";
                case 3: return "3 rd";
                default: return rank.ToString()+" th";
				}
			}
		}
		
		return "-------- th";
	}
	
    /* Get current Grand Prix score of the player. */
	public static int getCurrentGrandPrixScore()
    {
        if (!isLoggedinMember()) {
            return 0;
        }

		ArrayList rankings = getRankingCurrentGrandPrix();
		
		for (int i=0; i<rankings.Count; i++) {
			cRanking r = (cRanking)rankings[i];
			string playgieId = r.friend.playgieId;
			int score = r.score;
			
			if (checkPlaygieIdIsMine(playgieId)) {
				return score;
			}
		}
		
		return 0;
	}
    
	/* Transmission of score details of the current friend battle stage. */
	public static void asyncSendScoreToFriendBattle(int score, string option) {
        if (!isLoggedinMember()) {
            return;
        }

		asyncSendScoreWithStage(score, GRANPRIX_DIR + currentFriendBattleId, option);
	}

    /* Display of friend battle ranking of the current. */
	public static ArrayList getRankingCurrentFriendBattle()
    {
		return getRankingCurrentWithStage(GRANPRIX_DIR + currentFriendBattleId);
	}

    /* Display of friend battle ranking of the last. */
	public static ArrayList getRankingPreviousFriendBattle()
    {
		return getRankingPreviousWithStage(GRANPRIX_DIR + currentFriendBattleId);
	}

    /* Get current friend battle ranking string of the player. */
	public static string getCurrentFriendBattleRanking()
    {
        if (!isLoggedinMember()) {
            return "-------- th";
        }

		return getMyRankingString(getRankingCurrentFriendBattle());
	}
    
	/* Transmission of score detail of specific stage. */
	public static void asyncSendScoreWithStage(int score, string stageId, string option)
    {  
        if (!isLoggedinMember()) {
            return;
        }

		append(stageId + "//" + score + "//" + option + "/");
        
		string nextActionName = MethodBase.GetCurrentMethod().Name+stageId+score.ToString();
        if (currentActionName.Equals(nextActionName)) {
            return;
        }
        currentActionName = nextActionName;
        
		playgie.CallStatic("asyncSendScoreWithStage", score, stageId, option);
	}

    /* Get remaining time of the Grand Prix ranking */
    public static string getCurrentRankingTimeLimitOriginal()
    {
        if (rankingTimeLimit == null) {
            return "データが取得できませんでした";
        }

        return rankingTimeLimit;
    }
    public static string getCurrentRankingTimeLimit()
    {
        if (rankingTimeLimit == null) {
            return "データが取得できませんでした";
        }

        var endTimeRaw = DateTime.Parse(rankingTimeLimit);
        var nowTimeRaw = DateTime.Now;

        long diffTime = (endTimeRaw.Ticks-nowTimeRaw.Ticks)/TimeSpan.TicksPerSecond;
        if (diffTime <= 0) {
            return "このランキングは終了しました";
        }

        int day = Mathf.FloorToInt(diffTime/(24*60*60));
        diffTime -= day*24*60*60;
        int hour = Mathf.FloorToInt(diffTime/(60*60));
        diffTime -= hour*60*60;
        int minute = Mathf.FloorToInt(diffTime/(60));
        diffTime -= minute*60;

        return "あと "+(day<10?"0":"")+day+"日 "+(hour<10?"0":"")+hour+"時間 "+(minute<10?"0":"")+minute+"分 "+(diffTime<10?"0":"")+diffTime+"秒";
    }
	
	/* Download ranking of the latest specific stage. */
	public static void asyncFetchRankingCurrentWithStage(string stageId)
    {  
		string nextActionName = MethodBase.GetCurrentMethod().Name+stageId;
        if (currentActionName.Equals(nextActionName)) {
            return;
        }
        currentActionName = nextActionName;
        
		playgie.CallStatic("asyncFetchRankingCurrentWithStage", stageId);
	}

    /* Download ranking of the previous specific stage. */
	public static void asyncFetchRankingPreviousWithStage(string stageId)
    {
		string nextActionName = MethodBase.GetCurrentMethod().Name+stageId;
        if (currentActionName.Equals(nextActionName)) {
            return;
        }
        currentActionName = nextActionName;
        
		playgie.CallStatic("asyncFetchRankingPreviousWithStage", stageId);
	}
	
    /* Download ranking of the specific stage. */
	public static void asyncFetchRankingStage(string stageId)
    {
        string nextActionName = MethodBase.GetCurrentMethod().Name+stageId;
        if (currentActionName.Equals(nextActionName)) {
            return;
        }
        currentActionName = nextActionName;
        
		playgie.CallStatic("asyncFetchRankingStage", stageId);
	}
	
	/* Check the displayed ranking. */
	public static bool checkRankingStage(string stageId)
    {     
		AndroidJavaObject list = playgie.CallStatic<AndroidJavaObject>("getRankingStage", stageId);
		if (list.Call<int>("size") == 0) {
			return false;
		}
		return true;
	}

	/* Display of ranking of the latest specific stage. */
	public static ArrayList getRankingCurrentWithStage(string stageId)
    {
        ArrayList R = new ArrayList();

		AndroidJavaObject list = playgie.CallStatic<AndroidJavaObject>("getRankingCurrentWithStage", stageId);
		int size = list.Call<int>("size");
        for (int i=0; i<size; i++) {
            cRanking r = new cRanking();
            AndroidJavaObject item = list.Call<AndroidJavaObject>("get", i);
            AndroidJavaObject f = item.Call<AndroidJavaObject>("getFriend");
            r.friend.playgieId = f.Call<string>("getPlaygieId");
            r.friend.name = f.Call<string>("getDisplayName");
            r.friend.isUsingApp = f.Call<bool>("isUsingApp")?1:0;
            r.rank = item.Call<int>("getRank");
            r.score = item.Call<int>("getScore");
            r.isSelf = item.Call<bool>("isSelf")?1:0;
            r.isFriend = item.Call<bool>("isFriend")?1:0;
            r.option = f.Call<string>("getOption");
            R.Add(r);
        };

        return R;
	}

    /* Display of ranking of the previous specific stage. */
	public static ArrayList getRankingPreviousWithStage(string stageId)
    {
        ArrayList R = new ArrayList();

		AndroidJavaObject list = playgie.CallStatic<AndroidJavaObject>("getRankingPreviousWithStage", stageId);

		int size = list.Call<int>("size");
        for (int i=0; i<size; i++) {
            cRanking r = new cRanking();
            AndroidJavaObject item = list.Call<AndroidJavaObject>("get", i);
            AndroidJavaObject f = item.Call<AndroidJavaObject>("getFriend");
            r.friend.playgieId = f.Call<string>("getPlaygieId");
            r.friend.name = f.Call<string>("getDisplayName");
            r.friend.isUsingApp = f.Call<bool>("isUsingApp")?1:0;
            r.rank = item.Call<int>("getRank");
            r.score = item.Call<int>("getScore");
            r.isFriend = item.Call<bool>("isFriend")?1:0;
            r.option = f.Call<string>("getOption");
            R.Add(r);
        };
        
        return R;
	}
	
    /* Display of ranking of the specific stage. */
	public static ArrayList getRankingStage(string stageId)
    {
        ArrayList R = new ArrayList();

		AndroidJavaObject list = playgie.CallStatic<AndroidJavaObject>("getRankingStage", stageId);
		int size = list.Call<int>("size");
        for (int i=0; i<size; i++) {
            cRanking r = new cRanking();
            AndroidJavaObject item = list.Call<AndroidJavaObject>("get", i);
            AndroidJavaObject f = item.Call<AndroidJavaObject>("getFriend");
            r.friend.playgieId = f.Call<string>("getPlaygieId");
            r.friend.name = f.Call<string>("getDisplayName");
            r.friend.isUsingApp = f.Call<bool>("isUsingApp")?1:0;
            r.rank = item.Call<int>("getRank");
            r.score = item.Call<int>("getScore");
            r.isFriend = item.Call<bool>("isFriend")?1:0;
            r.option = f.Call<string>("getOption");
            R.Add(r);
        };

        return R;
	}
    
    /* Download user name asynchronously. */
	public static void asyncFetchDisplayName(string playgieId)
    {
        string nextActionName = MethodBase.GetCurrentMethod().Name+playgieId;
        if (currentActionName.Equals(nextActionName)) {
            return;
        }
        currentActionName = nextActionName;
        
		playgie.CallStatic("asyncFetchDisplayName", playgieId);
	}
    
    
    /* Forced request of users icon images that you want to update. */
    public static void asyncFetchIconForcibly(string playgieId)
    {
        string nextActionName = MethodBase.GetCurrentMethod().Name+playgieId;
        if (currentActionName.Equals(nextActionName)) {
            return;
        }
        currentActionName = nextActionName;
        
        activeIcons.Remove(playgieId);
        playgie.CallStatic("asyncFetchIconForcibly", playgieId);
	}
    
    /* Download users icon images. */
	public static void asyncFetchIcon(string playgieId)
    {
        string nextActionName = MethodBase.GetCurrentMethod().Name+playgieId;
        if (currentActionName.Equals(nextActionName)) {
            return;
        }
        currentActionName = nextActionName;

		playgie.CallStatic("asyncFetchIcon", playgieId);
	}

    public static bool checkIcon(string playgieId)
    {
        /* At first, I check from a cash data. If this holds a data, return from a cash.
         * If not, request server to get user icon, and return false.
         */ 
        if (activeIcons[playgieId] != null) {
            return true;
        }

        bool result = playgie.CallStatic<bool>("checkIcon", playgieId);
        if (!result) {
            asyncFetchIcon(playgieId);
        }

        return result;
    }

    /* Get Users icon image texture. */
    public static Texture2D getIconTexture(string playgieId)
    {
        /* Same as above. If it holds a cash, return it. */
        if (activeIcons[playgieId] != null) {
            return activeIcons[playgieId] as Texture2D;
        }

        Texture2D tex = new Texture2D(0, 0);
        tex.LoadImage((byte[])playgie.CallStatic<byte[]>("getIcon", playgieId));

        /* If not, create cash and return it. */
        activeIcons[playgieId] = tex;

        return tex;
    }
	
    /* Uploading user name */
	public static void asyncUpdateDisplayName(string displayName)
    {
        string nextActionName = MethodBase.GetCurrentMethod().Name+displayName;
        if (currentActionName.Equals(nextActionName)) {
            return;
        }
        currentActionName = nextActionName;
        
        addTempCover();
        settinUploadCount++;
        
		playgie.CallStatic("asyncUpdateDisplayName", displayName);
	}
	

    /* Uploading user icon. */
	public static void asyncUpdateIcon(byte[] bytes)
    {
        string nextActionName = MethodBase.GetCurrentMethod().Name;
        if (currentActionName.Equals(nextActionName)) {
            return;
        }
        currentActionName = nextActionName;
        
        addTempCover();
		settinUploadCount++;

		playgie.CallStatic("asyncUpdateIcon", bytes);
	}

    
    /* Download Advertisements. */
	public static void asyncFetchRelatedItems()
    {
        string nextActionName = MethodBase.GetCurrentMethod().Name;
        if (currentActionName.Equals(nextActionName)) {
            return;
        }
        currentActionName = nextActionName;
        
		playgie.CallStatic("asyncFetchRelatedItems");
	}

    /* Check the balance of advertising.. */
	public static bool checkRelatedItemListEmpty()
    {
		bool result = playgie.CallStatic<bool>("checkRelatedItemListEmpty");
		return result;
	}

    /* Get balance of advertising. */
	public static ArrayList getRelatedItem()
    {
        ArrayList R = new ArrayList();

		AndroidJavaObject list = playgie.CallStatic<AndroidJavaObject>("getRelatedItem");
        int size = list.Call<int>("size");
        for (int i=0; i<size; i++) {
            cRelatedItem r = new cRelatedItem();
            AndroidJavaObject f = list.Call<AndroidJavaObject>("get", i);
            r.index = i;

            r.url = f.Call<string>("getUrl");
            r.sizeType = f.Call<int>("getSizeType");
            r.bannerUrlPortrait = f.Call<string>("getBannerUrlPortrait");
            r.bannerUrlLandscape = f.Call<string>("getBannerUrlLandscape");
            r.position = f.Call<int>("getPosition");
            r.showAsNewUntil = playgie.CallStatic<string>("getDateStringFromDate", f.Call<AndroidJavaObject>("getShowAsNewUntil")); // Date object is needed to be stored.
            r.showUntil = playgie.CallStatic<string>("getDateStringFromDate", f.Call<AndroidJavaObject>("getShowUntil"));
            if(f.Call<string>("getTypeAsString").Equals("app")){
                r.frindsLength = playgie.CallStatic<int>("getRelatedItemFriendsSize", i);
            }
            R.Add(r);
        };

        return R;
	}

    public static ArrayList getRelatedAppFriends(int appIndex, int length)
    {
        ArrayList R = new ArrayList();

        if(length == 0) {
            return R;
        }

        // Get related item
        AndroidJavaObject list = playgie.CallStatic<AndroidJavaObject>("getRelatedItem");
        AndroidJavaObject f = list.Call<AndroidJavaObject>("get", appIndex);

        // Get friends in the app
        AndroidJavaObject item = f.Call<AndroidJavaObject>("getFriends");
        int size = item.Call<int>("size");
        for (int i=0; i<size; i++) {
            cFriend r = new cFriend();
            AndroidJavaObject j = item.Call<AndroidJavaObject>("get", i);
            r.playgieId = j.Call<string>("getPlaygieId");
            r.name = j.Call<string>("getDisplayName");
            r.isUsingApp = j.Call<bool>("isUsingApp")?1:0;
            R.Add(r);
        }

        return R;
    }

    /* Display of banner. */
	public static void asyncFetchBanner(string url)
    {
        string nextActionName = MethodBase.GetCurrentMethod().Name+url;
        if (currentActionName.Equals(nextActionName)) {
            return;
        }
        currentActionName = nextActionName;
        
		playgie.CallStatic("asyncFetchBanner", url);
	}

    /* Get status whether you have obtained data or not. */
	public static bool checkBanner(string url)
    {
        bool result = playgie.CallStatic<bool>("checkBanner", url);
        if (!result) {
            asyncFetchBanner(url);
        }

		return result;
	}

    /* Get banner texture. */
	public static Texture2D getBannerTexture(string url)
    {
        Texture2D tex = new Texture2D(0, 0, TextureFormat.ARGB32, false);
        tex.LoadImage((byte[])playgie.CallStatic<byte[]>("getBanner", url));

		return tex;
	}
    #endregion


    // --------------------------------------------------------
    #region "Gift Box"
    // --------------------------------------------------------
    /* Transmission of gift. */
    public static void asyncSendPresent(string toUserId, string category, string content, string template)
    {
        playgie.CallStatic("asyncSendPresent", toUserId, category, content, template);
    }

    /* Check the balance's transmission and reception of gifts */
    public static bool checkPresentListEmpty()
    {
	    return playgie.CallStatic<bool>("checkPresentListEmpty");
    }

    /* Get the balance's transmission and reception of gifts */
    public static ArrayList getPresentList()
    {
        ArrayList R = new ArrayList();

        if (playgie == null) {
            return R;
        }

        AndroidJavaObject list = playgie.CallStatic<AndroidJavaObject>("getPresentList");

        int size = list.Call<int>("size");
        for (int i=0; i<size; i++) {
            cPresent r = new cPresent();
            AndroidJavaObject f = list.Call<AndroidJavaObject>("get", i);
            r.presentId = f.Call<string>("getId");
            r.category = f.Call<string>("getCategory");
            r.content = f.Call<string>("getContent");
            r.sentFrom.playgieId = f.Call<AndroidJavaObject>("getSentFrom").Call<string>("getPlaygieId");
            r.sentFrom.name = f.Call<AndroidJavaObject>("getSentFrom").Call<string>("getDisplayName");
            R.Add(r);
        }
        return R;
    }

    /* Download list of gift. */
    public static void asyncFetchPresents()
    {
        playgie.CallStatic("asyncFetchPresents");
    }

    /* Sending of the gift acceptance. */
    public static void asyncReceivePresent(string presentId)
    {
        playgie.CallStatic("asyncReceivePresent", presentId);
    }
    #endregion
    // --------------------------------------------------------
    #region "Original Date Management"
    // --------------------------------------------------------

    /**
     * sendScore gets executed when you do actions which you wish.
     * For example, if you want to call the method when you have finished a game,
     * you may call the method when finishing.
     * ex. Game finished : sendScore() gets executed.
     * 
     * You have to call a method below at the timing of starting game.
     */
    public static void startPlay()
    {
        if (isLoggedinMember()) {
            if (playgie == null) {
                score = 0;
            }
            else {
                playgie.CallStatic("startPlay");
            }
        }
        else {
            score = 0;
        }
    }
    
    /**
     * Get score sent by default method. Default method manages score with automatic
     * method.
     */
    public static int getScore()
    {
        if (isLoggedinMember()) {
            if (playgie == null) {
                return score;
            }
            return playgie.CallStatic<int>("getScore");
        }
        else {
            return score;
        }
    }
    
    /**
     * Set score sent by default method. Default method manages score with automatic
     * method.
     */
    public static void setScore(int newScore)
    {
        if (isLoggedinMember()) {
            if (playgie == null) {
                score = newScore;
            }
            else {
                playgie.CallStatic("setScore", newScore);
            }
        }
        else {
            score = newScore;
        }
    }

    /* Copy string to clipboard. */
    public static void copyText(string text)
    {
        try{
            playgie.CallStatic("copyText", text);
            if (promptMessageCallback != null) {
                promptMessageCallback("CopySuccess");
            }
        }catch(Exception err){
            if (promptMessageCallback != null) {
                promptMessageCallback("CopyFailed");
            }
        }
    }


    public static event Action<string> asyncRecieveUserDataCallback;
    public static event Action asyncSendUserDataCallback;
    public static void asyncRecieveUserData(string id)
    {
        playgie.CallStatic("asyncRecieveUserData", id);
    }
    public static void asyncSendUserData(string id, string userData)
    {
        playgie.CallStatic("asyncSendUserData", id, userData);
    }

    #endregion
    // --------------------------------------------------------
    #region "iOS Methods"
    // --------------------------------------------------------
    /* Intercept callback from Native-Lib.
     * log is output in the case of other than NULL.
     */
    void RecievePlaygieMessage(string message)
    {
        if (message == null) {
			Debug.Log("message is null!");
            return;
        }
        Debug.Log("_/_/_/_/ Callback from PlayGie:" + message + " _/_/_/_/");
        append(message);
        
		/* Intercept alert. */
        if (message.IndexOf("ALERT") >= 0) {
            settinUploadCount = 0;
            isAsyncUpdateGraphDiff = false;
            isNowLogin = false;
            removeTempCover();
            alertMessage(message);

            if(message.IndexOf("asyncUpdateDisplayName") >= 0 && asyncUpdateDisplayNameErrorCallback != null){
                asyncUpdateDisplayNameErrorCallback();
            }
        }

        /* Intercept error. */
        else if (message.IndexOf("ERROR") >= 0) {
            settinUploadCount = 0;
            isAsyncUpdateGraphDiff = false;
            isNowLogin = false;

            removeTempCover();
            if (errorMessageCallback != null){
                errorMessageCallback(message);
            }

            if(message.IndexOf("asyncUpdateDisplayName") >= 0 && asyncUpdateDisplayNameErrorCallback != null){
                asyncUpdateDisplayNameErrorCallback();
            }
        }

        // -- Login Success --
        else if (message.Equals("asyncAutoLogin")) {
            afterLogin();
            isNowLogin = false;
            removeTempCover();
            if (asyncLoginCallback != null) {
                asyncLoginCallback();
            }
		}
        
        // -- Invite Friend --
        else if (message.Equals("activateFacebookSession")) {
            removeTempCover();
		}
        else if (message.Equals("asyncRegisterInviteCode")) {
            removeTempCover();
			if (asyncRegisterInviteCodeCallback != null) {
				asyncRegisterInviteCodeCallback();
			}
		}

        
		// -- Refer to Friend --
        else if (message.Equals("asyncUpdateGraphDiff")
				||     message.Equals("asyncUpdateGraphDiffWithFacebook")
				) {
            isAsyncUpdateGraphDiff = false;
            if (asyncUpdateGraphDiffCallback != null) {
                asyncUpdateGraphDiffCallback();
            }
			asyncFetchFriends();
			
			removeTempCover();
		}
        
        
        // -- Reference to Ranking --
        else if (message.IndexOf("asyncFetchRankingCurrentWithStage") >= 0) {
            string[] data = message.Split('_');
			if (asyncFetchRankingCurrentWithStageCallback != null) {
                asyncFetchRankingCurrentWithStageCallback(data[1]);
            }

            rankingTimeLimit = data[2];
            if (setRankingTimeLimitCallback != null) {
                setRankingTimeLimitCallback();
            }
		}

        else if (message.IndexOf("asyncFetchRankingPreviousWithStage") >= 0) {
            string stageId = message.Substring(message.IndexOf("_") + 1);

            if (asyncFetchRankingPreviousWithStageCallback != null) {
                asyncFetchRankingPreviousWithStageCallback(stageId);
            }
		}
        
        else if (message.IndexOf("asyncFetchRankingStage") >= 0) {
            string stageId = message.Substring(message.IndexOf("_") + 1);
			if (asyncFetchRankingStageCallback != null) {
				asyncFetchRankingStageCallback(stageId);
			}
		}
        
        
        // -- Send Ranking --
        else if (message.IndexOf("asyncSendScoreWithStage") >= 0) {
            string[] data = message.Split('_');
			if (asyncSendScoreWithStageCallback != null) {
                asyncSendScoreWithStageCallback(data[1]);
			}

            rankingTimeLimit = data[2];
            if (setRankingTimeLimitCallback != null) {
                setRankingTimeLimitCallback();
            }
		}

        
        // -- Refer to Icon --
        else if (message.IndexOf("asyncFetchIcon") >= 0) {
            string playgieId = message.Substring(message.IndexOf("_") + 1);
            if (asyncFetchIconCallback != null) {
                asyncFetchIconCallback(playgieId);
            }
        }
        
        
        // -- Refer to Name --
        else if (message.IndexOf("asyncFetchDisplayName") >= 0) {
            string playgieId = message.Substring(message.IndexOf("_") + 1);
            if (asyncFetchDisplayNameCallback != null) {
                asyncFetchDisplayNameCallback(playgieId);
            }
        }
        
        // -- Change Name --
        else if (message.Equals("asyncUpdateDisplayName")) {
            if (--settinUploadCount <= 0) {
                if (asyncUpdateDisplayNameCallback != null) {
                    asyncUpdateDisplayNameCallback();
                }
                removeTempCover();
            }
        }
        // -- Change Icon --
		else if (message.Equals("asyncUpdateIcon")) {
            if (--settinUploadCount <= 0) {
                if (asyncUpdateIconCallback != null) {
                    asyncUpdateIconCallback();
                }
                removeTempCover();
            }
            asyncFetchIconForcibly(myId);
        }
        
        
		// -- Bind Facebook Account --
        else if (message.Equals("asyncBindFacebookAccount")) {
            updatePlaygieId();
			if (asyncAccountBindCallback != null) {
                asyncAccountBindCallback();
            }
			if (asyncBindFacebookAccountCallback != null) {
				asyncBindFacebookAccountCallback();
			}
            asyncUpdateGraphDiff();
			removeTempCover();
		}
        
        // -- Unbind Facebook Account --
        else if (message.Equals("asyncUnbindFacebookAccount")) {
			if (asyncAccountBindCallback != null) {
				asyncAccountBindCallback();
			}
			if (asyncBindFacebookAccountCallback != null) {
				asyncBindFacebookAccountCallback();
			}
            asyncUpdateGraphDiff(); // PlaygieIdが変わるため
			removeTempCover();
		}
        // -- Bind Twitter Account --
        else if (message.Equals("asyncBindTwitterAccount")) {
            updatePlaygieId();
			if (asyncAccountBindCallback != null) {
				asyncAccountBindCallback();
			}
			if (asyncBindTwitterAccountCallback != null) {
				asyncBindTwitterAccountCallback();
			}
            asyncUpdateGraphDiff();
			removeTempCover();
		}
        
		// -- Unbind Twitter Account --
		else if (message.Equals("asyncUnbindTwitterAccount")) {
			if (asyncAccountBindCallback != null) {
				asyncAccountBindCallback();
			}
			if (asyncBindTwitterAccountCallback != null) {
				asyncBindTwitterAccountCallback();
			}
            asyncUpdateGraphDiff(); // PlaygieIdが変わるため
			removeTempCover();
		}

        
        // -- Refer to Friend --
        else if (message.Equals("asyncFetchFriends")) {
			if (asyncFetchFriendsCallback != null) {
				asyncFetchFriendsCallback();
			}
			
            if (promptMessageCallback != null) {
                promptMessageCallback("asyncFetchFriends");
            }
		}
        
        
        // -- Refer to Advertisement --
        else if (message.Equals("asyncFetchRelatedItems")) {
			if (asyncFetchRelatedItemsCallback != null) {
				asyncFetchRelatedItemsCallback();
			}
		}
        
        // -- Refer to Banner --
        else if (message.IndexOf("asyncFetchBanner") >= 0) {
			string url = message.Substring(message.IndexOf("_") + 1);
			if (asyncFetchBannerCallback != null) {
				asyncFetchBannerCallback(url);
			}
		}

        // -- Send Present --
        else if (message.IndexOf("asyncSendPresent") >= 0) {
            string[] data = message.Split('_');
            if (data[1].IndexOf("Request") >= 0 && asyncRequestLifeCallback != null) {
                asyncRequestLifeCallback(data[2]);
            }
            else if (data[1].IndexOf("Life") >= 0 && asyncSendLifeCallback != null) {
                asyncSendLifeCallback(data[2]);
            }
        }

        // -- Refer to present list -- 
        else if (message.Equals("asyncFetchPresents")) {
            if (asyncFetchPresentsCallback != null) {
                asyncFetchPresentsCallback();
            }
        }

        // -- Receive present -- 
        else if (message.IndexOf("asyncReceivePresent") >= 0) {
            string stage = message.Substring(message.IndexOf("_") + 1);
            if (asyncReceivePresentCallback != null) {
                asyncReceivePresentCallback(stage);
            }

        }

        // -- Received notification -- 
        else if (message.Equals("receiveNotification")) {
            receiveNotification();
        }
        // -- sended user data --
        else if (message.Equals("asyncSendUserData")) {
            if (asyncSendUserDataCallback != null) {
                asyncSendUserDataCallback();
            }
        }
        else if (message.IndexOf("asyncRecieveUserData") >= 0) {
            string data = message.Substring(message.IndexOf("_")+1);
            append(data);
            if (asyncRecieveUserDataCallback != null) {
                asyncRecieveUserDataCallback(data);
            }
        }
    }

    #endregion


    // --------------------------------------------------------
    #region "Debug Methods"
    // --------------------------------------------------------
    public static void append(string message)
    {
        
    }

    void OnGUI()
    {
        
    }
    #endregion

	
	// --------------------------------------------------------
	#region "UI"
	// --------------------------------------------------------
	
    /**
     * Show alert when playgie doesnt work.
     */
    public static void alertNotLogin()
    {
        alertMessage("NotLogin");
    }

	/**
     * Show alert of playgie.
     */
	public static void alertMessage(string message)
    {
		if (alertMessageCallback != null) {
			alertMessageCallback(message);
		}
    }
    
    /**
     * Add TempCover to gameObject that is tagged.
     * For all of following situations inhibit to do some operations.
     * 1. Facebook Delegate
     * 2. Getting List
     */
    public static void addTempCover()
    {
    }
	
    /**
     * Remove TempCover. 
     */
    public static void removeTempCover()
    {
   		
   	}
    
    
    /**
     * If you are posting for one day with playgie, repeated methods are suppressed.
     * Thus, the situation where it is difficult to write playgie is avoided. 
     * currentActionName it is used. When a specific action is completed, currentActionName needs to be cleared.
     */
    public static void resetDuplicationMethodProtection()
    {
        currentActionName = string.Empty;
    }
    
#endregion
	
}
