/*
 * Builds every screen of the game from a prefab list and switches between them by turning whole
 * object trees on and off. Awake fills one prefab slot with a random theme and sizes the scene
 * array; Update then creates one prefab per frame until all exist and loads the title screen. Each
 * switch goes through the LoadScene coroutine, which marks every scene inactive by name, marks the
 * target's parts active or reset, applies those flags, and records the previous scene. The stage
 * slots 10 to 13 are rebuilt from resource paths whenever a game starts or is retried.
 * Advertisement objects are created on demand as children of this object and destroyed when a
 * screen closes them.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 各シーンをスイッチ管理
/// </summary>
public class SceneManager : MonoBehaviour {

    /// <summary>
    /// Prefabs built at boot, indexed the same as scenes; Update sets each entry to null once it is
    /// built, so these references do not keep the assets loaded.
    /// </summary>
    public GameObject[] prefabs;
    /// <summary>
    /// Live instance per prefab slot, found by its GameObject name; slots 10 to 13 are replaced by
    /// the stage objects when a game starts.
    /// </summary>
    private GameObject[] scenes;

    /// <summary>
    /// Found in Start, so it is null until Start runs; LoadScene reaches the switch cases that use
    /// it only after boot ends in Update.
    /// </summary>
    private BGMPlayer bgmPlayer;

    private GameObject prefabBuff;
    
    /// <summary>
    /// Each of these holds a separate instance of the same advertisement prefab, created on first
    /// Open and destroyed and nulled on Close.
    /// </summary>
    private GameObject admob_;
    private GameObject interstitialadmob_;
    private GameObject capture_;
    private GameObject houseadicon_;
    private GameObject metapsexchanger_;

    //起動時バックグラウンド処理用カウンター
    private int bootCounter_;

    /// <summary>
    /// Set by OpenAdMobInterstitial only when it is asked for the result screen, and never cleared
    /// in this class.
    /// </summary>
    public static bool isOpenAdMobInterstitial = false;

    /// <summary>
    /// リプレイの判定　true = リプレイ , false = 通常開始
    /// </summary>
    public static bool isReplay = false;

    /// <summary>各画面の状態</summary>
    private enum ACTIVE_STATUS {
        /// <summary>
        /// Activated only if it is currently inactive.
        /// </summary>
        ACTIVE,     //活性
        /// <summary>
        /// Deactivated only if it is currently active.
        /// </summary>
        INACTIVE,   //非活性
        /// <summary>
        /// Always turned off and then on again, so it restarts even when it is already active.
        /// </summary>
        RESET,      //リセット
    }

    /// <summary>現在シーン名</summary>
    private string currentSceneName = string.Empty;

    /// <summary>
    /// Scene to go back to; LoadScene sets it to the scene that was current before each switch, and
    /// SwitchScene and GoBack read it to resolve "tmp" and back navigation.
    /// </summary>
    public string tempSceneName = string.Empty;

    /// <summary>
    /// シーン切り替えを許可するか
    /// スライドシーンのフリックで発動？
    /// </summary>
    public bool isActionSwitchScene = true;

    /// <summary>
    /// Runs before the boot loop in Update, so the theme chosen here is the one that gets built
    /// into slot 13.
    /// </summary>
    void Awake() {
        //ここから   添付ファイルＡリストア         4/10 2011
        int worldnum = Status.GetWorldNum("City");
        // Float Range includes both ends and the cast truncates, so with 4 worlds this gives 1, 2
        // or 3, and 4 only when Range returns exactly 4.0.
        int rndworld = (int)UnityEngine.Random.Range(1f, (float)worldnum);
        WorldTourData data = Status.GetWorldTourData( "City", rndworld );
        // Slot 13 holds the object named "Theme" that the Title case activates.
        prefabs[13] = Resources.Load("Prefabs/Courses/Stages/"+data.worldTourName+"/Theme/Theme") as GameObject;
        //ここまで
        // リスタートの時からフレンドへ戻ると応募対象コースになるため不正チェックに不具合が出る
        // なので応募対象コースから応募者コースへ切り替えておく 2011/08/30
        PlaygieController.currentFriendBattleId = Status.grandPrixData[Status.grandPrixData.Length-1].grandPrixID.ToString();
            
        // Update uses this to walk the prefab list one entry per frame.
        bootCounter_ = 0;
        // Same length as prefabs, so each index in one array matches the same index in the other.
        scenes = new GameObject[prefabs.Length];
    }

    void Start() {
        bgmPlayer = GameObject.Find("BGM").GetComponent<BGMPlayer>();
        bgmPlayer.PlayBGM();
    }

    /// <summary>
    /// Boot work is spread over frames: each frame builds at most one scene, and empty prefab slots
    /// are skipped but still use up a frame.
    /// </summary>
    void Update() {
        if( !Status.isBootFinished ) {
            if( bootCounter_ < scenes.Length ) {
                if( prefabs[bootCounter_] != null ) {
                    // The instance gets the prefab's name because LoadScene and SwitchActiveScene
                    // find scenes only by name.
                    scenes[bootCounter_] = Instantiate( prefabs[bootCounter_] ) as GameObject;
                    scenes[bootCounter_].name = prefabs[bootCounter_].name;
                    // Built scenes start hidden; LoadScene turns on only the ones the first screen
                    // needs.
                    scenes[bootCounter_].SetActiveRecursively(false);   //再帰的に非アクティブ化
                    // Drops the prefab reference so the UnloadUnusedAssets call after the loop can
                    // free it.
                    prefabs[bootCounter_] = null;
                }
                bootCounter_++;
            }else{
                // Runs once, on the frame after the last slot, because isBootFinished is set in
                // this branch and stops the loop from running again.
                Resources.UnloadUnusedAssets();
                Load();
                Status.isBootFinished = true;
            }
        }
    }

    /// <summary>
    /// Inside FixedUpdate, Time.deltaTime returns the fixed step, so this adds one scaled fixed
    /// step per physics tick.
    /// </summary>
    void FixedUpdate() {
        LogRecord.playTime += Time.deltaTime;
    }

    /// <summary>
    /// Called once, when boot ends; currentSceneName is still empty at that point, which the Title
    /// case treats as the first launch.
    /// </summary>
    void Load() {
        StartCoroutine( LoadScene( "Title" ) );
    }

    public string getCurrentSceneName () {
        return currentSceneName;
    }

    /// <summary>
    /// Blocks only the next SwitchScene call; that call sets the flag back to true instead of
    /// switching.
    /// </summary>
    public void cancellSwitchScene() {
        isActionSwitchScene = false;
    }

    /// <summary>
    /// シーンを切り替える
    /// </summary>
    /// <param name="sceneName">シーン名</param>
    public void SwitchScene( string sceneName ) {
        // A false flag uses up this call: no switch happens and the flag is reset, so the call
        // after it works again.
        if (isActionSwitchScene) {
            // "tmp" means go back to the previous scene; a previous "Retry" maps to FriendBattle,
            // any other stored name is used as it is, and the last branch falls back to Setting.
            if (sceneName.Equals("tmp") && tempSceneName.Equals("Retry")) {
                sceneName = "FriendBattle";
            } else if ( (sceneName.Equals("tmp")) && ( tempSceneName != null) ) {
                sceneName = tempSceneName;
            } else if (sceneName.Equals("tmp")) {
                sceneName = "Setting";
            }

            // Runs as a coroutine, so the switch itself starts after one yielded frame.
            StartCoroutine( LoadScene( sceneName ) ); 
        } else {
            isActionSwitchScene = true;
        }
           
    }

    /// <summary>
    /// シーン切り替え処理
    /// </summary>
    /// <param name="sceneName">シーン名</param>
    private IEnumerator LoadScene( string sceneName ) {
      //--よく解らないけど切り替え時にスロー状態で表示されるので元に戻す 20110628
        Time.timeScale = 1.0f;
        // Waits one frame after restoring time scale, before any scene state changes.
        yield return null;

        LogRecord.RecordTotalPlayedTime();

        //なんか切り替え前にキャプチャボタンが正しい位置に表示されるので強制的に表示的に決める
        GOButtonManager buttonManager = GameObject.Find("SceneCamera").GetComponent<GOButtonManager>();
        // Turned on for every switch; several cases below turn it off again once they find the
        // camera's button manager.
        buttonManager.fastInput = true;
        
        //--紐付けシーンの分離 20110610
        //全てのシーンを非活性にする
        Hashtable ht = new Hashtable();
        
        // Every built scene starts marked INACTIVE, so any scene the case below does not name is
        // hidden. Hashtable.Add throws on a repeated key, so two built scenes must not share a
        // name.
        for( int i = 0; i < scenes.Length; ++i ) {
            if( scenes[i] != null ) {
                // Keys are GameObject names; the cases below overwrite entries through the
                // indexer, which also adds a key that no built scene has. Such a key then matches
                // nothing in the apply loop.
                ht.Add( scenes[i].name, ACTIVE_STATUS.INACTIVE );
            }
        }
        
        //シーン状態
        Status.paymentCheckFlag = 2;
        
        // Each case marks the objects its screen needs and shows or hides the advertisements; a
        // name that matches no case leaves every scene inactive.
        switch( sceneName ) {
            
            case "Title" :
                //アクティブにするシーン
                ht[ "SceneTitle" ] = ACTIVE_STATUS.ACTIVE;
                ht[ "Theme" ] = ACTIVE_STATUS.ACTIVE;
                // The debug button is built like any other scene but shown only when the
                // DEBUG_FUNCTION property is on.
                if( Property.DEBUG_FUNCTION ) {
                    ht[ "DebugButton" ] = ACTIVE_STATUS.ACTIVE;
                }

                OpenMetapsPlugin("directtap");          //MetapsExchange
                CloseCapture();

                // 起動時のみ広告表示
                if( currentSceneName.CompareTo(string.Empty) == 0) {
                    int ad_times = Status.GetInterstitialAdTimes( "titleTimes" ); //タイトルでの広告周期（0は禁止）
                    if( ad_times > 0 ) {
                        int ad_number_of_starts = PlayerPrefs.GetInt( "ad_number_of_title", 1 ); //起動した回数
                        // A counter that starts at 1 and shows the ad every ad_times launches.
                        // With ad_times = 3: launch 1 stores 2, launch 2 stores 3, launch 3 meets
                        // 3 >= 3, shows the ad and resets the count to 1.
                        if( ad_number_of_starts >= ad_times ) {
                            OpenAdMobInterstitial("title", 85, 85); //インタースティシャル広告表示
                            PlayerPrefs.SetInt( "ad_number_of_title", 1 );
                        } else {
                            PlayerPrefs.SetInt( "ad_number_of_title", ad_number_of_starts+1 );
                        }
                    }
                // シーン遷移 
                } else {
                    // Later Title visits show a banner instead of the interstitial.
                    OpenAdMob("title", AdMob.agdxIdAndroidTitle_, 85, 85); //アイマス用のタイトル広告
                }
                AnalyticsLogs.TrackPageView( AnalyticsLogs.LOGS_TITLE, true );
                break;
            case "ModeSelect" :
                GOButtonManager switchtitlebuttonManager = GameObject.Find("SceneCamera").GetComponent<GOButtonManager>();
                switchtitlebuttonManager.fastInput = false; 
                // Combined with the 2 set above, this leaves paymentCheckFlag at 3 on this screen
                // only.
                Status.paymentCheckFlag |= 1;
                ht[ "SceneModeSelect" ] = ACTIVE_STATUS.ACTIVE;
                ht[ "MenuBG" ] = ACTIVE_STATUS.ACTIVE;
                CloseAdMob();
                CloseHouseAdIcon();
                CloseMetapsPlugin();
                OpenCapture(AdMob.agdxCaptureAppget_,85, 85); 
                AnalyticsLogs.TrackPageView( AnalyticsLogs.LOGS_MODESELECT, true ); 
                break;
            case "WorldTour" :
                GOButtonManager wtbuttonManager = GameObject.Find("SceneCamera").GetComponent<GOButtonManager>();
                wtbuttonManager.fastInput = false;  
                ht[ "SceneWorldTour" ] = ACTIVE_STATUS.ACTIVE;
                ht[ "StageSelectBG" ] = ACTIVE_STATUS.ACTIVE;
                ht[ "MenuBG" ] = ACTIVE_STATUS.ACTIVE;
                ResumeMenuBGM();
                // When isStageUnlock is set, every City world and its stages 1 to 5 are written as
                // unlocked in PlayerPrefs before the screen is shown.
                if ( Status.isStageUnlock ) {
                    for (int a=1; a<=Status.GetWorldNum( "City" ); ++a ) {
                PlayerPrefs.SetInt("City_"+a+"_unlock", 1);
                PlayerPrefs.SetInt("City_"+a+"_1_unlock", 1);
                PlayerPrefs.SetInt("City_"+a+"_2_unlock", 1);
                PlayerPrefs.SetInt("City_"+a+"_3_unlock", 1);
                PlayerPrefs.SetInt("City_"+a+"_4_unlock", 1);
                PlayerPrefs.SetInt("City_"+a+"_5_unlock", 1);
                    }
                }
                // Only writes the world count to the log.
                print("check3!"+Status.GetWorldNum( "City" ));
                CloseAdMob();
                CloseCapture();
                // Calls the static closers directly, whether or not this object holds an instance
                // of its own.
                AdMob.HouseAdIconClose();
                CloseMetapsPlugin();
                AdMob.CloseMetapsPlugin();
                AnalyticsLogs.TrackPageView( AnalyticsLogs.LOGS_WORLDTOUR, true ); 
                break;
            case "Credit" :
                ht[ "SceneCredit" ] = ACTIVE_STATUS.ACTIVE;
                ht[ "MenuBG" ] = ACTIVE_STATUS.ACTIVE;
                CloseAdMob();
                CloseCapture();
                CloseHouseAdIcon();
                CloseMetapsPlugin();
                AdMob.CloseMetapsPlugin();
                AnalyticsLogs.TrackPageView( AnalyticsLogs.LOGS_CREDIT, true ); 
                break;
            case "Setting" :
                ht[ "SceneSetting" ] = ACTIVE_STATUS.ACTIVE;
                ht[ "MenuBG" ] = ACTIVE_STATUS.ACTIVE;
                CloseAdMob();
                CloseCapture();
                CloseHouseAdIcon();
                CloseMetapsPlugin();
                AdMob.CloseMetapsPlugin();
                AnalyticsLogs.TrackPageView( AnalyticsLogs.LOGS_SETTING, true ); 
                break;
            case "PlaygieRegister":
                ht[ "ScenePlaygieRegister" ] = ACTIVE_STATUS.ACTIVE;
                ht[ "MenuBG" ] = ACTIVE_STATUS.ACTIVE;
                CloseAdMob();
                CloseCapture();
                CloseHouseAdIcon();
                CloseMetapsPlugin();
                AdMob.CloseMetapsPlugin();
                AnalyticsLogs.TrackPageView( AnalyticsLogs.LOGS_REGISTER, true ); 
                break;
            case "GrandPrix" :
                GOButtonManager gpbuttonManager = GameObject.Find("SceneCamera").GetComponent<GOButtonManager>();
                gpbuttonManager.fastInput = false;  
                ht[ "SceneGrandPrix" ] = ACTIVE_STATUS.ACTIVE;
                ht[ "MenuBG" ] = ACTIVE_STATUS.ACTIVE;
                //--やったね
                ResumeMenuBGM();
                // Cleared on entry to the Grand Prix menu, and the same is done for FriendBattle.
                Status.isGameResult = false;
                CloseAdMob();
                CloseCapture();
                CloseMetapsPlugin();
                AdMob.CloseMetapsPlugin();
                //ここまで
                AnalyticsLogs.TrackPageView( AnalyticsLogs.LOGS_GRANDPRIX, true ); 
                break;
            case "FriendBattle" :
                GOButtonManager fbbuttonManager = GameObject.Find("SceneCamera").GetComponent<GOButtonManager>();
                fbbuttonManager.fastInput = false;  
                ht[ "SceneFriendBattle" ] = ACTIVE_STATUS.ACTIVE;
                ht[ "MenuBG" ] = ACTIVE_STATUS.ACTIVE;
                //--やったね
                ResumeMenuBGM();
                Status.isGameResult = false;

                CloseAdMob();
                CloseCapture();
                CloseMetapsPlugin();
                AdMob.CloseMetapsPlugin();
                AnalyticsLogs.TrackPageView( AnalyticsLogs.LOGS_FRIENDBATTLE, true ); 
                break;
            case "Ranking" :
                GOButtonManager rbbuttonManager = GameObject.Find("SceneCamera").GetComponent<GOButtonManager>();
                rbbuttonManager.fastInput = false;  
                ht[ "SceneRanking" ] = ACTIVE_STATUS.ACTIVE;
                ht[ "MenuBG" ] = ACTIVE_STATUS.ACTIVE;
                //--やったね
                ResumeMenuBGM();
                CloseAdMob();
                CloseCapture();
                CloseHouseAdIcon();
                CloseMetapsPlugin();
                AdMob.CloseMetapsPlugin();
                break;
            case "Special" :
                GOButtonManager spbuttonManager = GameObject.Find("SceneCamera").GetComponent<GOButtonManager>();
                spbuttonManager.fastInput = false;  
                ht[ "SceneSpecial" ] = ACTIVE_STATUS.ACTIVE;
                ht[ "StageSelectBG" ] = ACTIVE_STATUS.ACTIVE;
                ht[ "MenuBG" ] = ACTIVE_STATUS.ACTIVE;
                ResumeMenuBGM();
                // The top banner is removed only when isSpecialStage is set; otherwise the
                // advertisements open from earlier screens stay as they are.
                if (Status.isSpecialStage) {
                    CloseAdMob();   // エクストラは2段目から広告を開始するため、1段目は外す
                    CloseCapture();
                    CloseMetapsPlugin();
                    AdMob.CloseMetapsPlugin();
                }
                AnalyticsLogs.TrackPageView( AnalyticsLogs.LOGS_SPECIAL, true ); 
                break;
            case "WorldTourStageSelect" :
                ht[ "SceneWorldTourStageSelect" ] = ACTIVE_STATUS.ACTIVE;
                ht[ "StageSelectBG" ] = ACTIVE_STATUS.ACTIVE;
                ht[ "MenuBG" ] = ACTIVE_STATUS.ACTIVE;
                //--やったね
                ResumeMenuBGM();
                // Extra cities log a fixed page; other cities log by ID, and int.Parse throws if
                // CurrentCityID is empty or not a number.
                if( PlayerPrefs.GetString("CurrentCityType").CompareTo( "Extra" ) == 0 ) {
                    AnalyticsLogs.TrackPageView( AnalyticsLogs.LOGS_STAGESELECT_EXTRA, true ); 
                } else {
                    AnalyticsLogs.TrackStageSelect( int.Parse( PlayerPrefs.GetString("CurrentCityID") ), true );
                }
                CloseAdMob();
                CloseCapture();
                CloseMetapsPlugin();
                AdMob.CloseMetapsPlugin();

                break;
            case "Debug" :
                ht[ "Debug" ] = ACTIVE_STATUS.ACTIVE;
                ht[ "MenuBG" ] = ACTIVE_STATUS.ACTIVE;
                CloseMetapsPlugin();
                AdMob.CloseMetapsPlugin();
                CloseHouseAdIcon();
                break;
            case "GameStart" :
                //--ここからリプレイボタンを変更する関数が初期化される前に変更するように追加
                isReplay = false;
                bgmPlayer.StopBGM();

                // Slots 10 to 13 hold the stage objects (ResidentObjects, CourseDefinition,
                // StageCommon, Theme); they are destroyed right away so the unload call can free
                // them before the new stage loads.
                for( int i = 10; i <= 13; ++i ) {
                    if( scenes[i] != null ) {
                        DestroyImmediate( scenes[i] );
                        scenes[i] = null;
                    }
                }
                Resources.UnloadUnusedAssets();
                
                ht[ "Theme" ] = ACTIVE_STATUS.ACTIVE;
                ht[ "StageCommon" ] = ACTIVE_STATUS.ACTIVE;
                ht[ "CourseDefinition" ] = ACTIVE_STATUS.ACTIVE;
                ht[ "ResidentObjects" ] = ACTIVE_STATUS.ACTIVE;
                // RESET restarts the game UI even when it is already active from an earlier game.
                ht[ "GameUI" ] = ACTIVE_STATUS.RESET;
                Hashtable path = GetStageDataPath();
                // The new instances take the fixed names that the ht keys above use; the apply
                // loop finds them by those names. A path with no resource makes Resources.Load
                // return null, and Instantiate then fails.
                scenes[13] = Instantiate( Resources.Load(((string)path["themePath"])) as GameObject ) as GameObject;
                scenes[13].name = "Theme";
                scenes[11] = Instantiate( Resources.Load(((string)path["stagePath"])+"CourseDefinition" ) as GameObject ) as GameObject;
                scenes[11].name = "CourseDefinition";
                scenes[12] = Instantiate( Resources.Load(((string)path["stagePath"])+"StageCommon" ) as GameObject ) as GameObject;
                scenes[12].name = "StageCommon";
                scenes[10] = Instantiate( Resources.Load( ((string)path["stagePath"])+"ResidentObjects" ) as GameObject  ) as GameObject;
                scenes[10].name = "ResidentObjects";
                CloseAdMob();
                CloseMetapsPlugin();
                AdMob.CloseMetapsPlugin();
                break;
            case "Retry" :
                //--ここからリプレイボタンを変更する関数が初期化される前に変更するように追加
                isReplay = true;
                ht[ "Theme" ] = ACTIVE_STATUS.ACTIVE;
                ht[ "StageCommon" ] = ACTIVE_STATUS.ACTIVE;
                ht[ "CourseDefinition" ] = ACTIVE_STATUS.ACTIVE;
                ht[ "ResidentObjects" ] = ACTIVE_STATUS.ACTIVE;
                ht[ "GameUI" ] = ACTIVE_STATUS.RESET;
                // Only ResidentObjects is rebuilt for a retry; the theme, course definition and
                // shared stage objects are kept.
                DestroyImmediate( scenes[10] );
                scenes[10] = null;
                Resources.UnloadUnusedAssets();

                Hashtable retryPath = GetStageDataPath();
                GameManager gameManager = FindObjectOfType( typeof( GameManager ) ) as GameManager;
                // InitGame runs before the new ResidentObjects is made, so the reset cannot affect
                // objects that do not exist yet.
                gameManager.InitGame();
                scenes[10] = Instantiate( Resources.Load( ((string)retryPath["stagePath"])+"ResidentObjects" ) as GameObject  ) as GameObject;
                scenes[10].name = "ResidentObjects";
                CloseAdMob();
                CloseMetapsPlugin();
                AdMob.CloseMetapsPlugin();
                break;
            default :
                break;
        }
        
        //背景を表示しない場合
        if( !Status.showBackground ) {
            // Overrides whatever the case set, so with the background off the theme stays hidden
            // even for Title and GameStart.
            ht[ "Theme" ] = ACTIVE_STATUS.INACTIVE;
        }
        
        foreach( DictionaryEntry de in ht ) {
            string name = (string)de.Key;
            // The value was stored as a boxed enum; unboxing it as its int base type and casting
            // back gives the flag.
            ACTIVE_STATUS activeFlag = (ACTIVE_STATUS)(int)de.Value;
            // Every scene with a matching name is changed, not just the first one.
            for( int i = 0; i < scenes.Length; ++i ) {
                if( scenes[i] != null && scenes[i].name.CompareTo( name ) == 0 ) {
                    if( activeFlag == ACTIVE_STATUS.RESET ) {
                        //--リプレイでBGMが停止しない件の対応
                        if( scenes[i].active ){
                            scenes[i].SetActiveRecursively( false );
                        }
                        scenes[i].SetActiveRecursively( true );
                    }else if( activeFlag == ACTIVE_STATUS.ACTIVE && !scenes[i].active ) {
                        scenes[i].SetActiveRecursively( true );
                    }else if( activeFlag == ACTIVE_STATUS.INACTIVE && scenes[i].active ) {
                        //--SetActiveRecursivelyかSetActive使い分けないとかなーりおかしくなる
                        scenes[i].SetActiveRecursively( false );
                    }
                }
            }
        }
        
        // Keeps the stored back target across the register screen: entering it does not overwrite
        // tempSceneName, and leaving it does not either. For Setting to PlaygieRegister to
        // Setting, the value saved before Setting survives.
        if (currentSceneName.CompareTo( "PlaygieRegister" ) == 0) {
        } else if (sceneName.CompareTo( "PlaygieRegister" ) != 0) {
        tempSceneName = currentSceneName;
        }

        // Set only after the flags are applied, so cases above still see the scene being left.
        currentSceneName = sceneName;
        
        
        //--使用していないアセットを解放
        Resources.UnloadUnusedAssets();
        //--ガベコレ
        GC.Collect();
    }
    
    /// <summary>
    /// アクティブ状態の変更
    /// </summary>
    /// <param name="sceneName">シーン名</param>
    /// <param name="sceneActive">アクティブ状態</param>
    public void SwitchActiveScene( string sceneName, bool sceneActive ) {
        // Stops at the first scene with that name; the one scene's whole tree is switched, and an
        // unknown name does nothing.
        for( int i = 0; i < scenes.Length; ++i ) {
            if (scenes[i] != null && scenes[i].name.CompareTo( sceneName ) == 0 ) {
                scenes[i].SetActiveRecursively( sceneActive );
                return;
            }
        }
    }
    
    /// <summary>
    /// メニューを選択する
    /// </summary>
    public void GoBack() {
        // The capture advertisement is closed on every back press, even when no scene matches
        // below.
        CloseCapture();
        string nextSceneName = null;
        // Each screen maps to a fixed parent, except Credit, Setting and PlaygieRegister, which
        // use tempSceneName, and Ranking, which returns to the stored mode.
        if( currentSceneName.CompareTo( "ModeSelect" ) == 0 || currentSceneName.CompareTo( "Debug" ) == 0 ) {
            nextSceneName = "Title";
        }else if ( currentSceneName.CompareTo( "Credit" ) == 0 ||  currentSceneName.CompareTo( "Setting" ) == 0 ) {
            // A stored "Retry" or "Setting" sends the player to FriendBattle instead of reloading
            // that screen.
            if (tempSceneName.CompareTo( "Retry" ) == 0) {
                nextSceneName = "FriendBattle";
            } else  if (tempSceneName.CompareTo( "Setting" ) == 0) {
                nextSceneName = "FriendBattle";
            } else {
                nextSceneName = tempSceneName;
            }
        }else if ( currentSceneName.CompareTo( "PlaygieRegister" ) == 0 ) {
            if (tempSceneName.CompareTo( "Retry" ) == 0) {
                nextSceneName = "FriendBattle";
            } else { 
                nextSceneName = "Setting";
            }
        }else if ( currentSceneName.CompareTo( "WorldTour" ) == 0 ) {
            nextSceneName = "ModeSelect";
            // With DX_LITE on, WorldTour goes back straight to Title and skips ModeSelect.
            if(Property.DX_LITE) {
                nextSceneName = "Title";
            }
        }else if ( currentSceneName.CompareTo( "GrandPrix" ) == 0 ) {
            nextSceneName = "ModeSelect";
        }else if ( currentSceneName.CompareTo( "FriendBattle" ) == 0 ) {
            nextSceneName = "ModeSelect";
        }else if ( currentSceneName.CompareTo( "Ranking" ) == 0 ) {
            nextSceneName = PlayerPrefs.GetString("CurrentMode");
        }else if ( currentSceneName.CompareTo( "Special" ) == 0 ) {
            nextSceneName = "ModeSelect";
        }else if ( currentSceneName.CompareTo( "WorldTourStageSelect" ) == 0 ) {
            nextSceneName = "WorldTour";
        }
        // Screens with no mapping here, such as Title or the running game, leave nextSceneName
        // null, so no switch starts.
        if (nextSceneName != null) {
            StartCoroutine( LoadScene( nextSceneName ) );
        }
    }
    
    /// <summary>
    /// メニューへ切り替える
    /// </summary>
    public void BackToMenu() {
        // Picks the menu for the stored CurrentMode; any mode not listed, including an empty one,
        // goes to Special.
        CloseCapture();
        string currentMode = PlayerPrefs.GetString( "CurrentMode" );
        string nextSceneName = null;
        if( currentMode.CompareTo( "WorldTour" ) == 0 ) {
            nextSceneName = "WorldTourStageSelect";
            // With DX_LITE on, the stage list is skipped and the player returns to the world list.
            if (Property.DX_LITE) {
                nextSceneName = "WorldTour";
            }
        } else if( currentMode.CompareTo( "GrandPrix" ) == 0 ) {
            nextSceneName = "GrandPrix";
        } else if( currentMode.CompareTo( "FriendBattle" ) == 0 ) {
            nextSceneName = "FriendBattle";
        } else {
            // 特別コースのステージ選択は無し
            nextSceneName = "Special";
        }
        if (nextSceneName != null) {
            StartCoroutine( LoadScene( nextSceneName ) );
        }
    }
    
    /// <summary>
    /// 読み込むステージのパスを取得
    /// </summary>
    private Hashtable GetStageDataPath() {
        // Every input comes from PlayerPrefs, which the menus must have set before a game starts.
        string mode = PlayerPrefs.GetString( "CurrentMode" );
        string gameMode = PlayerPrefs.GetString( "CurrentGameMode" );
        string cityType = PlayerPrefs.GetString( "CurrentCityType" );
        string cityID = PlayerPrefs.GetString( "CurrentCityID" );
        string stage = PlayerPrefs.GetString( "CurrentStage" );
        string grandPrixID;
        // The Grand Prix ID key is read only in GrandPrix mode; every other mode reads the
        // friend-battle key.
        if( mode.Equals( "GrandPrix" ) ) {
            grandPrixID = PlayerPrefs.GetString( "CurrentGrandPrixID" );

        } else {
            grandPrixID = PlayerPrefs.GetString( "CurrentFriendBattleID" );
        }
        string courseName = string.Empty;
        string themeName = string.Empty;
        string stageObjectNum = stage;
        if( mode.CompareTo( "WorldTour" ) == 0 ) {
            // int.Parse throws if the stored city ID is empty or not a number.
            WorldTourData worldTourData = Status.GetWorldTourData( cityType, int.Parse( cityID ) );
            courseName = worldTourData.worldTourName;
            if( cityType.CompareTo( "Extra" ) == 0 ) {
                // Extra cities give each stage its own theme, chosen from the one-based stage
                // number: stage "2" uses stageName[1].
                themeName = worldTourData.stageName[int.Parse( stage )-1];
            } else {
                themeName = courseName;
            }

        } else if( mode.CompareTo( "GrandPrix" ) == 0 || mode.CompareTo( "FriendBattle" ) == 0 ) {
            // Grand Prix and friend battles read the course and theme from the race data; an empty
            // object number makes the path end in "Objects/".
            GrandPrixData grandPrixData = Status.GetGrandPrixData( int.Parse( grandPrixID ) );
            courseName = grandPrixData.courseName;
            themeName = grandPrixData.themeName;
            stageObjectNum = string.Empty; //--初期値のUNIOを入れるのはやめた
        } else if( mode.CompareTo( "Special" ) == 0 ) {
            // The Special stage always uses the "Capsule" theme. The WorldTour game mode keeps the
            // stage number on the Capsule course, and any other mode uses the GrandPrixCAP course
            // with no number.
            if( gameMode.CompareTo( "WorldTour" ) == 0 ) {
                courseName = "Capsule";
                themeName = courseName;
            } else {
                courseName = "GrandPrixCAP";
                stageObjectNum = string.Empty;//--UNIOのカプセルを使用
                themeName = "Capsule";
            }
        }
        
        // For a WorldTour course named X and stage "2" this gives stagePath
        // "Prefabs/Courses/Stages/X/Package/Objects2/"; callers add an object name such as
        // "StageCommon". A mode not listed above leaves both names empty, which gives
        // "Prefabs/Courses/Stages//...".
        Hashtable paths = new Hashtable();
        paths["stagePath"] = "Prefabs/Courses/Stages/" + courseName + "/Package/Objects" + stageObjectNum + "/"; 
        paths["themePath"] = "Prefabs/Courses/Stages/" + themeName + "/Theme/Theme";
        
        return paths;
    }
    
    /// <summary>
    /// Starts menu music again after a game stopped it, without restarting a track that is already
    /// playing.
    /// </summary>
    private void ResumeMenuBGM() {
        if (!bgmPlayer.IsPlaying()) {
            bgmPlayer.PlayBGM();
        }
    }
    
    // 広告　
    public void OpenAdMob( string sceneName, string agdxId, int gravityAdMob, int gravityiAd ) {
            //スーパーターボとスペシャルステージではAdMobを表示しない
        if (!Status.isSuperTurbo && !Status.isSpecialStage) {
            // The advertisement object is made once and reused; later calls only open it again for
            // the new scene. It is a child of this object, so it is destroyed with it.
            if (admob_ == null) {
                admob_ = Instantiate( Resources.Load( "Prefabs/advertisements/AdMob" ) as GameObject ) as GameObject;
                admob_.transform.parent = base.gameObject.transform;
                admob_.name = "AdMob";
                AdMob info = admob_.GetComponent( "AdMob" ) as AdMob;
                info.Open(sceneName);
            } else {
                AdMob info = admob_.GetComponent( "AdMob" ) as AdMob;
                info.Open(sceneName);
            }
        }
    }
    
    /// <summary>
    /// Destroys this object's instance if there is one; if not, the static close is still called,
    /// so a banner opened somewhere else is also removed.
    /// </summary>
    public void CloseAdMob() {
        if (admob_ != null) {
            AdMob info = admob_.GetComponent( "AdMob" ) as AdMob;
            info.Close();
            Destroy(admob_);
            admob_ = null;
        } else {
            AdMob.BannerClose();
        }
    }
    
    // 広告　インタースティシャル 
    public void OpenAdMobInterstitial( string sceneName, int gravityAdMob, int gravityiAd ) {
        // The result-screen flag is set before the Super Turbo and Special stage check, so it is
        // recorded even when no advertisement is shown.
        if (sceneName.Equals("result")){ //インタースティシャルがリザルトで表示させるかのチェック
            isOpenAdMobInterstitial = true;
        }
            //スーパーターボとスペシャルステージではAdMobを表示しない
        if (!Status.isSuperTurbo && !Status.isSpecialStage) {
            // Kept in its own field under its own name, so the interstitial and the banner can
            // exist at the same time and close separately.
            if (interstitialadmob_ == null) {
                interstitialadmob_ = Instantiate( Resources.Load( "Prefabs/advertisements/AdMob" ) as GameObject ) as GameObject;
                interstitialadmob_.transform.parent = base.gameObject.transform;
                interstitialadmob_.name = "AdMobisInterstitial";
                AdMob info = interstitialadmob_.GetComponent( "AdMob" ) as AdMob;
                info.OpenInstitial(sceneName);
            } else {
                AdMob info = interstitialadmob_.GetComponent( "AdMob" ) as AdMob;
                info.OpenInstitial(sceneName);
            }
        }
        
    }
    
    // 広告　キャプチャ
    public void OpenCapture( string agdxId, int gravityAdMob, int gravityiAd ) {
        // Unlike the banner and interstitial, this opens with no Super Turbo or Special stage
        // check.
        if (capture_ == null) {
            capture_ = Instantiate( Resources.Load( "Prefabs/advertisements/AdMob" ) as GameObject ) as GameObject;
            capture_.transform.parent = base.gameObject.transform;
            capture_.name = "AdMob";
            AdMob info = capture_.GetComponent( "AdMob" ) as AdMob;
            info.OpenCapture();
        } else {
            AdMob info = capture_.GetComponent( "AdMob" ) as AdMob;
            info.OpenCapture();
        }
    }
    
    
    /// <summary>
    /// Works like CloseAdMob: it destroys this object's instance if there is one and otherwise
    /// calls the static capture close.
    /// </summary>
    public void CloseCapture() {
        if (capture_ != null) {
            AdMob info = capture_.GetComponent( "AdMob" ) as AdMob;
            info.CloseCapture();
            Destroy(capture_);
            capture_ = null;
        } else {
            AdMob.CaptureClose();
        }
    }
    
    // 広告　banner房
    public void OpenHouseAdIcon( string number, string agdxId, int gravityAdMob, int gravityiAd ) {
        //--房広告は消えたので何もしない
    }
    
    /// <summary>
    /// Still called by many scene cases, but has no effect.
    /// </summary>
    public void CloseHouseAdIcon() {
        //--房広告は消えたので何もしない
    }
    
    
    public void OpenMetapsPlugin( string sceneName ) {
            //スーパーターボとスペシャルステージではAdMobを表示しない
        if (!Status.isSuperTurbo && !Status.isSpecialStage) {
            // Shares the Super Turbo and Special stage check with the banner.
            if (metapsexchanger_ == null) {
                metapsexchanger_ = Instantiate( Resources.Load( "Prefabs/advertisements/AdMob" ) as GameObject ) as GameObject;
                metapsexchanger_.transform.parent = base.gameObject.transform;
                metapsexchanger_.name = "AdMob";
                AdMob info = metapsexchanger_.GetComponent( "AdMob" ) as AdMob;
                info.OpenMetapsPlugin(sceneName);
            } else {
                AdMob info = metapsexchanger_.GetComponent( "AdMob" ) as AdMob;
                info.OpenMetapsPlugin(sceneName);
            }
        }
    }
    
    /// <summary>
    /// Both branches call the static close, so the plugin is closed even when this object never
    /// opened it; the branch only decides whether an instance is also destroyed.
    /// </summary>
    public void CloseMetapsPlugin() {
        if (metapsexchanger_ != null) {
            AdMob.CloseMetapsPlugin();
            Destroy(metapsexchanger_);
            metapsexchanger_ = null;
        } else {
            AdMob.CloseMetapsPlugin();
        }
    }
    
}
