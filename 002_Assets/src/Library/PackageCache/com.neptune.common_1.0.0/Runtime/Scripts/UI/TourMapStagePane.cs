/*
 * Drives one pane of the tour map, which is a stage, start, goal or one of two collaboration
 * segments, each with its course panes and the route sprites between them. Awake finds child
 * widgets for the serialized type, and then Init works out the unlock and cache state and queues
 * coroutines on a WorkerManager that Update ticks every frame. Those coroutines wait for _isReady,
 * which is set at once or after a cached bundle loads, and then call UpdateState to refresh fades,
 * course toggles, route sprite names and lock indicators. Tapping the lock checks medals and opens
 * an unlock dialog. Unlocking saves and runs DownloadDependencies, which loads every bundle behind
 * a weighted progress dialog and then plays the stage-open animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TourMapStagePane : MonoBehaviour
{
    public static int WIDTH = 1280;
    public static int HEIGHT = 720;
    /// <summary>
    /// The {0} slot takes the option prefix or an empty string, and {1} takes the route number
    /// padded to two digits. For example, option "dx3_" and route 3 give "bg_rootdx3_03", and route
    /// 1 with no option gives "bg_root01".
    /// </summary>
    private const string UNLOCKED_ROUTE_FILE_FORMAT = "bg_root{0}{1:D2}";
    private const string LOCKED_ROUTE_FILE_FORMAT = "bg_rootdot{0}{1:D2}";
    /// <summary>
    /// Inserted into route sprite names only when the stage's StageMax is 6.
    /// </summary>
    private const string SIX_STAGE_FILE_OPTION = "dx3_";

    /// <summary>
    /// Auto tells Init to keep the serialized _type. Any other value overrides it and selects the
    /// matching InitAs routine.
    /// </summary>
    public enum PaneType
    {
        Auto,
        Stage,
        Start,
        Goal,
        CollaboFirst,
        CollaboSecond
    };

    /// <summary>
    /// Invoked with the CourseInfo of whichever course pane was clicked.
    /// </summary>
    public delegate void StageUpdateCallback(CourseInfo activeCourse);

    /// <summary>
    /// Awake reads this serialized value before Init can override it. Awake's child lookups are not
    /// repeated, so the widget fields always belong to the serialized type.
    /// </summary>
    [SerializeField]
    private PaneType _type = PaneType.Stage;

    /// <summary>
    /// Supplies ActiveCourse to the init coroutines when they first call UpdateState.
    /// </summary>
    private TourMapStageList _stageList = null;
    /// <summary>
    /// Filled in Course01, Course02… order. AddMapFriendIcon indexes it by Course - 1, so this
    /// order matters.
    /// </summary>
    private List<TourMapCoursePane> _courseList = new List<TourMapCoursePane>();
    /// <summary>
    /// Index 0 is always the first route found. UpdateRouteState maps index i to sprite number i +
    /// 1.
    /// </summary>
    private List<UISprite> _routeList = new List<UISprite>();
    private GameObject _reversibleRoot = null;
    private UILabel _debugLabel = null;
    private UITexture _stageTexture = null;
    private UISprite _lockSprite = null;
    private UILabel _lockLabel = null;
    private GameObject _goalAnimRoot = null;
    private UITexture _stageTitle = null;
    private UILabel _stageLabel = null;
    /// <summary>
    /// These widgets get alpha 1.0 when unlocked and 0.45 when locked. Stage panes add their stage
    /// texture and routes, Start and Goal panes add their single route, and collaboration panes add
    /// nothing.
    /// </summary>
    private List<UIWidget> _lockAlphaList = new List<UIWidget>();

    private StageInfo _stageInfo = null;

    /// <summary>
    /// InitUnlocked polls this flag. It is set immediately, or at the end of LoadFromCache,
    /// including when that load fails.
    /// </summary>
    private bool _isReady = false;
    /// <summary>
    /// True when DataManager reports every dependency as cached, and forced true after
    /// DownloadDependencies succeeds. It is copied to each course pane and helps decide whether the
    /// lock sprite shows.
    /// </summary>
    private bool _isCached = false;
    private bool _isUnlocked = false;
    /// <summary>
    /// Filled through ref by CheckCachedAllDependencies. DownloadDependencies loads each entry here
    /// and in _needBgmMap and weights its progress bar by their counts.
    /// </summary>
    private List<ThemeInfo> _needThemeList = new List<ThemeInfo>();
    private Dictionary<string, int> _needBgmMap = new Dictionary<string, int>();
    /// <summary>
    /// Runs the queued coroutines one step per Update. StageOpenWithAnimation is the one routine
    /// started with StartCoroutine instead.
    /// </summary>
    private WorkerManager _worker = new WorkerManager();

    private bool _isTaleStage = true;
    /// <summary>リバースされているか。</summary>
    public bool IsReverse { get; private set; }
    /// <summary>コースを選択した際に発火するコールバック。</summary>
    public StageUpdateCallback OnStageUpdate { get; set; }
    /// <summary>保持している<see cref="StageInfo"/>。</summary>
    public StageInfo Info { get { return _stageInfo; } }

    /// <summary>
    /// Looks up children by name for the serialized type. Stage gets the full set, the two
    /// collaboration types get no debug or lock label, and every other type (Start, Goal, Auto)
    /// gets the goal animation root, the "StageWithLock" sprite and the coin label.
    /// </summary>
    private void Awake()
    {
        if (_type == PaneType.Stage)
        {
            _reversibleRoot = Helper.FindChild(gameObject, "ReversibleUI", true);
            _debugLabel = Helper.FindChildComponent<UILabel>(gameObject, "DebugLabel", true);
            _stageTexture = Helper.FindChildComponent<UITexture>(gameObject, "Stage", true);
            _lockSprite = Helper.FindChildComponent<UISprite>(gameObject, "Lock", true);
            _lockLabel = Helper.FindChildComponent<UILabel>(gameObject, "NeedCoinLabel", true);
            _stageTitle = Helper.FindChildComponent<UITexture>(gameObject, "StageTitle", true);
            _stageLabel = Helper.FindChildComponent<UILabel>(gameObject, "StageLabel", true);

            // アルファ値増減を施す対象。
            _lockAlphaList.Add(_stageTexture);
        }
        else if (_type == PaneType.CollaboFirst || _type == PaneType.CollaboSecond)
        {
            _reversibleRoot = Helper.FindChild(gameObject, "ReversibleUI", true);
            _stageTexture = Helper.FindChildComponent<UITexture>(gameObject, "Stage", true);
            _lockSprite = Helper.FindChildComponent<UISprite>(gameObject, "Lock", true);
            _stageTitle = Helper.FindChildComponent<UITexture>(gameObject, "StageTitle", true);
            _stageLabel = Helper.FindChildComponent<UILabel>(gameObject, "StageLabel", true);
        }
        else
        {
            _goalAnimRoot = Helper.FindChild(gameObject, "TourMapGoal", true);
            _lockSprite = Helper.FindChildComponent<UISprite>(gameObject, "StageWithLock", true);
            _lockLabel = Helper.FindChildComponent<UILabel>(gameObject, "NeedCoinLabel", true);
        }
    }

    /// <summary>
    /// Advances the worker's coroutines, so init, loading and animations only progress while this
    /// component receives Update.
    /// </summary>
    private void Update()
    {
        _worker.Update();
    }

    /// <summary>コールバックと保持データの初期化を行います。</summary>
    public void Init(TourMapStageList stageList, StageInfo info, StageUpdateCallback callback, PaneType type = PaneType.Auto)
    {
        // Awake must already have run, because the InitAs routines use the widgets it found.
        _stageList = stageList;
        _stageInfo = info;
        OnStageUpdate = callback;

        // Looks up the next stage in the same series. For stage 3, _isTaleStage is true if stage 4
        // doesn't exist or has a different Type.
        StageInfo nextStageInfo = DataManager.GetStageInfo(_stageInfo.Series, _stageInfo.Stage + 1);
        _isTaleStage = (nextStageInfo == null || nextStageInfo.Type != _stageInfo.Type);
        // A Series of 0 or below always counts as unlocked without consulting save data.
        _isUnlocked = (_stageInfo.Series <= 0) ? true : DataManager.SaveData.GetTitle(_stageInfo.Series).IsUnlockStage(_stageInfo.Stage);

        if (type != PaneType.Auto)
        {
            _type = type;
        }

        // If both the argument and the serialized type are Auto, no case matches and the pane
        // stays uninitialized.
        switch(_type)
        {
            case PaneType.Stage:
                InitAsStage();
                break;
            case PaneType.Start:
                InitAsStart();
                break;
            case PaneType.Goal:
                InitAsGoal();
                break;
            case PaneType.CollaboFirst:
                InitAsCollaboFirst();
                break;
            case PaneType.CollaboSecond:
                InitAsCollaboSecond();
                break;
        }
    }

    /// <summary>マップに出るコイン表示を追加する。</summary>
    public void AddMapFriendIcon(List<MapFriendIcon> list)
    {
        // Sized 10, so icon Course values from 1 to 10 index a per-course count.
        int[] counts = new int[10];
        int r = UnityEngine.Random.Range(0, list.Count);
        for (int i = 0; i < list.Count; i++)
        {
            // Icons for a course number beyond the found course panes are destroyed.
            if (list[i].Course > _courseList.Count)
            {
                Destroy(list[i].gameObject);
                continue;
            }

            var icon = list[i];
            var parent = _courseList[icon.Course - 1].gameObject;

            // The first icon for a course is kept with stack 1. Each later icon randomly keeps
            // either the new icon or the existing one, and the survivor's stack equals the count
            // so far. For example, three icons on course 2 end as one icon with stack 3.
            counts[icon.Course - 1]++;

            if (counts[icon.Course - 1] <= 1)
            {
                Helper.SetParent(icon.gameObject, parent);
                icon.SetNumberOfStack(counts[icon.Course - 1]);
                icon.gameObject.name = "MapFriendIcon";
            }
            else
            {
                int r2 = UnityEngine.Random.Range(0, 2);
                // Finds the survivor by name. This works because every kept icon is renamed
                // "MapFriendIcon".
                var existIcon = Helper.FindChildComponent<MapFriendIcon>(parent, "MapFriendIcon");
                var smallCoin = (r2 == 0) ? existIcon : icon;
                var bigCoin = (r2 == 0) ? icon : existIcon;
                Helper.SetParent(smallCoin.gameObject, parent);
                smallCoin.SetNumberOfStack(counts[smallCoin.Course - 1]);
                smallCoin.gameObject.name = "MapFriendIcon";

                // DestroyImmediate removes the discarded icon before the next iteration's name
                // lookup, unlike Destroy, which waits until the end of the frame.
                DestroyImmediate(bigCoin.gameObject);
            }
        }
    }

    /// <summary>初期化処理で判定したロック情報からステート更新。</summary>
    private void InitAsStage()
    {
        // Also refreshes _needThemeList and _needBgmMap, which a later download uses.
        _isCached = DataManager.CheckCachedAllDependencies(_stageInfo, ref _needThemeList, ref _needBgmMap);

        /// おなじみのコース一覧クロール。
        for (int i = 1; i <= _stageInfo.StageMax; i++)
        {
            // Panes are named Course01 up to StageMax. Missing children are skipped, so the list
            // can be shorter than StageMax.
            var course = Helper.FindChildComponent<TourMapCoursePane>(gameObject, string.Format("Course{0:D2}", i), true);
            if (course != null)
            {
                course.IsCached = _isCached;
                course.Init(_stageInfo.Series, _stageInfo.Stage, i, OnCourseClick);
                _courseList.Add(course);
            }
        }
        for (int i = 1; i <= _stageInfo.StageMax; i++)
        {
            // Routes are added to both the route list and the fade list.
            var route = Helper.FindChildComponent<UISprite>(gameObject, string.Format("Route{0:D2}", i), true);
            if (route != null)
            {
                _routeList.Add(route);
                _lockAlphaList.Add(route);
            }
        }

        // An unlocked, cached stage waits for LoadFromCache to set _isReady and apply its
        // textures. Every other case is ready at once and keeps its current textures.
        if (_isUnlocked)
        {
            if (_isCached)
            {
                _worker.AddWorker(LoadFromCache());
            }
            else
            {
                _isReady = true;
            }
        }
        else
        {
            _isReady = true;
        }

        // For example, stage 3 shows "# 3".
        _stageLabel.text = "# " + _stageInfo.Stage;
        // Hides the first route when Order is 0. At least one Route child is required, because an
        // empty list throws here.
        _routeList[0].gameObject.SetActive(_stageInfo.Order != 0);

        // 初期化作業は別途コルーチンで行い、その終了を以って初期化完了とする。
        IEnumerator init = _isUnlocked ? InitUnlocked() : InitLocked();
        // InitUnlocked waits on _isReady, while InitLocked applies state on its first step.
        _worker.AddWorker(init);
    }

    private void InitAsStart()
    {
        // Start panes use only Route01 and are ready immediately, so either init coroutine
        // finishes on its first tick.
        var route = Helper.FindChildComponent<UISprite>(gameObject, string.Format("Route{0:D2}", 1), true);
        _routeList.Add(route);
        _lockAlphaList.Add(route);
        _isReady = true;

        IEnumerator init = _isUnlocked ? InitUnlocked() : InitLocked();
        _worker.AddWorker(init);
    }

    private void InitAsGoal()
    {
        // Goal panes are set up the same way as Start panes: one route, and ready at once.
        var route = Helper.FindChildComponent<UISprite>(gameObject, string.Format("Route{0:D2}", 1), true);
        _routeList.Add(route);
        _lockAlphaList.Add(route);
        _isReady = true;

        IEnumerator init = _isUnlocked ? InitUnlocked() : InitLocked();
        _worker.AddWorker(init);
    }

    private void InitAsCollaboFirst()
    {
        // The first collaboration pane carries courses 1 to 5. Its readiness follows the same
        // cache rules as a Stage pane.
        _isCached = DataManager.CheckCachedAllDependencies(_stageInfo, ref _needThemeList, ref _needBgmMap);
        // InitAsCollabo has already queued InitUnlocked, which simply polls until the readiness
        // decided below is set.
        InitAsCollabo(1, 5);
        if (_isUnlocked)
        {
            if (_isCached)
            {
                _worker.AddWorker(LoadFromCache());
            }
            else
            {
                _isReady = true;
            }
        }
        else
        {
            _isReady = true;
        }

        // Hides the incoming route and the stage number, then sets a fixed title text.
        _routeList[0].gameObject.SetActive(false);
        Helper.FindChildComponent<UILabel>(gameObject, "StageLabel", true).gameObject.SetActive(false);
        Helper.FindChildComponent<UILabel>(gameObject, "StageTitleLabel", true).text = "Collabo Stage";
    }

    private void InitAsCollaboSecond()
    {
        // Courses 6 to 10 live here. This pane is ready at once, and its textures come from the
        // first pane's LoadFromCache through UpdateFromUIBundle.
        _isCached = DataManager.CheckCachedAllDependencies(_stageInfo, ref _needThemeList, ref _needBgmMap);
        InitAsCollabo(6, 10);
        _isReady = true;
        // Shows the first route and hides the last one found. With all children present, that last
        // one is Route06.
        _routeList[0].gameObject.SetActive(true);
        _routeList[_routeList.Count - 1].gameObject.SetActive(false);
        Helper.FindChildComponent<UISprite>(gameObject, "StageTitlePlate", true).gameObject.SetActive(false);
    }

    /// <summary>
    /// Child names always restart at Course01 while course numbers run from startStage. For
    /// example, (6, 10) initializes Course01 as course 6. The route loop runs one step further, so
    /// (1, 5) looks up Route01 to Route06.
    /// </summary>
    private void InitAsCollabo(int startStage, int maxStage)
    {
        int courseCount = 1;

        for (int i = startStage; i <= maxStage; i++)
        {
            var course = Helper.FindChildComponent<TourMapCoursePane>(gameObject, string.Format("Course{0:D2}", courseCount), true);
            if (course != null)
            {
                course.IsCached = _isCached;
                course.Init(_stageInfo.Series, _stageInfo.Stage, i, OnCourseClick);
                _courseList.Add(course);
            }
            courseCount++;
        }
        courseCount = 1;
        for (int i = startStage; i <= (maxStage + 1); i++)
        {
            var route = Helper.FindChildComponent<UISprite>(gameObject, string.Format("Route{0:D2}", courseCount), true);
            if (route != null)
            {
                _routeList.Add(route);
            }
            courseCount++;
        }

        // Queued whether the stage is locked or not. Routes here are not added to the fade list.
        _worker.AddWorker(InitUnlocked());
    }

    /// <summary>リバース状態切り替え。</summary>
    public void SetReverse(bool isReverse)
    {
        // Mirrors ReversibleUI with an x scale of -1 and only acts on a change. Awake finds that
        // root only for Stage and collaboration types.
        if (isReverse != IsReverse)
        {
            IsReverse = isReverse;
            Helper.SetScaleX(_reversibleRoot, IsReverse ? -1 : 1);
        }
    }

    /// <summary>状態(表示情報・選択状態)更新。</summary>
    public void UpdateState(CourseInfo activeCourse)
    {
        // Re-reads the unlock state so that changes made by UnlockStage show here.
        _isUnlocked = (_stageInfo.Series <= 0) ? true : DataManager.SaveData.GetTitle(_stageInfo.Series).IsUnlockStage(_stageInfo.Stage);

        foreach (var lockWidget in _lockAlphaList)
        {
            lockWidget.alpha = _isUnlocked ? 1.0f : 0.45f;
        }

        UpdateCourseState(activeCourse);
        UpdateRouteState();

        if (_type == PaneType.Stage)
        {
            // A locked stage shows the plain medal lock. An unlocked stage that is not yet cached
            // shows the download variant, and the sprite hides only when the stage is both
            // unlocked and cached.
            _lockSprite.spriteName = _isUnlocked ? "bg_lockmedaldl" : "bg_lockmedal";
            _lockSprite.gameObject.SetActive(!_isUnlocked || !_isCached);

            _lockLabel.gameObject.SetActive(!_isUnlocked);
        }
        else if (_type == PaneType.Start || _type == PaneType.Goal)
        {
            // Start and Goal panes show the goal animation when unlocked and the lock sprite
            // otherwise.
            _goalAnimRoot.SetActive(_isUnlocked);
            _lockSprite.gameObject.SetActive(!_isUnlocked);
        }

        PrintLabel();
    }

    /// <summary>CourseInfoを持ったコースパネルのインスタンスを返す。</summary>
    public TourMapCoursePane GetCoursePane(CourseInfo targetInfo)
    {
        // Linear search by ID that returns null when no pane matches.
        foreach (var pane in _courseList)
        {
            if (pane.Info.ID == targetInfo.ID)
            {
                return pane;
            }
        }

        return null;
    }

    /// <summary>BundledUIを利用したテクスチャ更新。</summary>
    public void UpdateFromUIBundle(BundledUI ui)
    {
        // Null textures are replaced by a 2x2 texture from Helper.CreateClearTexture.
        _stageTexture.mainTexture = ui.Land ?? Helper.CreateClearTexture(2, 2);
        _stageTitle.mainTexture = ui.SmallTitle ?? Helper.CreateClearTexture(2, 2);
    }

    /// <summary>ローカルリソースを使用したテクスチャ更新。</summary>
    public void UpdateFromLocal(StageInfo info)
    {
        // For a MapName of "Foo", the path loads "TourMap/UI/Foo/TextureFooMap" and
        // "TourMap/UI/Foo/TextureFooStageTitle".
        string resPath = "TourMap/UI/" + _stageInfo.MapName + "/";
        _stageTexture.mainTexture = UnityEngine.Resources.Load<Texture2D>(resPath + "Texture" + _stageInfo.MapName + "Map");
        _stageTitle.mainTexture = UnityEngine.Resources.Load<Texture2D>(resPath + "Texture" + _stageInfo.MapName + "StageTitle");
    }

    /// <summary>ダミーの友達アイコンを追加する。</summary>
    public void AddDummyFriend()
    {
        GameObject friend = Resources.Load("Prefabs/Common/FriendIcon") as GameObject;
        // The float range is truncated to int and then offset by one to pick a CourseNN child.
        GameObject parent = Helper.FindChild(gameObject, string.Format("Course{0:D2}", (int)UnityEngine.Random.Range(0f, 5f) + 1), true);
        GameObject newFriend = AppManager.Instantiate(friend, parent);
        // Dividing by the current world scale brings the icon's world scale to about 1, provided
        // its local scale was 1 after instantiation.
        Helper.SetScale(newFriend, 1.0f / newFriend.transform.lossyScale.x, 1.0f / newFriend.transform.lossyScale.y);
    }

    /// <summary>ロック時の初期化。渡したコースは当然黒塗り表示します。</summary>
    private IEnumerator InitLocked()
    {
        // Applies the locked fade and then the full state, with no waiting.
        foreach (var lockWidget in _lockAlphaList)
        {
            lockWidget.alpha = 0.45f;
        }

        UpdateState(_stageList.ActiveCourse);

        yield break;
    }

    private IEnumerator InitUnlocked()
    {
        // Polls once per frame until readiness is set by Init or LoadFromCache.
        while (!IsReadyResources())
        {
            yield return 0;
        }

        foreach (var lockWidget in _lockAlphaList)
        {
            lockWidget.alpha = 1.0f;
        }

        UpdateState(_stageList.ActiveCourse);

        yield break;
    }

    public bool IsReadyResources()
    {
        return _isReady;
    }

    private void PrintLabel()
    {
        if (_lockLabel != null)
        {
            // The price is the stage's own UnlockMedals plus the total already spent on unlocks.
            // For example, 30 + 50 shows "80".
            int totalMedals = _stageInfo.UnlockMedals + DataManager.Volatile.UnlockedMedalTotal;
            if (!_isUnlocked)
            {
                if (_stageInfo.Stage == 1)
                {
                    _lockLabel.text = totalMedals.ToString();
                }
                else
                {
                    // Stages after the first show "???" while the previous stage is still locked.
                    bool isClosed = !DataManager.SaveData.GetTitle(_stageInfo.Series).IsUnlockStage(_stageInfo.Stage - 1);
                    if (isClosed)
                    {
                        _lockLabel.text = "???";
                    }
                    else
                    {
                        _lockLabel.text = totalMedals.ToString();
                    }
                }
            }
        }

        PrintDebugLabel();
    }

    private void PrintDebugLabel()
    {
    }

    /// <summary>
    /// A null activeCourse turns every course toggle off.
    /// </summary>
    public void UpdateCourseState(CourseInfo activeCourse)
    {
        foreach (var pane in _courseList)
        {
            bool isActive = (activeCourse != null && pane.Info.ID == activeCourse.ID);
            pane.UpdateState();
            pane.SetToggle(isActive);
        }
    }

    private void UpdateRouteState()
    {
        var title = DataManager.SaveData.GetTitle(_stageInfo.Series);

        if (IsPlayablePane())
        {
            string option = (_stageInfo.StageMax == 6) ? SIX_STAGE_FILE_OPTION : string.Empty;
            if (_isUnlocked)
            {
                string spritePrefix = string.Empty;
                if (_type == PaneType.CollaboSecond)
                {
                    for (int i = 0; i < _routeList.Count; i++)
                    {
                        // Route i on the second collaboration pane reflects whether course i + 5
                        // is cleared. For example, Route01 checks course 5.
                        bool isOpen = title.IsClear(_stageInfo.Stage, (i + 6) - 1);
                        spritePrefix = isOpen ? UNLOCKED_ROUTE_FILE_FORMAT : LOCKED_ROUTE_FILE_FORMAT;
                        _routeList[i].spriteName = string.Format(spritePrefix, option, i + 1);
                    }
                }
                else
                {
                    // Route01 always uses the open sprite. Route i + 1 opens when course i is
                    // cleared, so Route03 depends on course 2.
                    _routeList[0].spriteName = string.Format(UNLOCKED_ROUTE_FILE_FORMAT, option, 1);
                    for (int i = 1; i < _routeList.Count; i++)
                    {
                        bool isOpen = title.IsClear(_stageInfo.Stage, (i + 1) - 1);
                        spritePrefix = isOpen ? UNLOCKED_ROUTE_FILE_FORMAT : LOCKED_ROUTE_FILE_FORMAT;
                        _routeList[i].spriteName = string.Format(spritePrefix, option, i + 1);
                    }
                }
            }
            else
            {
                // A locked stage draws every route dotted.
                for (int i = 0; i < _routeList.Count; i++)
                {
                    _routeList[i].spriteName = string.Format(LOCKED_ROUTE_FILE_FORMAT, option, i + 1);
                }
            }
        }
        else
        {
            // Start and Goal panes put the goal dotted sprite on their single route.
            _routeList[0].spriteName = string.Format((_isUnlocked ? "bg_rootdot_goal" : "bg_rootdot_goal"));
        }
    }

    /// <summary>
    /// Each course pane calls this on click, and the click is passed to OnStageUpdate if one is
    /// set.
    /// </summary>
    private void OnCourseClick(CourseInfo courseInfo)
    {
        if (OnStageUpdate != null)
        {
            OnStageUpdate.Invoke(courseInfo);
        }
    }

    public void StartRouteOpenAnimation(int course, System.Action callback = null)
    {
        _worker.AddWorker(CourseOpenWithAnimation(course, callback));
    }

    private IEnumerator CourseOpenWithAnimation(int course, System.Action callback)
    {
        // Does nothing if the route is inactive, such as Route01 hidden for Order 0.
        var route = Helper.FindChild(this.gameObject, string.Format("Route{0:D2}", course), true);
        if (!route.activeSelf)
        {
            yield break;
        }

        UISprite spriteRoute = Helper.FindChildComponent<UISprite>(this.gameObject, string.Format("Route{0:D2}", course), true);
        RouteOpenFX fx = null;

        // Gets the effect object from whichever map scene controller matches the current scene
        // name.
        if( AppManager.CurrentSceneName == SceneName.SceneTourMap.ToString())
        {
            SceneTourMap tourMap = FindObjectOfType<SceneTourMap>();
            fx = tourMap.CreateRouteOpenFXObject(spriteRoute.gameObject);
        }
        else if (AppManager.CurrentSceneName == SceneName.SceneCollaboMap.ToString())
        {
            SceneCollaboMap collaboMap = FindObjectOfType<SceneCollaboMap>();
            fx = collaboMap.CreateRouteOpenFXObject(spriteRoute.gameObject);
        }
        
        // Passes the six-stage flag, the route number and the callback to the effect.
        fx.InitAndPlay((Info.StageMax == 6), course,spriteRoute, callback);
    }

    public void OnLockClick_FromNGUI()
    {
        // Starts with the confirm sound, which becomes the error sound when the unlock is refused.
        // It is played at the end on every path.
        SeDataIndex se = SeDataIndex.SE_KETTEI;
        Debug.Log("OnLockClick");
        if (!_isUnlocked)
        {
            int cPass = _stageInfo.Stage;
            // Unlocking is allowed when the previous stage is cleared, or when this is the first
            // Parallel-type stage of the series.
            bool isClearPrevious = DataManager.SaveData.GetTitle(_stageInfo.Series).IsClearPreviousStage(cPass);

            StageInfo firstStageInfo = DataManager.GetFirstOrderStageInfo(_stageInfo.Series, StageInfo.StageType.Parallel);
            bool isFirstStage = false;
            if (firstStageInfo != null)
            {
                isFirstStage = _stageInfo.Id == firstStageInfo.Id;
            }

            if (!isClearPrevious && !isFirstStage)
            {
                se = SeDataIndex.SE_ERROR;
            }
            else
            {
                int needMedals = _stageInfo.UnlockMedals + DataManager.Volatile.UnlockedMedalTotal;
                // When bundles are missing locally, the unlock goes through ShowAd first.
                // Otherwise UnlockStage runs directly. Without enough medals, the dialog's action
                // is PurchaseUnlock.
                bool needsDL = !UIBundleLoader.IsLocalContains(_stageInfo);

                if (DataManager.Volatile.MedalTotal >= needMedals)
                {
                    if (needsDL)
                    {
                        StageUnlockDialog.CreateUnlockable(needMedals, needsDL, ShowAd);
                    }
                    else
                    {
                        StageUnlockDialog.CreateUnlockable(needMedals, needsDL, UnlockStage);
                    }
                }
                else
                {
                    StageUnlockDialog.CreateNotEnough(needMedals, needsDL, PurchaseUnlock);
                }
            }
        }
        else
        {
            if (_type == PaneType.Stage)
            {
                // An unlocked but uncached stage shows its lock sprite, and tapping it starts the
                // download.
                _worker.AddWorker(DownloadDependencies());
            }
            else if (_type == PaneType.Start)
            {
                // Start jumps to the last Normal stage, selects its last course (StageMax) and
                // reloads the scene. LastSelectCourse is indexed by Stage - 1.
                StageInfo si = DataManager.GetLastOrderStageInfo(Info.Series, StageInfo.StageType.Normal);

                TitleSaveData title = DataManager.SaveData.GetTitle(si.Series);

                DataManager.SaveData.LastPlaySeries = si.Series;

                title.LastSelectStage = si.Stage;
                title.LastSelectCourse[si.Stage - 1] = si.StageMax;
                AppManager.ReloadScene(true);
            }
            else if (_type == PaneType.Goal)
            {
                // Goal jumps to the first Extra stage at course 1 and reloads the scene.
                StageInfo si = DataManager.GetFirstOrderStageInfo(Info.Series, StageInfo.StageType.Extra);

                TitleSaveData title = DataManager.SaveData.GetTitle(si.Series);

                DataManager.SaveData.LastPlaySeries = si.Series;

                title.LastSelectStage = si.Stage;
                title.LastSelectCourse[si.Stage - 1] = 1;
                AppManager.ReloadScene(true);
            }
        }

        AudioManager.SeOut(se);
    }

    private void PurchaseUnlock()
    {
        AudioManager.SeOut(SeDataIndex.SE_ERROR);
    }

    /// <summary>
    /// Removes both handlers before unlocking, so a later purchase event can't repeat the unlock.
    /// </summary>
    private void OnPurchaseComplete(string productId, System.DateTime purchaseTime)
    {
        CommonDialog.CloseForefront();
        PurchaseManager.OnPurchaseComplete -= OnPurchaseComplete;
        PurchaseManager.OnPurchaseError -= OnPurchaseError;
        UnlockStage();
    }
    private void OnPurchaseError()
    {
        PurchaseManager.OnPurchaseComplete -= OnPurchaseComplete;
        PurchaseManager.OnPurchaseError -= OnPurchaseError;
        // Shows the failure message on the foremost dialog after unsubscribing.
        CommonDialog.GetForefront().SetConfirm("ＯＫ", "購入に失敗しました。", null, true);
    }

    private void ShowAd()
    {
        // Unlocks after the video finishes, or immediately when no ad can be shown.
        AdfurikunController.CheckShowable((showable) =>
        {
            if (showable)
            {
                // 動画再生完了時処理
                AdfurikunController.PlayAdCallback onVideoComplete = (info) =>
                {
                    UnlockStage();
                };
                AdfurikunController.ShowVideoAd(onVideoComplete);
            }
            else
            {
                UnlockStage();
            }
        });
    }

    private void UnlockStage()
    {
        int pId = _stageInfo.Series;
        int cPass = _stageInfo.Stage;
        // Order matters: mark the stage unlocked, recompute UnlockedMedalTotal (which raises the
        // price PrintLabel shows for the next stage), save, then download.
        DataManager.SaveData.GetTitle(pId).UnlockStage(cPass);

        DataManager.Volatile.UpdateUnlockedMedalTotal();

        DataManager.Save(); // 解除情報の保存。

        if( _stageInfo.Series == 1 && _stageInfo.Stage == 2 )
        {
            _worker.AddWorker(DownloadDependencies());
        }
        else
        {
            _worker.AddWorker(DownloadDependencies());
        }
    }

    private IEnumerator LoadFromCache()
    {
        // Waits one frame at a time until the loader reports done.
        UIBundleLoader loader = new UIBundleLoader(_stageInfo);
        while (!loader.IsDone)
        {
            yield return null;
        }

        if (loader.Error != null)
        {
            // Sets readiness even on error so that InitUnlocked stops waiting. The textures are
            // left unchanged.
            _isReady = true;
            yield break;
        }

        _stageTexture.mainTexture = loader.Bundle.Land ?? Helper.CreateClearTexture(2, 2);
        _stageTitle.mainTexture = loader.Bundle.SmallTitle ?? Helper.CreateClearTexture(2, 2);

        // When the pack ID is above 1, passes the same bundle to the sibling
        // "StagePane_collaboSecond" under the same parent.
        if (_type == PaneType.CollaboFirst && _stageInfo.PackID > 1)
        {
            var collaboTwoPane = Helper.FindChildComponent<TourMapStagePane>(gameObject.transform.parent.gameObject, "StagePane_collaboSecond", true);
            collaboTwoPane.UpdateFromUIBundle(loader.Bundle);
        }

        _isReady = true;
    }

    private IEnumerator DownloadDependencies()
    {
        // If the bundles are already local, only the UI bundle is loaded, with no dialog.
        bool hasResource = UIBundleLoader.IsLocalContains(_stageInfo);
        BundledUI bundledUI = null;
        if (hasResource)
        {
            UIBundleLoader ubl = new UIBundleLoader(_stageInfo);
            while (!ubl.IsDone)
            {
                yield return null;
            }

            if (ubl.Error != null)
            {
                PopRetryDialog();
                yield break;
            }

            bundledUI = ubl.Bundle;
        }
        else
        {
            if (!AppManager.CheckOnline())
            {
                // When offline, refreshes the state and stops. _isCached stays false, so the lock
                // sprite remains.
                UpdateState(null);
                yield break;
            }

            LoadingProgressDialog dialog = LoadingProgressDialog.Create(null);

            // The file count covers the UI bundle, themes and BGM. The course bundle is not
            // counted, and FileProgress skips it too.
            int totalFiles = 1 + _needThemeList.Count + _needBgmMap.Count;
            float weightUI = 300.0f;
            float weightCourse = 10.0f;
            float weightTheme = 800.0f;
            float weightBgm = 1200.0f;
            // For one theme and one BGM, the total is 300 + 10 + 800 + 1200 = 2310. That gives
            // rates of about 0.130 UI, 0.004 course, 0.346 theme and 0.519 BGM, which sum to 1.
            float weightTotatl = weightUI + weightCourse + _needThemeList.Count * weightTheme + _needBgmMap.Count * weightBgm;
            float weightRateUI = weightUI / weightTotatl;
            float weightRateCourse = weightCourse / weightTotatl;
            float weightRateTheme = weightTheme / weightTotatl;
            float weightRateBgm = weightBgm / weightTotatl;
            float progress = 0.0f;
            dialog.FileTotal = totalFiles;

            System.DateTime beginTime = System.DateTime.Now;

            UIBundleLoader ubl = new UIBundleLoader(_stageInfo);
            while (!ubl.IsDone)
            {
                // Each loader's own progress is scaled by its rate and added to the progress
                // already accumulated.
                dialog.Progress = progress + ubl.Progress * weightRateUI;
                yield return null;
            }

            // Any failure closes the dialog and offers a retry, which restarts from the UI bundle.
            if (ubl.Error != null)
            {
                dialog.Close();
                PopRetryDialog();
                yield break;
            }
            progress += weightRateUI;
            dialog.Progress = progress;
            dialog.FileProgress++;
            bundledUI = ubl.Bundle;

            CourseBundleLoader cbl = new CourseBundleLoader(_stageInfo);
            while (!cbl.IsDone)
            {
                dialog.Progress = progress + cbl.Progress * weightRateCourse;
                yield return null;
            }

            if (cbl.Error != null)
            {
                dialog.Close();
                PopRetryDialog();
                yield break;
            }
            progress += weightRateCourse;
            dialog.Progress = progress;

            foreach (var themeInfo in _needThemeList)
            {
                ThemeBundleLoader tbl = new ThemeBundleLoader(themeInfo);
                while (!tbl.IsDone)
                {
                    dialog.Progress = progress + tbl.Progress * weightRateTheme;
                    yield return null;
                }

                if (tbl.Error != null)
                {
                    dialog.Close();
                    PopRetryDialog();
                    yield break;
                }
                progress += weightRateTheme;
                dialog.Progress = progress;
                dialog.FileProgress++;
            }

            foreach (var bgmIndex in _needBgmMap)
            {
                BgmBundleLoader bbl = new BgmBundleLoader(bgmIndex.Key, bgmIndex.Value);
                while (!bbl.IsDone)
                {
                    dialog.Progress = progress + bbl.Progress * weightRateBgm;
                    yield return null;
                }

                if (bbl.Error != null)
                {
                    dialog.Close();
                    PopRetryDialog();
                    yield break;
                }
                progress += weightRateBgm;
                dialog.Progress = progress;
                dialog.FileProgress++;
            }

            // Forces the bar to full and waits one frame so it is drawn before the dialog closes.
            dialog.Progress = 1.0f;
            yield return null;
            dialog.Close();

            Debug.Log("Loading Time -> " + (System.DateTime.Now - beginTime));
        }

        // 読み込みが終了したらステートを再更新。
        _isCached = true;
        if (_courseList != null)
        {
            foreach (var course in _courseList)
            {
                course.IsCached = _isCached;
            }
        }
        // Passing null clears every course selection.
        UpdateState(null);

        // bundledUI is non-null here, because both branches assign it after a successful load.
        yield return StartCoroutine(StageOpenWithAnimation(bundledUI));
    }

    private void PopRetryDialog()
    {
        // Retry queues the whole download again, and Back only refreshes the state.
        CommonDialog.CreateSelectable("リトライ", "戻る", "通信に失敗しました", () =>
        {
            CommonDialog.CloseForefront();
            _worker.AddWorker(DownloadDependencies());
        }, () => {
            CommonDialog.CloseForefront();
            UpdateState(null);
        });
    }

    private IEnumerator StageOpenWithAnimation(BundledUI bundle)
    {
        // Requires a SceneTourMap in the scene. elapsed accumulates across all the waits below.
        SceneTourMap sceneObject = FindObjectOfType<SceneTourMap>();
        GameObject fxObj = sceneObject.CreateStageOpenFXObject(this.gameObject);
        float elapsed = 0.0f;

        // Waits one frame before playing the sound.
        yield return 0;

        AudioManager.SeOut(SeDataIndex.SE_COURSE_KETTEI);
        while (elapsed <= 0.4f)
        {
            elapsed += Time.deltaTime;
            yield return 0;
        }

        // ヘッダ画像の切り替え。
        if(_stageTexture != null)
        {
            _stageTexture.mainTexture = bundle.Land ?? Helper.CreateClearTexture(2, 2);
            _stageTitle.mainTexture = bundle.SmallTitle ?? Helper.CreateClearTexture(2, 2);
        }
        sceneObject.UpdateState();

        // ロック画像が取れた瞬間に、ルート画像をロック状態にする。
        UISprite route = Helper.FindChildComponent<UISprite>(gameObject, string.Format("Route{0:D2}", 1), true);
        string option = (_stageInfo.StageMax == 6) ? SIX_STAGE_FILE_OPTION : string.Empty;
        route.spriteName = string.Format(LOCKED_ROUTE_FILE_FORMAT, option, 1);

        // The route opens at 2.0 s and the effect is destroyed once 4.0 s have passed.
        while (elapsed <= 2.0f)
        {
            elapsed += Time.deltaTime;
            yield return 0;
        }

        StartRouteOpenAnimation(1, null);
        while (elapsed <= 3.5f)
        {
            elapsed += Time.deltaTime;
            yield return 0;
        }
        // すげー不本意だけど時間遅延。

        while (elapsed <= 4.0f)
        {
            elapsed += Time.deltaTime;
            yield return 0;
        }

        DestroyImmediate(fxObj);
        yield break;
    }

    private bool IsPlayablePane()
    {
        return (_type == PaneType.Stage || _type == PaneType.CollaboFirst || _type == PaneType.CollaboSecond);
    }

    private bool IsTransactionPane()
    {
        return (_type == PaneType.Start || _type == PaneType.Goal);
    }
}
