/*
 * Turns a button's command string into an action: opening external pages, pausing the game,
 * showing hint and purchase dialogs, starting in-app purchases and restores, toggling mute and
 * push notifications, social login and posting, ranking tabs and grand-prix selection, and
 * member-account flows. exec runs the command through one long if/else chain; most branches
 * compare the whole string, while a few near the end match by substring and take the text after
 * the first underscore as an argument. Branches look up their collaborators by scene object name
 * at call time and share state through Status statics and PlayerPrefs. Many branches end by
 * destroying the button's parent object.
 */
using UnityEngine;
using System;

public class ActionController : ButtonAction {
	/// <summary>
	/// An unmatched command falls through to the empty final else and does nothing; the substring
	/// branches sit after every exact comparison, so a command reaches them only when all exact
	/// matches fail.
	/// </summary>
	protected override void exec(string cmd) {
		if (cmd.CompareTo("Twitter")==0) {
			Application.OpenURL("http://twitter.com/#!/CharisoDX");
		}
		else if (cmd.CompareTo("Facebook")==0) {
			Application.OpenURL("http://www.facebook.com/charisodx");
		}
		else if (cmd.CompareTo("Movie")==0) {
			// The page view is logged before the app hands off to the external video page.
			AnalyticsLogs.TrackPageView(AnalyticsLogs.LOGS_YOUTUBE, true);
			Application.OpenURL("http://app.game.example/dx/movie/");
		}
		else if (cmd.CompareTo("Market")==0) {
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.solrefen.charisodx");
		}
		else if (cmd.CompareTo("PrivacyPolicy")==0) {
			Application.OpenURL("http://solrefen.com/privacypolicy/");
		}
		else if (cmd.CompareTo("Recommend")==0) {
			Application.OpenURL("http://www.game.example/recommend/");
		}
		else if (cmd.CompareTo("DestroyParent")==0) {
			DestroyParentMethod();
		}
		else if (cmd.CompareTo("DestroyParentAndGoBack")==0) {
			// Refreshes the setting friend list and the ranking list when those scenes are
			// present, as DestroyParentMethod does, then also steps back a scene; Unity defers
			// Destroy to the end of the frame, so GoBack still runs with the dialog in place.
			if (GameObject.Find("SceneSetting") != null)
			{
				GameObject.Find("SceneSetting").GetComponent<SettingManager>().redisplayFriendList();
			}
			if(GameObject.Find("SceneRanking"))
			{
				GameObject.Find("SceneRanking").GetComponent<RankingManager>().ResetList();
			}
			UnityEngine.Object.Destroy(this.gameObject.transform.parent.gameObject);
			GameObject.Find("SceneManager").GetComponent<SceneManager>().GoBack();
		}
		else if (cmd.CompareTo("EnterPause")==0) {
			GameManager game = FindObjectOfType(typeof(GameManager)) as GameManager;
			// Pausing is refused while already paused, after the goal, after game over, or while
			// an object named CountDown exists; since SetPause(true) follows, a second tap cannot
			// stack pause dialogs.
			if (!game.IsPaused() && !game.IsGoal() && !game.IsGameover() && GameObject.Find("CountDown")==null) {
				GameObject liveText = GameObject.Find("LiveText");
				if (liveText != null) {
					GameObject.Find("LiveText").renderer.enabled = true;
				}
				game.SetPause(true);
				GameObject dialog = (GameObject)Resources.Load("Prefabs/Dialogs/Pause");
				GameObject instanceDialog = Instantiate(dialog) as GameObject;
				GameObject g = GameObject.Find("GameUI");
				instanceDialog.transform.parent = g.transform;
				// Instantiate gives the copy a (Clone) suffix; restoring the prefab's name keeps
				// the dialog findable by its plain name.
				instanceDialog.name = dialog.name;
				
				// In GrandPrix mode the Retry object is looked up after the dialog is created and
				// destroyed; GameObject.Find returns only one active object with that name.
				string mode = PlayerPrefs.GetString("CurrentGameMode");
				if (mode.CompareTo("GrandPrix")==0) {
					GameObject retry = GameObject.Find("Retry");
					if (retry != null) {
						Destroy(retry);
					}
				}
			}
		}
		else if (cmd.CompareTo("MoreRank")==0) {
			// The placeholder is filled from the current ranking mode: FRIEND gives friend and
			// every other mode, PERSONAL included, gives global; e.g. grand prix 3 in GLOBAL mode
			// yields web_global/?grandprix_id=3.
			String rankingURL = "http://app.game.example/dx/ranking/web_<ranking_mode>/?grandprix_id=" + Status.selectedGrandPrixID;
			if (GameObject.Find("SceneRanking").GetComponent<RankingManager>().nowRankingMode == RankingManager.RANKING_MODE.FRIEND)
			{
				rankingURL = rankingURL.Replace("<ranking_mode>", "friend");
			}else
			{
				rankingURL = rankingURL.Replace("<ranking_mode>", "global");
			}
			WebView.open(rankingURL, string.Empty, 1L);
		}
		else if (cmd.CompareTo("Quit")==0) {
			Application.Quit();
		}
		else if (cmd.CompareTo("Init")==0) {
			Application.LoadLevel("Init");
		}
		
		#region ExtraStage
		else if (cmd.CompareTo("DisableDialog")==0) {
			GameObject.Find("Initialize").GetComponent<Initialize>().DisableDialog();
			
		}
		else if (cmd.CompareTo("ShowExtraHint")==0) {
			GameObject dialog = (GameObject)Resources.Load("Prefabs/Dialogs/ExtraStageHint");
			Instantiate(dialog);
			// The hint's medal count is written as the string "100".
			GameObject.Find("HintMedals").GetComponent<GOString>().str = 100 + "";
			AnalyticsLogs.TrackPageView(AnalyticsLogs.LOGS_HINT, true);
		}
		else if (cmd.CompareTo("ExitExtraHint")==0) {
			GameObject hint = GameObject.Find("Hint");
			// The slide-out behaviour is attached by class name to the Hint object; the hint
			// itself is not destroyed in this branch.
			hint.AddComponent("ExtraStageHintSlideOut");
		}
		#endregion
		
		#region WorldTour
		else if (cmd.CompareTo("ShowWorldTourHint")==0) {
			// The world tour hint is shown only when the DX_IOS_FREE flag is off.
			if (!Property.DX_IOS_FREE) {
				GameObject dialog = (GameObject)Resources.Load("Prefabs/Dialogs/WorldTourHint");
				Instantiate(dialog);
			}
		}
		else if (cmd.CompareTo("ExitWorldTourHint")==0) {
			GameObject hint = GameObject.Find("HintWt");
			hint.AddComponent("ExtraStageHintSlideOut");
		}
		#endregion
		#region Pay
		else if (cmd.CompareTo("OpenSuperTurboPaymentDialog")==0) {
			// No purchase dialog opens after game over; when the scene has no GameManager the
			// dialog still opens. It is parented to the button's parent.
			GameManager game = FindObjectOfType(typeof(GameManager)) as GameManager;
			if (game != null && game.IsGameover()) 		 {
				return;		 
			}
			GameObject dialog = (GameObject)Resources.Load("Prefabs/Dialogs/SuperTurboPayment");
			GameObject instanceDialog = Instantiate(dialog) as GameObject;
			instanceDialog.transform.parent = this.gameObject.transform.parent.transform;
			instanceDialog.name = dialog.name;
			AnalyticsLogs.TrackPageView(AnalyticsLogs.LOGS_SUPERTURBO, true);
		}
        else if (cmd.CompareTo("OpenStageUnlockPaymentDialog") == 0)
        {
			GameManager game = FindObjectOfType(typeof(GameManager)) as GameManager;
			if (game != null && game.IsGameover()) 		 {
				return;		 
			}
            GameObject dialog = (GameObject)Resources.Load("Prefabs/Dialogs/StageUnlockPayment");
            GameObject instanceDialog = Instantiate(dialog) as GameObject;
            instanceDialog.transform.parent = this.gameObject.transform.parent.transform;
            instanceDialog.name = dialog.name;
            AnalyticsLogs.TrackPageView(AnalyticsLogs.LOGS_STAGEUNLOCK, true);
        }
        else if (cmd.CompareTo("SpecialCheck") == 0)
        {
			// When Status.isSpecialStage is set, the mode is stored and the Special scene loads
			// directly; otherwise the capsule-stage purchase dialog is created at the scene root
			// and the AdMob banner is closed.
			if (Status.isSpecialStage) {
				PlayerPrefs.SetString("CurrentMode", "Special");
            	GameObject.Find("SceneManager").GetComponent<SceneManager>().SwitchScene("Special");
			} else {
            	Instantiate((GameObject)Resources.Load("Prefabs/Dialogs/CapsuleStagePayment"));
        	    GameObject.Find("SceneManager").GetComponent<SceneManager>().CloseAdMob();
	            AnalyticsLogs.TrackPageView(AnalyticsLogs.LOGS_CAPSULESTAGE, true);
			}
        }
        else if (cmd.CompareTo("BuySuperTurbo") == 0)
        {
            // currentPaymentDialog records which item the purchase concerns: 1 capsule stage, 2
            // super turbo, 3 stage unlock, the same codes the Restore branches set. The product ID
            // is chosen by the DX_IOS_FREE flag.
            Status.currentPaymentDialog = 2;
			if (Property.DX_IOS_FREE) {
				MarketBilling.Payment("com.solrefen.charisodxfree.item.superturbo");
			} else {
				MarketBilling.Payment("com.solrefen.charisodx.item.superturbo");
			}
			return;
        }
        else if (cmd.CompareTo("BuyStageUnlock") == 0)
        {
            Status.currentPaymentDialog = 3;
			if (Property.DX_IOS_FREE) {
				MarketBilling.Payment("com.solrefen.charisodxfree.item.stageunlock");
			} else {
				MarketBilling.Payment("com.solrefen.charisodx.item.stageunlock");
			}
			return;
        }
        else if (cmd.CompareTo("OpenCapsuleStagePaymentDialog") == 0)
        {
            GameObject dialog = (GameObject)Resources.Load("Prefabs/Dialogs/CapsuleStagePayment");
            GameObject instanceDialog = Instantiate(dialog) as GameObject;
            // Unlike the other payment dialogs, this one is parented to the button itself, so
            // destroying the button also removes it.
            instanceDialog.transform.parent = this.gameObject.transform;
            instanceDialog.name = dialog.name;
        }
        else if (cmd.CompareTo("BuyCapsuleStage") == 0)
        {
            Status.currentPaymentDialog = 1;
			if (Property.DX_IOS_FREE) {
				MarketBilling.Payment("com.solrefen.charisodxfree.stage.capsule");
			} else {
				MarketBilling.Payment("com.solrefen.charisodx.stage.capsule");
				return;
			}
        }
		#endregion
		
		#region Options
		else if (cmd.CompareTo("SwitchMute")==0) {
			SceneManager sceneManager = GameObject.Find("SceneManager").GetComponent<SceneManager>();
			// A pending scene switch is cancelled when the current scene is WorldTour or
			// GrandPrix, before the mute state flips.
			if (sceneManager.getCurrentSceneName().CompareTo("WorldTour") == 0 || sceneManager.getCurrentSceneName().CompareTo("GrandPrix") == 0) 	 {
				sceneManager.cancellSwitchScene();
			}
			Status.SwitchMute();
		}
		else if (cmd.CompareTo("SwitchNotify")==0) {
			SceneManager sceneManager = GameObject.Find("SceneManager").GetComponent<SceneManager>();
			// Same scene-switch cancel as the mute branch, before the notification toggle.
			if (sceneManager.getCurrentSceneName().CompareTo("WorldTour") == 0 || sceneManager.getCurrentSceneName().CompareTo("GrandPrix") == 0) 	 {
				sceneManager.cancellSwitchScene();
			}
			// Registration toggles: an unregistered device registers and a registered one
			// unregisters, then SettingSlidePreAction.DoAction runs on SettingOpener.
			if (!GoogleCloudMessaging.isRegistered()) {
				GoogleCloudMessaging.Register();
			}else {
				GoogleCloudMessaging.Unregister();
			}
			GameObject.Find("SettingOpener").GetComponent<SettingSlidePreAction>().DoAction();
		}
		#endregion
		
		#region Dialog
		else if (cmd.CompareTo("Tweet")==0) {
			GameObject.Find("SceneManager").GetComponent<SceneManager>().CloseAdMob();
			// Reads the device's default locale from java.util.Locale through JNI, so this branch
			// needs the Android player; getISO3Language returns a three-letter code and only jpn
			// selects Japanese, e.g. eng or fra both give English.
			AndroidJavaClass localeClass = new AndroidJavaClass("java/util/Locale");
			AndroidJavaObject localeObj = localeClass.CallStatic<AndroidJavaObject>("getDefault");
			string language = localeObj.Call<string>("getISO3Language");
			string currentLanguage = "English";
			if(language == "jpn")
			{
				currentLanguage = "Japanese";
			}
			
			String tweetURL = "http://app.game.example/dx/tweet/?id=" + PlayerPrefs.GetString("UserID");
			tweetURL += "&lang=" + currentLanguage;
			// TweetParam is appended exactly as stored after an ampersand, so it must already be
			// query text such as key=value pairs.
			tweetURL += "&" + PlayerPrefs.GetString("TweetParam");
			
			WebView.open(tweetURL, "http://app.game.example/dx/tweet/close.php", 1L);
		}
		else if (cmd.CompareTo("TweetDialog")==0) {
			GameObject.Find("SceneManager").GetComponent<SceneManager>().CloseAdMob();
			if(GameObject.Find("SceneRanking"))
			{
				GameObject.Find("SceneRanking").GetComponent<RankingManager>().DestoryList();
			}
			Instantiate((GameObject)Resources.Load("Prefabs/Dialogs/TweetDialog"));
		}
		else if (cmd.CompareTo("FacebookLoginLogout")==0) {
			// A non-null access token counts as logged in; the Twitter branch below needs both
			// token and secret before it logs out.
			if(Facebook.getAccessToken() != null){
				Facebook.logout();
			}else{
				Facebook.login();
			}
		}
		else if (cmd.CompareTo("TwitterLoginLogout")==0) {
			if(Twitter.getOauthToken() != null && Twitter.getOauthTokenSecret() != null){
				Twitter.logout();
			}else{
				Twitter.login();
			}
		}
		else if (cmd.CompareTo("PostTweet")==0)
        {
            string tweetText = GameObject.Find("TweetInput").GetComponent<GOInputText>().inputWord;
			// hasPost becomes true when at least one service is logged in; only then is the dialog
			// closed and the ranking list rebuilt, otherwise the dialog stays open with its text.
			bool hasPost = false;
			if(FacebookLogin.loginStatus){
				hasPost = true;
				Facebook.post(tweetText);
			}
			if(TwitterLogin.loginStatus){
				hasPost = true;
				Twitter.post(tweetText);
			}
			if(hasPost){
				UnityEngine.Object.Destroy(this.gameObject.transform.parent.gameObject);
				if(GameObject.Find("SceneRanking"))
				{
                	GameObject.Find("SceneRanking").GetComponent<RankingManager>().ResetList();
				}
			}
        }
		else if (cmd.CompareTo("OpenAchievements")==0)
        {
            SocialGamePlatform.OpenAchievements();
        }
        else if (cmd.CompareTo("OpenLeaderBoard")==0)
        {
            SocialGamePlatform.OpenLeaderBoard(Status.GetGrandPrixData(Status.selectedGrandPrixID).leaderBoardID);
        }
		else if (cmd.CompareTo("RankingTabPersonal")==0)
		{
			// The mode switches only on a real change, so tapping the active tab neither reloads
			// the list nor logs analytics.
			if(GameObject.Find("SceneRanking").GetComponent<RankingManager>().nowRankingMode != RankingManager.RANKING_MODE.PERSONAL){
				GameObject.Find("SceneRanking").GetComponent<RankingManager>().nowRankingMode = RankingManager.RANKING_MODE.PERSONAL;
				GameObject.Find("SceneRanking").GetComponent<RankingManager>().ResetList();
				AnalyticsLogs.TrackRanking(AnalyticsLogs.LOGS_RANKING_PERSONAL , Status.selectedGrandPrixID, true);
			}
		}
		else if (cmd.CompareTo("RankingTabFriend")==0)
		{
			if(!PlaygieController.isLoggedinMember()){
				// Without a member login the register scene opens and tempSceneName is set to
				// Ranking, and the friend tab is not selected. A logged-in tap always refetches,
				// even when FRIEND is already current.
				GameObject.Find("SceneManager").GetComponent<SceneManager>().SwitchScene("PlaygieRegister");
				GameObject.Find("SceneManager").GetComponent<SceneManager>().tempSceneName = "Ranking";
			}else{
				GameObject.Find("SceneRanking").GetComponent<RankingManager>().nowRankingMode = RankingManager.RANKING_MODE.FRIEND;
				#region GetRanking_New
				GameObject.Find("SceneRanking").GetComponent<RankingManager>().GetRankingList();
				#endregion
					AnalyticsLogs.TrackRanking(AnalyticsLogs.LOGS_RANKING_FRIEND , Status.selectedGrandPrixID, true);
			}
		}
		else if (cmd.CompareTo("RankingTabWorld")==0)
		{
			if(GameObject.Find("SceneRanking").GetComponent<RankingManager>().nowRankingMode != RankingManager.RANKING_MODE.GLOBAL){
				GameObject.Find("SceneRanking").GetComponent<RankingManager>().nowRankingMode = RankingManager.RANKING_MODE.GLOBAL;
				// The global tab starts both a ConnectionManager request and a RankingManager
				// fetch.
				GameObject.Find("Connection").GetComponent<ConnectionManager>().ConnectionToGetRankingList();
				#region GetRanking_New
				GameObject.Find("SceneRanking").GetComponent<RankingManager>().GetRankingList();
				#endregion
				AnalyticsLogs.TrackRanking(AnalyticsLogs.LOGS_RANKING_GLOBAL , Status.selectedGrandPrixID, true);
			}
		}
		else if (cmd.CompareTo("RankingSelectLeft")==0)
		{
			// Grand prix IDs stop at 1 going left; the right button below increments with no
			// check.
			if(Status.selectedGrandPrixID > 1){
				Status.selectedGrandPrixID--;
				GameObject.Find("SceneRanking").GetComponent<RankingManager>().ResetList();
				GameObject.Find("SceneRanking").GetComponent<RankingManager>().ResetGrandPrixName();
			}
		}
		else if (cmd.CompareTo("RankingSelectRight")==0)
		{
			Status.selectedGrandPrixID++;
			GameObject.Find("SceneRanking").GetComponent<RankingManager>().ResetList();
			GameObject.Find("SceneRanking").GetComponent<RankingManager>().ResetGrandPrixName();
		}
		else if (cmd.CompareTo("DialogCancel")==0) {
			GameObject[] dialogs;
			// Every object tagged Dialog is destroyed, not only the one holding this button.
			dialogs = GameObject.FindGameObjectsWithTag("Dialog");
			if (dialogs != null) {
				for (int i = 0; i < dialogs.Length; i++) {
					Destroy(dialogs[i]);
				}
			}
		}
		else if (cmd.CompareTo("HouseAd")==0) {
			
			Application.OpenURL(HouseAd.jumpURL);
		}
		else if (cmd.CompareTo("AppliPromotion")==0) {
			
			Application.OpenURL("http://ad.applipromotion.com/v2h/wall?os=android&ak=YOUR_APP_KEY");
		}
		else if (cmd.CompareTo("Banner")==0) {
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.solrefen.tapsolitaire");
		}
		#endregion
        #region Payment
        else if (cmd.CompareTo("RestoreSuperTurbo")==0)
        {
            // Restores set the same currentPaymentDialog codes and choose product IDs by the same
            // flag as the Buy branches.
            Status.currentPaymentDialog = 2;
			if (Property.DX_IOS_FREE) {
				MarketBilling.Restore("com.solrefen.charisodxfree.item.superturbo");
			} else {
				MarketBilling.Restore("com.solrefen.charisodx.item.superturbo");
			}
        }
        else if (cmd.CompareTo("RestoreCapsuleStage")==0)
        {
            Status.currentPaymentDialog = 1;
			if (Property.DX_IOS_FREE) {
				MarketBilling.Restore("com.solrefen.charisodxfree.stage.capsule");
			} else {
				MarketBilling.Restore("com.solrefen.charisodx.stage.capsule");
			}
        }
        else if (cmd.CompareTo("RestoreStageUnlock")==0)
        {
            Status.currentPaymentDialog = 3;
			if (Property.DX_IOS_FREE) {
				MarketBilling.Restore("com.solrefen.charisodxfree.item.stageunlock");
			} else {
				MarketBilling.Restore("com.solrefen.charisodx.item.stageunlock");
			}
        }
		#endregion
		#region Playgie
		else if (cmd.CompareTo("SwitchFriendSetting")==0) {
			// Members open the Setting scene with isOpenGraphView raised; others get the
			// not-logged-in alert.
			if(PlaygieController.isLoggedinMember()){
				GameObject.Find("SceneManager").GetComponent<SceneManager>().SwitchScene("Setting");
				SettingManager.isOpenGraphView = true;
			}else{
				PlaygieController.alertNotLogin();
			}
		}
		else if (cmd.CompareTo("SwitchPlaygieRegister")==0) {
			DestroyParentMethod();
			GameObject.Find("SceneManager").GetComponent<SceneManager>().SwitchScene("PlaygieRegister");
		}
		else if (cmd.CompareTo("ActiveFacebookSession")==0) {
			DestroyParentMethod();
			PlaygieController.activateFacebookSession();
		}
		else if (cmd.CompareTo("GoPlaygieRegister")==0) {
			GameObject.Find("ScenePlaygieRegister").GetComponent<ScenePlaygieRegisterManager>().goRegisterMembership();
		}
		else if (cmd.CompareTo("CreateNewPlaygieAccountByPhone")==0) {
			UnityEngine.Object.Destroy(this.gameObject.transform.parent.gameObject);
		}
		else if (cmd.CompareTo("GoPlaygieLogin")==0) {
			GameObject.Find("ScenePlaygieRegister").GetComponent<ScenePlaygieRegisterManager>().goLoginMembership();
		}else if (cmd.CompareTo("PlaygieSendPhoneNumber")==0) {
			GameObject.Find("phoneNumberDialog").GetComponent<RegisterPhoneNumberDialog>().goNextTransaction();
		}
		else if (cmd.CompareTo("PlaygieAsyncFetchPasswordChangeCode")==0) {
			
		}
		else if (cmd.CompareTo("PlaygieCopyChangePasswordCode")==0) {
				PlaygieController.copyText(PlaygieController.changePasswordCode);
		}
		else if (cmd.CompareTo("PlaygieGetInvitationCode")==0) {
				PlaygieController.copyText(PlaygieController.getInviteCode());
		}
		else if (cmd.CompareTo("PlaygieSendChangePasswordCode")==0) {
				GameObject.Find("RegisterPhoneNumberDialog").GetComponent<RegisterPhoneNumberDialog>().sendChangePasswordCode();
		}
		else if (cmd.CompareTo("PlaygieSendInviteCode")==0) {
			GameObject.Find("RegisterPhoneNumberDialog").GetComponent<RegisterPhoneNumberDialog>().sendInviteCode();
		}
		else if (cmd.CompareTo("StartPlaygieLoginByPhoneAndPass")==0) {
			if(GameObject.Find("OKButtonDialog")){
				Destroy(GameObject.Find("OKButtonDialog"));
			}
			// Any OK dialog is removed first; the new dialog is renamed phoneNumberDialog, the
			// name the PlaygieSendPhoneNumber branch looks up.
			GameObject.Find("ScenePlaygieRegister").GetComponent<ScenePlaygieRegisterManager>().isIphoneLoginByPassword = true;
			
			GameObject dialog = (GameObject)Resources.Load("Prefabs/Dialogs/RegisterPhoneNumberDialog");
			GameObject instanceDialog = Instantiate(dialog) as GameObject;
			instanceDialog.transform.parent = GameObject.Find("ScenePlaygieRegister").gameObject.transform;
			instanceDialog.name = "phoneNumberDialog";
		}
		else if (cmd.CompareTo("StartPlaygieRegisterByPhone")==0) {
			if(GameObject.Find("ScenePlaygieRegister").GetComponent<ScenePlaygieRegisterManager>().nowPlaygieMode == ScenePlaygieRegisterManager.PLAYGIE_MODE.REGISTER){
				PlaygieController.resetDuplicationMethodProtection();
			}else{
				PlaygieController.resetDuplicationMethodProtection();
			}
		}
		else if (cmd.CompareTo("StartPlaygieRegisterByFacebook")==0) {
				PlaygieController.resetDuplicationMethodProtection();
		}
		else if (cmd.CompareTo("PlaygieRegisterLink")==0) {
			// Register mode opens the Facebook page, any other mode the agreement page.
			if(GameObject.Find("ScenePlaygieRegister").GetComponent<ScenePlaygieRegisterManager>().nowPlaygieMode == ScenePlaygieRegisterManager.PLAYGIE_MODE.REGISTER){
				Application.OpenURL("http://www.facebook.com/charisodx");
			}else{
				Application.OpenURL("http://playgie.com/agreement.html");
			}
		}
		else if (cmd.CompareTo("PlaygieChangeWeekRanking")==0) {
			GameObject.Find("RankingList").GetComponent<PlaygieRankingList>().changeDisplayWeek();
		}
		else if (cmd.CompareTo("PlaygieChangeIcon")==0) {
			if(PlaygieController.isLoggedinMember()){
				GameObject.Find("SceneSetting").GetComponent<SettingManager>().startChangeIcon();
			}else{
				PlaygieController.alertNotLogin();
			}
		}
		else if (cmd.CompareTo("PlaygieResyncFriend")==0) {
			// A resync starts only when none is running, and the sync button is updated right
			// after it starts.
			if(!PlaygieController.isAsyncingUpdateGraphDiff()){
				PlaygieController.asyncUpdateGraphDiff();
				GameObject.Find("SceneSetting").GetComponent<SettingManager>().setSyncButton();
			}
		}
		else if (cmd.CompareTo("popUpPhoneSyncDialog")==0)
		{
			// This dialog is refused once Facebook is bound, and the Facebook sync dialog below is
			// refused once Twitter is bound; the duplicate-call guard is reset before either
			// dialog opens.
			if(PlaygieController.hasBindedFacebook())
					return;
			PlaygieController.resetDuplicationMethodProtection();
			GameObject.Find("SceneSetting").GetComponent<SettingManager>().popUpPhoneSyncDialog();
		}
		else if (cmd.CompareTo("PlaygieSyncPhone")==0) {
			// Closes the parent dialog, then toggles the Twitter binding: an unbound account binds
			// and a bound one unbinds.
			DestroyParentMethod();
			if(!PlaygieController.hasBindedTwitter()){
				PlaygieController.asyncBindTwitterAccount();
			}else{
				PlaygieController.asyncUnbindTwitterAccount();
			}
		}
		
		else if (cmd.CompareTo("popUpFacebookSyncDialog")==0)
		{
			if(PlaygieController.hasBindedTwitter())
					return;
			PlaygieController.resetDuplicationMethodProtection();
			GameObject.Find("SceneSetting").GetComponent<SettingManager>().popUpFacebookSyncDialog();
		}
		else if (cmd.CompareTo("PlaygieSyncFacebook")==0) {
			// Refreshes the friend list and closes the dialog before toggling the Facebook
			// binding.
			GameObject.Find("SceneSetting").GetComponent<SettingManager>().redisplayFriendList();
			UnityEngine.Object.Destroy(this.gameObject.transform.parent.gameObject);
			if(PlaygieController.hasBindedFacebook()){
				//アンバインド
				PlaygieController.asyncUnbindFacebookAccount();
			}else{
				PlaygieController.asyncBindFacebookAccount();
			}
		}
		else if (cmd.CompareTo("PlaygieLifeRequest")==0) {
			if(PlaygieController.isLoggedinMember())
			{
				// When PresentManager.hasLife() is true the life-from-friend dialog opens,
				// otherwise the life-request dialog; non-members get the
				// NotLoginAndPushLifeRequest alert.
				if(PresentManager.hasLife()){
					GameObject.Find("PlaygieController").GetComponent<TalbetoFriendDialogManager>().popUpLifeFromFriendDialog();
				}else{
					GameObject.Find("PlaygieController").GetComponent<TalbetoFriendDialogManager>().popUpLifeRequestDialog();
				}
			}else{
				GameObject.Find("PlaygieController").GetComponent<PlaygieAlertManager>().showAlertMessage("NotLoginAndPushLifeRequest");
			}
		}
		else if (cmd.CompareTo("PlaygieRequestFromFriend")==0) {
			GameObject.Find("PlaygieController").GetComponent<TalbetoFriendDialogManager>().popUpRequestFromFriendDialog();
		}else if(cmd.IndexOf("requestPlaygieLife_") >= 0)
		{
			// The argument is everything after the first underscore, e.g. requestPlaygieLife_ab12
			// gives ab12. After sending, this object's OneClickButton is disabled.
			String userHash = cmd.Substring(cmd.IndexOf("_") + 1);
			PresentManager.SendRequest(userHash);
			GetComponent<OneClickButton>().Disable();
		}
		else if(cmd.IndexOf("sendPlaygieLife_") >= 0)
		{
			// Same split as the request branch, but a life is sent to that user hash.
			String userHash = cmd.Substring(cmd.IndexOf("_") + 1);
			PresentManager.SendLife(userHash);
			GetComponent<OneClickButton>().Disable();
		}else if(cmd.IndexOf("SendLifeToAll") >= 0)
		{
			GameObject.Find("FriendList").GetComponent<LifeResendDialogManager>().sendAll();
		}else if (cmd.CompareTo("UseCamera")==0)
		{
			// The image-pick flag is set to 1 before the picker opens, and then the chooser dialog
			// is destroyed.
			PlayerPrefs.SetInt(SettingManager.CHECK_IMAGE_PICK_SUCCESSFUL,1);
			EtceteraAndroid.promptToTakePhoto("camera");
			UnityEngine.Object.Destroy(this.gameObject.transform.parent.gameObject);
		}
		else if (cmd.CompareTo("UseCameraRoll")==0) 
		{
			PlayerPrefs.SetInt(SettingManager.CHECK_IMAGE_PICK_SUCCESSFUL,1);
			EtceteraAndroid.promptForPictureFromAlbum("roll");
			UnityEngine.Object.Destroy(this.gameObject.transform.parent.gameObject);
		}
		else if (cmd.CompareTo("fixedPlaygieRegister")==0) 
		{
			GameObject.Find("SceneSetting").GetComponent<SettingManager>().fixedPlaygieSetting();
		}
		
		else if (cmd.CompareTo("SettingGoGraph")==0) 
		{
			// The graph view opens only for members; non-members get no alert here, unlike
			// PlaygieChangeIcon.
			if(PlaygieController.isLoggedinMember()){
				GameObject.Find("SceneSetting").GetComponent<SettingManager>().setGraphSettingView();
			}
		}
		else if (cmd.CompareTo("SettingGoPlayer")==0) 
		{
			GameObject.Find("SceneSetting").GetComponent<SettingManager>().setPlayerSettingView();
		}
		#endregion
		else if (cmd.IndexOf("OpenURL_")>=0) 
		{
			// Everything after the first underscore is opened as given, so later underscores are
			// kept, e.g. OpenURL_page_x opens page_x.
			String url = cmd.Substring(cmd.IndexOf("_") + 1);
			Application.OpenURL(url);
		}
		else {
		}
	}
	
	/// <summary>
	/// Refreshes whichever of the setting friend list, the ranking list and the member ranking list
	/// are present, then destroys the button's parent; the implicit bool checks on GameObject skip
	/// any that are not found.
	/// </summary>
	private void DestroyParentMethod(){
		if(GameObject.Find("SceneSetting") != null)
		{
			GameObject.Find("SceneSetting").GetComponent<SettingManager>().redisplayFriendList();
		}
		
		
		if(GameObject.Find("SceneRanking"))
		{
			GameObject.Find("SceneRanking").GetComponent<RankingManager>().ResetList();
		}
		
		if (GameObject.Find("RankingList")) {
			GameObject.Find("RankingList").GetComponent<PlaygieRankingList>().redisplayRankingList();
		}
		UnityEngine.Object.Destroy(this.gameObject.transform.parent.gameObject);
	}
}
