/*
 * Confirms a course before play. For one CourseInfo it shows the tour title, the course number,
 * the stage title image and the earned coins. On Start it writes the selection into MainGame
 * statics and the save data, loads the course bundle and starts the game scene. Awake must run
 * before Init so the child references exist, and Create instantiates, parents, then initializes.
 * Closing plays the scale tween backwards, and the object is destroyed when that tween finishes.
 */
using System.Collections;
using UnityEngine;

public class PlayConfirmDialog : MonoBehaviour
{
    private const string COURSE_NUMBER_FORMAT = "# {0}-{1}";
    private const string COLLABO_NUMBER_FORMAT = "$ - {0}";
    private const int IDX_HOPPING = 0;
    private const int IDX_HANDLE = 1;
    private const int IDX_TANK = 3;
    private const int IDX_WRIGHT_BRO = 2;
    private const int ITEM_BUTTON_NUM = 4;

    [SerializeField]
    private TweenScale Tweener;

    [SerializeField]
    private UIButton _startButton;
    [SerializeField]
    private UIButton _closeButton;

    private UISprite _tourTitle;
    private UITexture _stageTitleTex;
    private UILabel _courseNumLabel;

    private CourseInfo _courseInfo;

    /// <summary>
    /// Set only by Close, so the tween-finished handler can tell the closing tween apart from the
    /// opening one.
    /// </summary>
    private bool _closeTrigger = false;
    private bool _isItemTutorial = false;

    /// <summary>
    /// Holds one slot per coin a course can award, and Awake fills them from the children Coin1 to
    /// Coin3.
    /// </summary>
    private GameObject[] _coinObjs = new GameObject[3];

    private void Awake()
    {
        _tourTitle = Helper.FindChildComponent<UISprite>(gameObject, "TourTitle");
        _stageTitleTex = Helper.FindChildComponent<UITexture>(gameObject, "StageTitle");
        _courseNumLabel = Helper.FindChildComponent<UILabel>(gameObject, "CourseNumLabel");
        for (int i = 0; i < _coinObjs.Length; ++i)
        {
            _coinObjs[i] = Helper.FindChild(gameObject, string.Format("Coin{0}", i + 1));
        }
    }

    public static PlayConfirmDialog Create(CourseInfo courseInfo, GameObject parent = null)
    {
        var prefab = AppManager.IsPortrait() ? "Prefabs/Common/PlayConfirmDialog" : "Prefabs/Common/PlayConfirmDialog_Landscape";
        var dialog = Helper.Instantiate<PlayConfirmDialog>(prefab);
        Helper.SetParent(dialog.gameObject, parent ?? AppManager.CurrentSceneObject);
        dialog.Init(courseInfo);
        return dialog;
    }

    private void Init(CourseInfo courseInfo)
    {
        _courseInfo = courseInfo;
        var info = DataManager.GetStageInfo(courseInfo.Series, courseInfo.Stage);
        // Add-on stages use a fixed-size collaboration sprite and show only the course, for
        // example "$ - 2". Other stages pick the sprite by series and show stage and course, so
        // stage 3 course 2 gives "# 3-2".
        if (info.IsAddOn())
        {
            _tourTitle.spriteName = "title_colabostage";
            _tourTitle.width = 325;
            _tourTitle.height = 50;
            _courseNumLabel.text = string.Format(COLLABO_NUMBER_FORMAT, _courseInfo.Course);
        }
        else
        {
            _tourTitle.spriteName = string.Format("title_dx{0}", _courseInfo.Series);
            _tourTitle.MakePixelPerfect();
            _courseNumLabel.text = string.Format(COURSE_NUMBER_FORMAT, _courseInfo.Stage, _courseInfo.Course);
        }
        // The stage title image comes from an asset bundle, so the coroutine sets it later while
        // the rest of the dialog is ready now.
        StartCoroutine(SetStageTitle());
        UpdateState();
    }

    private IEnumerator SetStageTitle()
    {
        var loader = new UIBundleLoader(DataManager.GetStageInfo(_courseInfo.Series, _courseInfo.Stage));
        while (!loader.IsDone)
        {
            yield return null;
        }
        // The title is also kept in MainGame.stageTitleSource, a static that outlives this dialog.
        MainGame.stageTitleSource = loader.Bundle.Title;
        _stageTitleTex.mainTexture = loader.Bundle.Title;
        _stageTitleTex.MakePixelPerfect();
    }

    private void UpdateState()
    {
        var count = DataManager.SaveData.GetTitle(_courseInfo.Series).GetCourseCoinCount(_courseInfo.Stage, _courseInfo.Course);
        for (int i = 0; i < _coinObjs.Length; ++i)
        {
            var sprite = _coinObjs[i].GetComponent<UISprite>();
            // Coins below the saved count are lit, so a count of 2 lights Coin1 and Coin2 and
            // greys Coin3.
            sprite.spriteName = count > i ? "icon_resultcoin" : "icon_resultcoin_g";
        }

        if (AppManager.IsPortrait())
        {
            gameObject.transform.localPosition = new Vector3(0, -140);
        }
    }

