/*
 * Drives one course-select button. Init stores the series, stage and course the button stands for,
 * and SetButtonEnabled greys the button out and blocks input while it is locked. A click asks for
 * confirmation first; on confirm, ToPlayScene copies the course data into MainGame's static fields
 * and starts the game scene. Awake must have cached the sprite, button and collider before
 * SetButtonEnabled is called.
 */
using UnityEngine;

public class CourseButton : MonoBehaviour
{
    #region [Definitions] ////////////////////////////////////////
    public static Color COLOR_UNLOCK = new Color(1.0f, 1.0f, 1.0f, 1.0f);
    public static Color COLOR_LOCK = new Color(0.75f, 0.75f, 0.75f, 1.0f);
    #endregion

    #region [Fields] /////////////////////////////////////////////
    private UISprite _sprite;
    private UIButton _button;
    private BoxCollider _collider;

    private int _series;
    private int _stage;
    private int _course;
    /// <summary>
    /// Starts true to match a freshly placed button, so a first SetButtonEnabled(true) changes
    /// nothing and the sprite keeps its prefab colour.
    /// </summary>
    private bool _isEnabled = true;
    #endregion

    #region [Unity Execution Events] /////////////////////////////
    private void Awake()
    {
        _sprite = gameObject.GetComponent<UISprite>();
        _button = gameObject.GetComponent<UIButton>();
        _collider = gameObject.GetComponent<BoxCollider>();
    }
    #endregion

    #region [Public Methods] /////////////////////////////////////
    public void Init(int series, int stage, int course)
    {
        _series = series;
        _stage = stage;
        _course = course;
    }

    public void SetButtonEnabled(bool isEnabled)
    {
        // Only a real change touches the components. The locked colour is a 75% grey tint, and
        // disabling the collider stops clicks from reaching OnClick_FromNGUI.
        if (_isEnabled != isEnabled)
        {
            _sprite.color = isEnabled ? COLOR_UNLOCK : COLOR_LOCK;
            _button.enabled = isEnabled;
            _collider.enabled = isEnabled;
            _isEnabled = isEnabled;
        }
    }
    #endregion

    #region [UI Event Receiver] //////////////////////////////////
    public void OnClick_FromNGUI()
    {
        AudioManager.SeOut(SeDataIndex.SE_KETTEI);

        StageInfo stageInfo = DataManager.GetStageInfo(_series, _stage);
        // The message joins the stage's display name and the course number, e.g. display name
        // "Stage A" with course 3 gives "Stage A - 3". ToPlayScene runs only if the player
        // confirms.
        CommonDialog.CreateConfirm("プレイ", (stageInfo.DisplayName + " - " + _course), ToPlayScene, true, false);
    }

    private void ToPlayScene()
    {
        CourseInfo courseInfo = DataManager.GetCourseInfo(_series, _stage, _course);
        MainGame.IsGrandPrix = false;
        MainGame.series = courseInfo.Series;
        MainGame.IsBoss = courseInfo.IsBoss;
        MainGame.thisTheme = courseInfo.Theme;
        MainGame.stageNo = courseInfo.Stage;
        MainGame.courseNo = courseInfo.Course;

        // The file name is built from this button's own stage and course. A failed load leaves
        // thisCourseData null, which the log reports, and the game scene is started either way.
        string loadFile = SeltabexCourseSelector.GetCourseFileName(_stage, _course, false);
        MainGame.thisCourseData = Resources.Load<TextAsset>(loadFile);
        Debug.Log("LoadFileName: " + loadFile + (MainGame.thisCourseData == null ? " is null." : string.Empty));

        AppManager.StartGameScene(false);
    }
    #endregion
}
