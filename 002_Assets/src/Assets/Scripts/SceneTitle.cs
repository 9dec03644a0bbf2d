/*
 * Runs the title screen. Awake loads the DX1Succession data and removes the CollaboBanner child
 * unless flag "Q" is set. The Start coroutine waits for the database, picks a background theme,
 * loads its bundle and applies it, shows one matching Playgie message, applies the Q collaboration
 * unlocks, and may swap the banner texture. Only then does it set _isInitialized, hide the
 * transaction overlay and start the title BGM. After that, Update scrolls the background every
 * frame. The start button turns the last selected tour into MainGame values before opening the
 * tour map.
 */
using System.Collections;
using UnityEngine;
using Playgie;

public class SceneTitle : SceneBase
{

    [SerializeField]
    private bool _fixedTheme;

    [SerializeField]
    private GameObject _titleUI;

    [SerializeField]
    private Camera _bgCamera;

    [SerializeField]
    private BgAnimation _bgAnimation;

    [SerializeField]
    private SeltabexTheme _seltabexTheme;

    [SerializeField]
    private int _themeID = 1;

    private string _bannerName = string.Empty;

    public Texture norvoriaTexture;

    /// <summary>
    /// Awake replaces this with a rectangle inset 16 pixels on each side, and OnGUI lays out its
    /// debug buttons inside that area.
    /// </summary>
    private Rect _screenRect = new Rect(0,0,Screen.width,Screen.height);

    /// <summary>
    /// Stays false until Start has finished loading, so Update does not scroll the background
    /// before a theme is applied.
    /// </summary>
    private bool _isInitialized = false;
    /// <summary>
    /// Grows by 10 per frame, so the scroll speed follows the frame rate: at 60 fps that is 600
    /// units per second.
    /// </summary>
    private float _scrollX = 0;

    private void Awake()
    {
        _screenRect = new Rect( 16,16, Screen.width-32, Screen.height-32 );  // レティーナわずらわしい
        DX1Succession.Load();

        if (!DataManager.GetFlagChecker("Q"))
        {
            GameObject go = Helper.FindChild(this.gameObject, "CollaboBanner", true);
            Destroy(go);
        }
    }

    private IEnumerator Start()
    {
        // The UI stays hidden through the database wait and the screen capture, so the captured
        // texture does not contain the title UI.
        _titleUI.SetActive(false); 
        yield return StartCoroutine(DataManager.WaitForReadyDatabase());

        Texture2D capture = null;

        Helper.CaptureScreen(this, out capture);
        _titleUI.SetActive(true);

        ThemeInfo bgTheme = null;

        // A fixed _themeID is honoured only when debug mode is on; otherwise a showable theme is
        // chosen, and _themeID is overwritten so that SetBG uses the chosen id.
        if (DataManager.IsDebug && _fixedTheme)
        {
            bgTheme = DataManager.GetThemeInfo(_themeID);
        }
        else
        {
            bgTheme = DataManager.GetShowableTheme();
        }

        if (bgTheme != null)
        {
            _themeID = bgTheme.Id;
        }

        Debug.Log("Selected theme -> " + (bgTheme != null ? bgTheme.Name : "Null!!") );

        if (bgTheme != null)
        {
            var loader = new ThemeBundleLoader(bgTheme);

            // Polls once per frame until the bundle load reports it is done.
            while (!loader.IsDone)
            {
                // wait...
                yield return null;
            }

            // On a load error no theme is applied, but the Playgie message, collaboration checks
            // and banner swap below still run.
            if ( loader.Error != null )
            {
                // error!
            }
            else
            {
                _seltabexTheme.GetThemeNameFromBundle(loader.Bundle);
                // Gives an orthographic size of 627.2 in portrait (640 * 0.98) and 313.6 in
                // landscape (320 * 0.98).
                _bgCamera.orthographicSize = (AppManager.IsPortrait() ? 640 : 320) * 0.98f;
                _bgAnimation.SetBG(_themeID, false);
            }
            
            //playgie
            if (PlaygieController.isLoggedinMember())
            {
                // Shows at most one dialog: the first message whose Playgie id belongs to the
                // logged-in member.
                foreach (var m in DataManager.MessageToPlaygieIdList)
                {
                    if (PlaygieController.checkPlaygieIdIsMine(m.PlaygieId))
                    {
                        CommonDialog.CreateConfirm("OK", "ID:" + m.PlaygieId + "\n" + m.Message, null);
                        break;
                    }
                }
            }

            checkQCollabo();

            bool isNorvoriaAvailable = DataManager.GetDxGatya("Norvoria");

            if ( isNorvoriaAvailable )
            {
                // Looks the banner up by name across the scene and changes its texture only if it
                // is still found.
                var bannerObject = GameObject.Find( "CollaboBanner" );
                if ( bannerObject != null )
                {
                    var bannerSprite = bannerObject.GetComponent<UITexture>();
                    bannerSprite.mainTexture = norvoriaTexture;
                }
            }
        }

        // Marks the scene initialized only after the current frame has been rendered.
        yield return new WaitForEndOfFrame();
        _isInitialized = true;   
        TransactionManager.Hide();

        //背景変わる前に次のBGMに切り替える
        if (DataManager.SaveData.SetBgmButtonEnable == true)
        {
            AudioManager.SetBgmEnabled(true);
        }
        AudioManager.DirectBgmOut(2, BgmDataIndex.TITLE, 0);    
        yield break;
    }