    private IEnumerator ToPlayScene()
    {
        // MainGame statics carry the chosen course into the game scene, and the special-stage
        // flags below are set from fixed series and stage pairs.
        MainGame.IsGrandPrix = false;
        MainGame.series = _courseInfo.Series;
        MainGame.IsBoss = _courseInfo.IsBoss;
        MainGame.thisTheme = _courseInfo.Theme; 

        MainGame.stageNo = _courseInfo.Stage;
        MainGame.courseNo = _courseInfo.Course;
        MainGame.IsCapsule = _courseInfo.Series == 1 && _courseInfo.Stage == 24;
        MainGame.IsRider = _courseInfo.Series == 2 && _courseInfo.Stage == 21;
        MainGame.IsCrayon = _courseInfo.Series == 2 && _courseInfo.Stage == 22;
        MainGame.IsTatsujin = _courseInfo.Series == 2 && _courseInfo.Stage == 23;
        MainGame.IsQ = _courseInfo.Series == 3 && _courseInfo.Stage == 17;
        MainGame.IsMoon = _courseInfo.Series == 3 && _courseInfo.Stage == 20;

        var stageInfo = DataManager.GetStageInfo(MainGame.series, MainGame.stageNo);
        var savedata = DataManager.SaveData.GetTitle(MainGame.series);
        if (stageInfo.IsAddOn())
        {
            savedata.LastSelectSpecialStage = MainGame.stageNo;
        }
        else
        {
            DataManager.SaveData.LastPlaySeries = MainGame.series;
            savedata.LastSelectStage = MainGame.stageNo;
        }
        // Course choices are stored per stage at index stageNo - 1, so stage 1 uses slot 0.
        savedata.LastSelectCourse[MainGame.stageNo - 1] = MainGame.courseNo;

        if (!stageInfo.IsAddOn())
        {
            // The tour comes from series and stage. In series 1, stages below 11 give tour 1, 11
            // to 17 give tour 4, and higher stages give tour 5. In series 2, stages below 13 give
            // 2 and the rest give 6. In series 3, stages below 11 give 3 and the rest give 7. Any
            // other series leaves LastSelectTour as it was.
            if (MainGame.series == 1 && MainGame.stageNo < 11)
            {
                DataManager.SaveData.LastSelectTour = 1;
            }
            else if (MainGame.series == 1 && MainGame.stageNo < 18)
            {
                DataManager.SaveData.LastSelectTour = 4;
            }
            else if (MainGame.series == 1)
            {
                DataManager.SaveData.LastSelectTour = 5;
            }
            else if (MainGame.series == 2 && MainGame.stageNo < 13)
            {
                DataManager.SaveData.LastSelectTour = 2;
            }
            else if (MainGame.series == 2)
            {
                DataManager.SaveData.LastSelectTour = 6;
            }
            else if (MainGame.series == 3 && MainGame.stageNo  < 11)
            {
                DataManager.SaveData.LastSelectTour = 3;
            }
            else if (MainGame.series == 3)
            {
                DataManager.SaveData.LastSelectTour = 7;
            }

            // The per-tour arrays are indexed by tour - 1, so tour 4 writes slot 3.
            DataManager.SaveData.PlayStageWithTour[DataManager.SaveData.LastSelectTour - 1] = MainGame.stageNo;
            DataManager.SaveData.PlayCourseWithTour[DataManager.SaveData.LastSelectTour - 1] = MainGame.courseNo;
        }
        Debug.Log("IsRider -> " + MainGame.IsRider + ", IsCrayon -> " + MainGame.IsCrayon + ", IsTatsujin -> " + MainGame.IsTatsujin + ", IsQ -> " + MainGame.IsQ);
        Debug.Log("Save LastPlayCourse -> " + savedata.TitleName + " " + savedata.LastSelectStage + "-" + savedata.LastSelectCourse[MainGame.stageNo - 1]);

        var loader = new CourseBundleLoader(stageInfo);
        while (!loader.IsDone)
        {
            yield return null;
        }
        // On a load failure an error dialog is shown and the scene does not change, but the
        // selection saved above stays written.
        if (loader.Error != null)
        {
            CommonDialog.CreateConfirm("ＯＫ", "コースデータの読み込みに失敗しました。\n通信状況のよいところで\n再度おためしください。", null);
            yield break;
        }
        // Courses are 1-based, so Course 1 takes the bundle's first course.
        MainGame.thisCourseData = loader.Bundle.Course[_courseInfo.Course - 1];
        // Starting a course from the main game scene itself is passed on as a retry.
        bool isRetry = AppManager.CurrentSceneName == SceneName.SceneMainGame.ToString();
        AppManager.StartGameScene(isRetry);
    }

    private void Close()
    {
        _closeTrigger = true;
        Tweener.PlayReverse();
    }
	
    public void OnCloseClick_FromNGUI()
    {
        AudioManager.SeOut(SeDataIndex.SE_CANCEL);
        Close();
    }

    public void OnBikeSelectClick_FromNGUI()
    {
        AudioManager.SeOut(SeDataIndex.SE_COURSE_KETTEI);
		BikeSelectDialog.CreateDialog();
	}
	
	public void OnStartClick_FromNGUI()
    {
        AudioManager.SeOut(SeDataIndex.SE_COURSE_KETTEI);
        StartCoroutine(ToPlayScene());
        AdfurikunController.PrepareAd();
	}

    public void OnTweenFinish_FromNGUI()
    {
        // The opening tween also ends here, so the dialog is destroyed only after Close has set
        // the flag.
        if (_closeTrigger) 
        {
            Tweener.ResetToBeginning();
            GameObject.DestroyImmediate(gameObject);
        }
    }
}
