/*
 * A debug menu drawn with immediate-mode GUI, used to pick a play mode, series, stage, course and
 * ride item and then start the game scene. The current screen is held in the ViewMethod delegate,
 * which OnGUI calls every frame; buttons inside each view reassign it to move between screens. The
 * Tour path runs scene select, series select, stage select, course select, course detail and then
 * ToPlayMode; the Grandprix path runs skin select and then ToPlayMode. Choices are written into
 * MainGame's static fields along the way. Start also fills the per-series stage lists once
 * DataManager's database is ready.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class SceneDebugBoot : SceneBase
{
    /// <summary>
    /// Area given to GUILayout.BeginArea; built from the screen size in Start and rebuilt when the
    /// orientation button is pressed.
    /// </summary>
    protected Rect ScreenRect { get; set; }
    /// <summary>
    /// One scroll offset is shared by every view, so a scroll position carries over when the screen
    /// changes.
    /// </summary>
    protected Vector2 ScrollPos { get; set; }

    /// <summary>
    /// The view drawn on each OnGUI call; assigning another method switches screens from the next
    /// call on.
    /// </summary>
    private GUIView ViewMethod { get; set; }
    /// <summary>
    /// Stage number mirrored into MainGame.stageNo; also used for the save-data coin lookup, the
    /// course info lookup and the course file name.
    /// </summary>
    private int SelectedStage { get; set; }
    private int SelectedCourse { get; set; }
    /// <summary>
    /// Theme id picked in the Grand Prix skin list; stays 0 from Start if nothing is picked.
    /// </summary>
    private int SelectSkin { get; set; }
    /// <summary>
    /// Index into the item grid in ViewCourseDetail: 0 selects no item and 1 to 4 each set one
    /// MainGame item flag.
    /// </summary>
    private int SelectItem { get; set; }
    private StageInfo SelectedStageInfo { get; set; }
    private CourseInfo SelectedCourseInfo { get; set; }
    private ThemeInfo SelectedSkinInfo { get; set; }
    /// <summary>
    /// Stage lists for series 1, 2 and 3, filled in Start once the database is ready;
    /// ViewStageSelect picks one by MainGame.series.
    /// </summary>
    private List<StageInfo> DX1StageList { get; set; }
    private List<StageInfo> DX2StageList { get; set; }
    private List<StageInfo> DX3StageList { get; set; }

    
    public SceneDebugBoot() {
    }


    private delegate void GUIView();


    /// <summary>
    /// Runs as a coroutine, so the first view is chosen at once while the stage lists are filled
    /// only after the database wait.
    /// </summary>
    IEnumerator Start()
    {
        this.ScreenRect = new Rect(0, 0, Screen.width, Screen.height);
        SelectSkin = 0;

        // Cleared on every entry; only the Grand Prix Play button sets it again.
        MainGame.GranpriModeSelectSkin = -1;

        Debug.Log("PrevScene: " + AppManager.PrevSceneName);

        // On return from the game, the menu resumes at course select for the stage just played;
        // otherwise it starts at the top menu with stage 1.
        if (AppManager.PrevSceneName == SceneName.SceneMainGame.ToString())
        {
            SelectedStage = MainGame.stageNo;
            SelectedStageInfo = DataManager.GetStageInfo(MainGame.stageNo);
            this.ViewMethod = ViewCourseSelect;
        }
        else
        {
            SelectedStage = 1;
            MainGame.stageNo = SelectedStage;
            this.ViewMethod = ViewSceneSelect;
        }

        while (!DataManager.IsReadyDatabase) yield return 0;

        // Reached only after the wait loop above sees IsReadyDatabase.
        DX1StageList = DataManager.GetSeriesStageInfo(1);
        DX2StageList = DataManager.GetSeriesStageInfo(2);
        DX3StageList = DataManager.GetSeriesStageInfo(3);

        TransactionManager.Hide();
    }


    void Update()
    {
    }


    /// <summary>
    /// The skin tweaks are applied to GUI.skin on every call, before any layout is drawn.
    /// </summary>
    void OnGUI()
    {
        GUI.skin.name = "List Item";
        GUI.skin.label.fontSize = 20;
        GUI.skin.button.fontSize = 24;
        GUI.skin.toggle.fontSize = 24;
        GUI.skin.toggle.border = new RectOffset(32, 0, 0, 0);
        GUI.skin.toggle.contentOffset = new Vector2(8, 0);

        GUILayout.BeginArea(this.ScreenRect);

        GUILayout.BeginVertical();
        {
            // Flexible space above and below centres the current view and the orientation button
            // vertically.
            GUILayout.FlexibleSpace();

            this.ViewMethod();

            ViewPartsOrientationButton();

            GUILayout.FlexibleSpace();
        }
        GUILayout.EndVertical();

        GUILayout.EndArea();
    }


    /// <summary>
    /// Both branches call the same ChangeOrientation and differ only in the log text.
    /// </summary>
    void ViewPartsOrientationButton()
    {
        if (GUILayout.Button(Screen.orientation.ToString(), GUILayout.Width(150), GUILayout.Height(50)))
        {
            if (Screen.orientation == ScreenOrientation.Portrait)
            {
                AppManager.ChangeOrientation();
                Debug.Log("to Landscape");
            }
            else
            {
                AppManager.ChangeOrientation();
                Debug.Log("to Portrait");
            }

            // Width and height are taken swapped from the current Screen values, so the layout
            // area matches the new orientation.
            this.ScreenRect = new Rect(0, 0, Screen.height, Screen.width);
        }
    }


    /// <summary>
    /// Cycles the bottom mask through 0.125, 0.2 and 0.3, setting PortraitGameViewport to one minus
    /// the new rate (0.875, 0.8, 0.7). If ViewportRate holds any other value, the label stays empty
    /// and a click changes nothing.
    /// </summary>
    void ViewPartsTaurusModeButton()
    {
        string msg = string.Empty;
        if (SeltabexCourseSelector.ViewportRate == "0.125")
        {
            msg = "BottomMask: 12.5%";
        }
        else if (SeltabexCourseSelector.ViewportRate == "0.2")
        {
            msg = "BottomMask: 20.0%";
        }
        else if (SeltabexCourseSelector.ViewportRate == "0.3")
        {
            msg = "BottomMask: 30.0%";
        }

        if (GUILayout.Button(msg, GUILayout.Width(300), GUILayout.Height(50)))
        {
            if (SeltabexCourseSelector.ViewportRate == "0.125")
            {
                SeltabexCourseSelector.ViewportRate = "0.2";
                AppConst.PortraitGameViewport = 0.8f;
            }
            else if (SeltabexCourseSelector.ViewportRate == "0.2")
            {
                SeltabexCourseSelector.ViewportRate = "0.3";
                AppConst.PortraitGameViewport = 0.7f;
            }
            else if (SeltabexCourseSelector.ViewportRate == "0.3")
            {
                SeltabexCourseSelector.ViewportRate = "0.125";
                AppConst.PortraitGameViewport = 0.875f;
            }
        }
    }

    void ViewPartsAddLifeButton()
    {
        if (GUILayout.Button("Fill Life", GUILayout.Width(150), GUILayout.Height(50)))
        {
            // LifeManager.FillLife is passed as the callback to StartPlusAnim.
            SeltabexStockButton.StartPlusAnim(LifeManager.FillLife, null);
        }
    }


    void ViewSceneSelect()
    {
        if (GUILayout.Button("Succession", GUILayout.Width(120), GUILayout.Height(50)))
        {
        }

        GUILayout.BeginHorizontal();
        {
            GUILayout.FlexibleSpace();

            ScrollPos = GUILayout.BeginScrollView(ScrollPos);
            if (GUILayout.Button("Tour", GUILayout.Width(150), GUILayout.Height(150)))
            {
                // Tour continues to the series list; Grandprix continues to the skin list.
                ViewMethod = ViewSeriesSelect;
            }
            if (GUILayout.Button("Grandprix", GUILayout.Width(150), GUILayout.Height(150)))
            {
                ViewMethod = ViewSkinSelect;
            }
            if (GUILayout.Button("MapTest", GUILayout.Width(150), GUILayout.Height(150)))
            {
                AppManager.ChangeScene(SceneName.SceneTourMap);
            }
            if (GUILayout.Button("Settings", GUILayout.Width(150), GUILayout.Height(150)))
            {
            }
            GUILayout.EndScrollView();

            GUILayout.FlexibleSpace();
        }
        GUILayout.EndHorizontal();
    }


    void ViewSeriesSelect()
    {
        if (GUILayout.Button("Back", GUILayout.Width(75), GUILayout.Height(50)))
        {
            ViewMethod = ViewSceneSelect;
        }

        GUILayout.BeginHorizontal();
        {
            GUILayout.FlexibleSpace();

            ScrollPos = GUILayout.BeginScrollView(ScrollPos);
            ///////////////////////////
            // StageSelect
            ///////////////////////////
            if (GUILayout.Button("DX1", GUILayout.Width(150), GUILayout.Height(150)))
            {
                // MainGame.series decides which stage list is shown next, and is used later for
                // the save-data and course info lookups.
                MainGame.series = 1;
                ViewMethod = ViewStageSelect;
            }
            if (GUILayout.Button("DX2", GUILayout.Width(150), GUILayout.Height(150)))
            {
                MainGame.series = 2;
                ViewMethod = ViewStageSelect;
            }
            if (GUILayout.Button("DX3", GUILayout.Width(150), GUILayout.Height(150)))
            {
                MainGame.series = 3;
                ViewMethod = ViewStageSelect;
            }
            GUILayout.EndScrollView();

            GUILayout.FlexibleSpace();
        }
        GUILayout.EndHorizontal();
    }


    void ViewSkinSelect()
    {
        if (GUILayout.Button("Back", GUILayout.Width(75), GUILayout.Height(50)))
        {
            ViewMethod = ViewSceneSelect;
        }

        GUILayout.BeginHorizontal();
        {
            GUILayout.FlexibleSpace();

            GUILayout.BeginVertical();
            ScrollPos = GUILayout.BeginScrollView(ScrollPos);
            // One button per entry in ThemeInfoMap; a click only records the choice, and playing
            // needs the Play button below.
            foreach (ThemeInfo info in DataManager.ThemeInfoMap.Values)
            {
                if (GUILayout.Button(info.Name, GUILayout.Width(300), GUILayout.Height(40)))
                {
                    SelectSkin = info.Id;
                    SelectedSkinInfo = info;
                }
            }
            GUILayout.EndScrollView();

            // "Random" is shown until a skin is clicked, and SelectSkin then keeps its value of 0.
            string themeName = "Random";
            if (SelectedSkinInfo != null)
            {
                themeName = SelectedSkinInfo.Name;
            }

            if (GUILayout.Button("Play: " + themeName, GUILayout.Width(300), GUILayout.Height(40)))
            {
                // Marks a Grand Prix run, so ToPlayMode takes the theme from SelectSkin instead of
                // from course info.
                MainGame.IsBoss = false;
                MainGame.IsGrandPrix = true;
                MainGame.GranpriModeSelectSkin = this.SelectSkin;

                ToPlayMode();
            }
            GUILayout.EndVertical();

            GUILayout.FlexibleSpace();
        }
        GUILayout.EndHorizontal();
    }


    void ViewStageSelect()
    {
        if (GUILayout.Button("Back", GUILayout.Width(75), GUILayout.Height(50)))
        {
            ViewMethod = ViewSeriesSelect;
        }

        GUILayout.BeginHorizontal();
        // This note is shown only for the DX1 series.
        if (MainGame.IsDX1)
        {
            GUILayout.Label("※コースデータは各コースのものですが\nテクスチャは全てパリのものになります");
        }
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        {
            GUILayout.FlexibleSpace();

            GUILayout.BeginVertical();
            ScrollPos = GUILayout.BeginScrollView(ScrollPos);
            {
                List<StageInfo> stageList = null;
                // A series outside 1 to 3 leaves stageList null.
                switch (MainGame.series)
                {
                    case 1:
                        stageList = DX1StageList;
                        break;
                    case 2:
                        stageList = DX2StageList;
                        break;
                    case 3:
                        stageList = DX3StageList;
                        break;
                }

                foreach (StageInfo info in stageList)
                {
                    // Stage entries with Type 2 get no button.
                    if (info.Type == 2)
                    {
                        continue;
                    }

                    // An entry with an empty name falls back to its number, for example Stage 4
                    // gives "Stage - 4".
                    string stageDesc = string.IsNullOrEmpty(info.Name) ? "Stage - " + info.Stage : info.Name;
                    {
                        if (GUILayout.Button(stageDesc, GUILayout.Width(300), GUILayout.Height(50)))
                        {
                            SelectedStage = info.Stage;
                            SelectedStageInfo = info;
                            MainGame.stageNo = SelectedStage;
                            ViewMethod = ViewCourseSelect;
                        }
                    }
                }
            }
            GUILayout.EndScrollView();
            GUILayout.EndVertical();

            GUILayout.FlexibleSpace();
        }
        GUILayout.EndHorizontal();
    }


    void ViewCourseSelect()
    {
        if (GUILayout.Button("Back", GUILayout.Width(75), GUILayout.Height(50)))
        {
            // Back skips the stage list for DX1 and returns to the series list.
            if (MainGame.IsDX1)
            {
                ViewMethod = ViewSeriesSelect;
            }
            else
            {
                ViewMethod = ViewStageSelect;
            }
        }

        GUILayout.BeginHorizontal();
        {
            GUILayout.FlexibleSpace();

            GUILayout.BeginVertical();
            ScrollPos = GUILayout.BeginScrollView(ScrollPos);
            {
                // Course buttons run from 1 to the stage's StageMax.
                int courseMax = SelectedStageInfo.StageMax;
                for (int i = 1; i <= courseMax; i++)
                {
                    ///////////////////////////
                    // スコア読み込み
                    ///////////////////////////
                    int resultScore = DataManager.SaveData.GetTitle(MainGame.series).GetCourseCoinCount(SelectedStage, i);

                    // Three marks, one filled for each coin earned: 2 coins gives "●●○", and any
                    // count of 3 or more gives "●●●".
                    string rank = string.Empty;
                    for (int k = 0; k < 3; ++k)
                    {
                        rank += (resultScore > k) ? "●" : "○";
                    }

                    // For example, stage 3, course 2 with 2 coins gives "3 - 2 ●●○" with "Lv:???"
                    // on a second line.
                    string label = string.Empty + SelectedStage + " - " + i + " " + rank + "\nLv:???";
                    if (GUILayout.Button(label, GUILayout.Width(250), GUILayout.Height(60)))
                    {
                        // The course number is stored here and in MainGame, boss mode is cleared,
                        // and the course info is loaded for the detail view and ToPlayMode.
                        SelectedCourse = i;
                        MainGame.IsBoss = false;
                        MainGame.courseNo = SelectedCourse;
                        ViewMethod = ViewCourseDetail;

                        SelectedCourseInfo = DataManager.GetCourseInfo(MainGame.series, SelectedStage, SelectedCourse);
                    }
                }

                

                // Thanks to the short-circuit, the Boss button is drawn only for DX3; it uses
                // course number 6 and sets IsBoss.
                if (MainGame.IsDX3 && GUILayout.Button("Boss", GUILayout.Width(200), GUILayout.Height(50)))
                {
                    SelectedCourse = 6;
                    MainGame.IsBoss = true;
                    MainGame.courseNo = SelectedCourse;
                    ViewMethod = ViewCourseDetail;

                    SelectedCourseInfo = DataManager.GetCourseInfo(MainGame.series, SelectedStage, SelectedCourse);
                }
            }
            GUILayout.EndScrollView();
            GUILayout.EndVertical();

            GUILayout.FlexibleSpace();
        }
        GUILayout.EndHorizontal();
    }


    void ViewCourseDetail()
    {
        if (GUILayout.Button("Back", GUILayout.Width(75), GUILayout.Height(50)))
        {
            ViewMethod = ViewCourseSelect;
        }

        GUILayout.BeginHorizontal();
        {
            GUILayout.FlexibleSpace();

            GUILayout.BeginVertical();
            {
                GUILayout.BeginScrollView(ScrollPos);
                {
                    ///////////////////////////
                    //item
                    ///////////////////////////
                    string[] items = new string[]{
                        "使用しない",
                        "ホッピングチャリ",
                        "タンクチャリ",
                        "ハンドルチャリ",
                        "ライト兄弟のチャリ"
                    };

                    // One-column toggle grid. The four flags below are recomputed every frame from
                    // SelectItem, so at most one is true, and none when index 0 is selected.
                    SelectItem = GUILayout.SelectionGrid( SelectItem, items, 1, "Toggle", GUILayout.Width(250) );
                    MainGame.IsHoppingSeltabex = (SelectItem == 1 ? true : false);
                    MainGame.IsTankSeltabex = (SelectItem == 2 ? true : false);
                    MainGame.IsHandleSeltabex = (SelectItem == 3 ? true : false);
                    MainGame.IsWrightBroSeltabex = (SelectItem == 4 ? true : false);

                    GUILayout.Space(32);

                    if (GUILayout.Button("Play", GUILayout.Width(250), GUILayout.Height(50)))
                    {
                        // Clearing IsGrandPrix makes ToPlayMode take the theme from
                        // SelectedCourseInfo.
                        MainGame.IsGrandPrix = false;

                        ToPlayMode();
                    }
                    GUILayout.EndScrollView();
                }
                GUILayout.EndVertical();
                GUILayout.FlexibleSpace();
            }
            GUILayout.EndHorizontal();
        }
    }


    /// <summary>
    /// Sets the theme from the Grand Prix skin or from the selected course's info, loads the course
    /// TextAsset from Resources by the name SeltabexCourseSelector builds, and starts the game
    /// scene. A failed load is only logged, and the scene still starts with null course data.
    /// </summary>
    private void ToPlayMode()
    {
        // Logs stage and course, for example "3_2.ccd" for stage 3, course 2.
        Debug.Log( "" + this.SelectedStage + "_" + this.SelectedCourse + ".ccd");

        if (MainGame.IsGrandPrix)
        {
            MainGame.thisTheme = this.SelectSkin;
        }
        else
        {
            MainGame.thisTheme = this.SelectedCourseInfo.Theme;
        }

        string fileName = SeltabexCourseSelector.GetCourseFileName(this.SelectedStage, this.SelectedCourse, false);
        MainGame.thisCourseData = Resources.Load<TextAsset>(fileName);
        Debug.Log("LoadFileName: " + fileName);

        if (MainGame.thisCourseData == null)
        {
            Debug.Log("NULL!!");
        }

        AppManager.StartGameScene(false);
    }
}