    private void Update()
    {
        if (_isInitialized)
        {
            _bgAnimation.MoveBG(_scrollX, 0, 0);
            _scrollX += 10;
        }
    }

    private void OnGUI()
    {
        if (DataManager.IsDebug)
        {

            GUILayout.BeginArea(_screenRect);
   
            string text = "OpenAllCourse: " + DataManager.IsAllOpen;
            if (GUILayout.Button(text, GUILayout.Width(256), GUILayout.Height(128)))
            {
                DataManager.IsAllOpen = !DataManager.IsAllOpen;
            }

            text = "DebugPurchase: " + PurchaseManager.DebugPurchase;
            if (GUILayout.Button(text, GUILayout.Width(256), GUILayout.Height(128)))
            {
                PurchaseManager.DebugPurchase = !PurchaseManager.DebugPurchase;
            }

            text = "ClearAllDownloadResource";
            if (GUILayout.Button(text, GUILayout.Width(256), GUILayout.Height(128)))
            {
                Caching.CleanCache();
            }

            GUILayout.EndArea();
        }
    }

    public void OnStartClick_FromNGUI()
    {
        AudioManager.SeOut(SeDataIndex.SE_KETTEI);

        // Tours 1, 4 and 5 map to series 1, tours 2 and 6 to series 2, and tours 3 and 7 to series
        // 3. Any other value leaves MainGame.series unchanged.
        switch (DataManager.SaveData.LastSelectTour)
        {
            case 1: 
            case 4:
            case 5: // DX1 or Extra or Parallel
            {
                MainGame.series = 1;
                break;
            }

            case 2:
            case 6:
            {
                MainGame.series = 2;
                break;
            }

            case 3:
            case 7:
            {
                MainGame.series = 3;
                break;
            }
        }

        // Both arrays are indexed by tour minus one, so LastSelectTour must be at least 1. For
        // example, tour 5 reads index 4.
        MainGame.stageNo = DataManager.SaveData.PlayStageWithTour[DataManager.SaveData.LastSelectTour - 1];
        MainGame.courseNo = DataManager.SaveData.PlayCourseWithTour[DataManager.SaveData.LastSelectTour - 1];

        // SceneTourMap's Start keeps the stageNo and courseNo set here, but on its normal path it
        // resets series from LastPlaySeries.
        AppManager.ShowScene(SceneName.SceneTourMap);
    }

    public void OnBannerClick_FromNGUI()
    {
        AppManager.ShowScene(SceneName.SceneGatya);

    }

    // Qコラボ用 start
    public static void checkQCollabo()
    {
        // Each unlock is applied once, guarded by its save flag, and saved right away. The first
        // unlock also opens DX3 stage 17. The method is static, so it needs no title scene
        // instance.
        if (!DataManager.SaveData.Q1_Unlocked && DeepLinkManager.existFile(DeepLinkManager.Q_COLLABO_UNLOCK_1))
        {
            DataManager.SaveData.Q1_Unlocked = true;
            DataManager.SaveData.DX3.UnlockStage(17);  // 開放
            DataManager.Save();
        }
        if (!DataManager.SaveData.Q2_Unlocked && DeepLinkManager.existFile(DeepLinkManager.Q_COLLABO_UNLOCK_2))
        {
            DataManager.SaveData.Q2_Unlocked = true;
            DataManager.Save();
        }
    }
    // Qコラボ用 end

    private void OnEnable()
    {
        // Rewrites the version label from Application.version every time the object is enabled.
        Helper.FindChildComponent<UILabel>(this.gameObject, "VersionLabel", true).text = "Ver." + Application.version;
        
        ADGController.hide("all");
        SeltabexGoogleAnalytics.SendScreen("/title");
    }

    private void OnDisable()
    {

    }
}
