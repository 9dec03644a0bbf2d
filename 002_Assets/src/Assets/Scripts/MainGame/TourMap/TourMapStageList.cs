/*
 * Builds and runs a scrolling tour map of stage panes for one series. Initialize runs once and
 * picks one of four list kinds: normal, extra or parallel from the target stage's type, or the
 * collaboration list whenever that prefab is assigned. For the chosen kind it creates one pane per
 * matching stage under that list's Root, then places a selector marker and top and bottom spacers,
 * and ChangeList shows only that list. A coroutine handed to the worker manager, which Update
 * ticks each frame, later attaches friend icons to the panes. When a pane reports a chosen course,
 * OnStageUpdate moves the marker with input blocked, then highlights the course and opens a play
 * confirmation dialog.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TourMapStageList : MonoBehaviour {
    /// <summary>
    /// Series number used for stage, course and friend progress lookups; InitCollaboList overwrites
    /// it with the target stage's own series.
    /// </summary>
    [SerializeField]
    private int _series;

    // input filter prefab.
    [SerializeField]
    private GameObject _inputFilter;

    // list prefabs.
    [SerializeField]
    private GameObject _normalList;
    [SerializeField]
    private GameObject _extraList;
    [SerializeField]
    private GameObject _parallelList;
    /// <summary>
    /// When assigned, Initialize builds only the collaboration list and ignores the stage's type;
    /// any list field may be null, and ChangeList skips null ones.
    /// </summary>
    [SerializeField]
    private GameObject _collaboList;

    // seltabex prefab.
    [SerializeField]
    private GameObject _seltabexPrefab;

    // pane prefab.
    [SerializeField]
    private GameObject _panePrefab;

    // start,goal prefab.
    [SerializeField]
    private GameObject _startPrefab;
    [SerializeField]
    private GameObject _goalPrefab;

    // camera.
    private Camera _camera;

    // proxy.
    private GameObject _currentScroll;
    /// <summary>
    /// One selector marker per list kind; only the marker of the list that was built gets set, and
    /// ChangeList copies it into _currentSeltabex.
    /// </summary>
    private TourMapSeltabex _normalSeltabex;
    private TourMapSeltabex _extraSeltabex;
    private TourMapSeltabex _parallelSeltabex;
    private TourMapSeltabex _collaboSeltabex;
    private TourMapSeltabex _currentSeltabex;
    private UIScrollView _scrollView;
    /// <summary>
    /// The invisible scroll bar is the scroll control: Measure and ScrollTo write its value to move
    /// or probe the list.
    /// </summary>
    private UIScrollBar _scrollBar;
    /// <summary>
    /// Awake splits the Background scrollers by axis. The vertical one follows list scrolling and
    /// is tinted in parallel mode; the horizontal one reverses direction on each parallel toggle.
    /// </summary>
    private NguiUVScroller _background;
    private NguiUVScroller _backgroundLR;

    // state.
    private CourseInfo _activeCourse;
    /// <summary>
    /// Keeps Initialize from building lists and markers more than once.
    /// </summary>
    private bool _isInitialize;
    /// <summary>
    /// Scroll range of the list shown right after Initialize, as returned by Measure.
    /// </summary>
    private float _scrollHeight;
    /// <summary>
    /// Divides the viewport height when sizing clip regions and spacers; stays 1 until Initialize
    /// sets it.
    /// </summary>
    private float _baseScale = 1.0f;
    private Transform _scrollerTrans;

    // worker.
    private WorkerManager _worker = new WorkerManager();
 
    // properties.
    List<TourMapStagePane> NormalPaneList { get; set; }
    List<TourMapStagePane> ExtraPaneList { get; set; }
    List<TourMapStagePane> ParallelPaneList { get; set; }
    List<TourMapStagePane> CollaboPaneList { get; set; }
    /// <summary>
    /// Points at whichever pane list is shown, or null before Initialize; UpdateState, ScrollTo,
    /// IsReady and OnStageUpdate all act on it.
    /// </summary>
    List<TourMapStagePane> CurrentPaneList { get; set; }
    public CourseInfo ActiveCourse { get { return _activeCourse; } }
    public int Series { get { return _series; } }

    void Awake() {
        // Resolved in Awake so that SetParallel, Measure and OnScroll_FromNGUI can reach them once
        // Initialize runs.
        _scrollBar = Helper.FindChildComponent<UIScrollBar>(this.gameObject,"InvisibleScrollBar", true);
        _scrollView = Helper.FindChildComponent<UIScrollView>(this.gameObject, "ScrollView", true);

        GameObject Background = Helper.FindChild(gameObject, "Background", true);
        NguiUVScroller[] UVScrollers = Background.GetComponents<NguiUVScroller>();
        // If Background carries several scrollers on the same axis, the last one found wins; a
        // scroller on neither axis is ignored.
        for (int i=0;i<UVScrollers.Length;i++) {
            if (UVScrollers[i].IsVertical()) {
                _background = UVScrollers[i];
            } else if (UVScrollers[i].IsHorizontal()) {
                _backgroundLR = UVScrollers[i];
            }
        }
    }

    void Update() {
        // Advances queued workers, including WorkerGetProgress added by Initialize, once per
        // frame.
        _worker.Update();
    }

    public bool IsParallel() {
        // Compares references, so this is true only while the parallel list object is the one
        // shown.
        return CurrentPaneList == ParallelPaneList;
    }

    // initialize.
    public void Initialize(StageInfo stageInfo, float baseScale) {
        // Later calls return at once, without rebuilding anything or applying the new baseScale.
        if (_isInitialize) return;
        _baseScale = baseScale;
        // Requires a scene object named Camera that carries a Camera component.
        _camera = GameObject.Find("Camera").GetComponent<Camera>();

        Debug.Log("Tour List As -> DX" + stageInfo.Series + " " + stageInfo.Stage);

        // create pane.
        if (_collaboList == null) {
            // Normal, extra and parallel panes are all filtered from this same series stage list.
            // Only the list that matches the target stage's type is built, so the other pane lists
            // stay null.
            List<StageInfo> stageInfos = DataManager.GetSeriesStageInfo(_series);
            if (stageInfo.IsNormal()) {
                InitNormalList(stageInfo,stageInfos);
                CurrentPaneList = NormalPaneList;
                Debug.Log("Init As Normal");
            } else if (stageInfo.IsExtra()) {
                InitExtraList(stageInfo, stageInfos);
                CurrentPaneList = ExtraPaneList;
                Debug.Log("Init As Extra");
            } else if (stageInfo.IsParallel()) {
                InitParallelList(stageInfo, stageInfos);
                CurrentPaneList = ParallelPaneList;
                // Besides choosing the parallel list, SetParallel tints the background and
                // reverses the horizontal scroller.
                SetParallel(true);
            }
        } else {
            InitCollaboList( stageInfo );
            CurrentPaneList = CollaboPaneList;
        }

        // Activates only the chosen list and selects its scroll root and marker; Measure on the
        // next line reads the _currentScroll set here.
        ChangeList(CurrentPaneList);
        _scrollHeight = Measure();

        // Icons are attached later by a worker, because friend progress for the series may still
        // be loading.
        _worker.AddWorker( WorkerGetProgress() );

        _isInitialize = true;
    }

    /// <summary>
    /// The series index is 1-based, so series 3 reads FriendsProgress[2]; series 0 or below ends at
    /// once. Icons arrive grouped by stage number. Each pane whose stage has icons takes them, and
    /// that key is removed, so any icons still in the dictionary after both loops have no pane and
    /// are destroyed.
    /// </summary>
    IEnumerator WorkerGetProgress() {
        // アドオンシリーズのフレンド情報は空で初期化されるので,
        if( _series <= 0 ) yield break;
        // フレンド情報のロードが終わるまで待機する.
        while( AppPlaygieManager.FriendsProgress[ _series - 1 ] == null )
            yield return null;

        // アイコン表示を行う.
        Dictionary<int, List<MapFriendIcon>> mapFriendDict = MapFriendIcon.CreateListForStage(
            AppPlaygieManager.FriendsProgress[ _series - 1 ] );

        // In collaboration mode no pane takes icons, so every icon falls through to the destroy
        // loop.
        if( _collaboList == null ){
            if( NormalPaneList != null ) {
                foreach ( TourMapStagePane pane in NormalPaneList ) {
                    // Removing the key means a later pane with the same stage number gets no
                    // icons, and those icons are not destroyed either.
                    if ( mapFriendDict.ContainsKey( pane.Info.Stage ) ) {
                        var icons = mapFriendDict[ pane.Info.Stage ];
						pane.AddMapFriendIcon( icons );
						mapFriendDict.Remove( pane.Info.Stage );
                    }
                }
            }
            if( ExtraPaneList != null ) {
                foreach ( TourMapStagePane pane in ExtraPaneList ) {
                    if ( mapFriendDict.ContainsKey( pane.Info.Stage ) ) {
                        var icons = mapFriendDict[ pane.Info.Stage ];
						pane.AddMapFriendIcon( icons );
						mapFriendDict.Remove( pane.Info.Stage );
                    }
                }
            }
        }

        // 配置し忘れたアイコンは壊す.
        foreach( List<MapFriendIcon> icons in mapFriendDict.Values ) {
            foreach( MapFriendIcon icon in icons )  {
                Destroy( icon.gameObject );
            }
        }

        yield return null;
    }

    // 現在の状態 (既読表示/未読表示など) を再計算する.
    public void UpdateState() {
        // Does nothing before Initialize, or when no list was chosen.
        if( CurrentPaneList == null ) return;

        foreach (TourMapStagePane pane in CurrentPaneList)
        {
            // Skips null entries, which in Unity also covers pane objects already destroyed.
            if (pane != null)
            {
                pane.UpdateState(_activeCourse);
            }
        }
    }

    // to normal  ###########################################################
    public void ToNormal() {
        // Switches the shown list without touching the background tint or horizontal direction;
        // only SetParallel changes those.
        CurrentPaneList = NormalPaneList;
        ChangeList(CurrentPaneList);
    }

    // to extra.  ###########################################################
    public void ToExtra()
    {
        CurrentPaneList = ExtraPaneList;
        ChangeList(CurrentPaneList);
    }

    // to parallel.  ########################################################
    public void ToParallel() {
        CurrentPaneList = ParallelPaneList;
        ChangeList(CurrentPaneList);
    }

    // change parallel list/normal list. ####################################
    public void ChangeParallel(){
        // Toggles between parallel and normal: SetParallel picks the new CurrentPaneList, and
        // ChangeList then shows it.
        if (CurrentPaneList == ParallelPaneList) {
            SetParallel(false);
        } else {
            SetParallel(true);
        }
        ChangeList(CurrentPaneList);
    }

    // parallel on/off  ########################################
    void SetParallel(bool isParallel) {
        if (isParallel) {
            CurrentPaneList = ParallelPaneList;
            // Each toggle reverses the horizontal direction and mirrors its offset, so a Value of
            // 0.3 becomes 0.7.
            _background.Texture.color = new Color(0.49019608f,0.0f,0.92156863f,1.0f);
            _backgroundLR.Direction = NguiUVScroller.ScrollDirection.ToRight;
            _backgroundLR.Value = 1 - _backgroundLR.Value;
        } else {
            CurrentPaneList = NormalPaneList;
            _background.Texture.color = new Color(1.0f,1.0f,1.0f,1.0f);
            _backgroundLR.Direction = NguiUVScroller.ScrollDirection.ToLeft;
            _backgroundLR.Value = 1 - _backgroundLR.Value;
        }
    }

    // 通常ステージリストの初期化. ##############################################
    private void InitNormalList(StageInfo targetStage, List<StageInfo> stageInfos) {
        // list init.
        NormalPaneList = new List<TourMapStagePane>();

        // register list.
        UIPanel panel = _normalList.GetComponent<UIPanel>();
        // The clip region is 1280 wide, and its height is the viewport height divided by the base
        // scale, times 1.15; a height of 720 at scale 1 gives 828.
        ViewportCameraZCalculator calc = Object.FindObjectOfType<ViewportCameraZCalculator>();
        float listHeight = calc.Height / _baseScale * 1.15f;
        panel.baseClipRegion = new Vector4(0,0,1280,listHeight);

        // create pane.
        GameObject scroll = Helper.FindChild(_normalList, "Root" , true);
        // min and max start at 0, so the spacer range always includes order 0 even when every
        // Order is positive.
        int max = 0;
        int min = 0;
        int maxStage = 0;
        foreach( StageInfo info in stageInfos ) {
            if ( !info.IsNormal() ) continue;
            GameObject clone = AppManager.Instantiate(_panePrefab,scroll,true);
            TourMapStagePane pane = clone.GetComponent<TourMapStagePane>();
            // Panes stack upward by Order, so order 2 sits at 2 * HEIGHT.
            Helper.SetPosY(clone,TourMapStagePane.HEIGHT * info.Order);
            pane.Init( this, info, OnStageUpdate , TourMapStagePane.PaneType.Auto);
            NormalPaneList.Add( pane );
            min = Mathf.Min(min,info.Order);
            max = Mathf.Max(max,info.Order);
            // Ends as the stage number of the last normal stage in list order.
            maxStage = info.Stage;
        }


        StageInfo nextStage = DataManager.GetStageInfo(_series,maxStage+1);

        GameObject charaClone = AppManager.Instantiate(_seltabexPrefab,scroll,true);
        _normalSeltabex = charaClone.GetComponent<TourMapSeltabex>();
        _normalSeltabex.Init(_series);

        // The marker goes to the target stage's 1-based order, at the course in MainGame.courseNo.
        // The _activeCourse set next is what OnStageUpdate later compares against.
        _normalSeltabex.PutTo(targetStage.Order+1,MainGame.courseNo,false);
        _activeCourse = DataManager.GetCourseInfo(_series,targetStage.Stage,MainGame.courseNo);

        // The normal list reserves goal space above its top pane, but no start space.
        CreateSpacer( scroll, max, min, false, true );
    }

    private void InitExtraList(StageInfo targetStage, List<StageInfo> stageInfos) {
        // list init.
        ExtraPaneList = new List<TourMapStagePane>();

        // register list.
        UIPanel panel = _extraList.GetComponent<UIPanel>();
        ViewportCameraZCalculator calc = Object.FindObjectOfType<ViewportCameraZCalculator>();
        float listHeight = calc.Height / _baseScale * 1.15f;
        panel.baseClipRegion = new Vector4(0,0,1280,listHeight);

        // create pane.
        GameObject scroll = Helper.FindChild(_extraList, "Root" , true);
        int max = 0;
        int min = 0;
        // -1 means unset, so minStage keeps the stage number of the first extra stage in list
        // order.
        int minStage = -1;

        foreach (StageInfo info in stageInfos)
        {
            if (!info.IsExtra()) continue;
            GameObject clone = AppManager.Instantiate(_panePrefab, scroll, true);
            TourMapStagePane pane = clone.GetComponent<TourMapStagePane>();
            // Extra panes sit 560 higher than their order alone would place them; CreateSpacer
            // adds the same 560 through withStart.
            Helper.SetPosY(clone, TourMapStagePane.HEIGHT * info.Order + 560);
            pane.Init(this, info, OnStageUpdate, TourMapStagePane.PaneType.Auto);
            ExtraPaneList.Add(pane);
            min = Mathf.Min(min, info.Order);
            max = Mathf.Max(max, info.Order);
            minStage = minStage < 0 ? info.Stage : minStage;
        }

        StageInfo nextStage = DataManager.GetStageInfo(_series, minStage - 1);

        GameObject charaClone = AppManager.Instantiate(_seltabexPrefab, scroll, true);
        _extraSeltabex = charaClone.GetComponent<TourMapSeltabex>();
        _extraSeltabex.Init(_series);
        // The third argument is true only for the extra list, the same flag MoveTo gets from
        // IsExtra.
        _extraSeltabex.PutTo(targetStage.Order+1,MainGame.courseNo,true);
        _activeCourse = DataManager.GetCourseInfo(_series,targetStage.Stage,MainGame.courseNo);

        CreateSpacer( scroll, max, min, true, false );
    }

    private void InitParallelList(StageInfo targetStage, List<StageInfo> stageInfos) {
        // list init.
        ParallelPaneList = new List<TourMapStagePane>();

        // register list.
        UIPanel panel = _parallelList.GetComponent<UIPanel>();
        ViewportCameraZCalculator calc = Object.FindObjectOfType<ViewportCameraZCalculator>();
        float listHeight = calc.Height / _baseScale * 1.15f;
        panel.baseClipRegion = new Vector4(0,0,1280,listHeight);

        // create pane.
        GameObject scroll = Helper.FindChild(_parallelList, "Root" , true);
        int max = 0;
        int min = 0;

        foreach( StageInfo info in stageInfos ) {
            if ( !info.IsParallel() ) continue;
            GameObject clone = AppManager.Instantiate(_panePrefab,scroll,true);
            TourMapStagePane pane = clone.GetComponent<TourMapStagePane>();
            Helper.SetPosY(clone,TourMapStagePane.HEIGHT * info.Order);
            pane.Init( this, info, OnStageUpdate , TourMapStagePane.PaneType.Auto);
            ParallelPaneList.Add( pane );
            min = Mathf.Min(min,info.Order);
            max = Mathf.Max(max,info.Order);
        }

        GameObject charaClone = AppManager.Instantiate(_seltabexPrefab,scroll,true);
        _parallelSeltabex = charaClone.GetComponent<TourMapSeltabex>();
        _parallelSeltabex.Init(_series);
        _parallelSeltabex.PutTo(targetStage.Order+1,MainGame.courseNo,false);
        _activeCourse = DataManager.GetCourseInfo(_series,targetStage.Stage,MainGame.courseNo);

        // The parallel list reserves neither start nor goal space.
        CreateSpacer( scroll, max, min, false, false );
    }

    // 球磨川Collaboステージリストの初期化. ######################################
    private void InitCollaboList(StageInfo stageInfo) {
        // list init.
        CollaboPaneList = new List<TourMapStagePane>();

        // Takes its series from the target stage instead of the serialized value; Series and
        // WorkerGetProgress then see this one.
        _series = stageInfo.Series;

        // register list.
        UIPanel panel = _collaboList.GetComponent<UIPanel>();
        ViewportCameraZCalculator calc = Object.FindObjectOfType<ViewportCameraZCalculator>();
        float listHeight = calc.Height / _baseScale * 1.15f;
        panel.baseClipRegion = new Vector4(0,0,1280,listHeight);

        // create pane.
        GameObject scroll = Helper.FindChild(_collaboList, "Root" , true);
        // max starts at 1, so the top spacer sits two pane heights up even if only one pane is
        // built.
        int max = 1;
        int min = 0;
        
        // PackID serves as the pane count. Every pane shares the same StageInfo and differs only
        // by type: the first is CollaboFirst and the rest are CollaboSecond, so a count of 3 gives
        // First, Second, Second.
        int paneCount = stageInfo.PackID;
        for( int i = 0; i < paneCount ;i++ ){
            GameObject clone = AppManager.Instantiate(_panePrefab,scroll,true);
            TourMapStagePane pane = clone.GetComponent<TourMapStagePane>();
            TourMapStagePane.PaneType type = i == 0 ? TourMapStagePane.PaneType.CollaboFirst : TourMapStagePane.PaneType.CollaboSecond;
			clone.name = clone.name.Replace("(Clone)", i == 0 ? "First" : "Second" );
			
            Helper.SetPosY(clone,TourMapStagePane.HEIGHT * i);
            pane.Init( this, stageInfo, OnStageUpdate, type );
            CollaboPaneList.Add( pane );
        }

        GameObject charaClone = AppManager.Instantiate(_seltabexPrefab,scroll,true);
        _collaboSeltabex = charaClone.GetComponent<TourMapSeltabex>();
        _collaboSeltabex.Init(stageInfo.Series);

        // The collaboration marker always starts at order 1.
        _collaboSeltabex.PutTo(1,MainGame.courseNo,false);
        _activeCourse = DataManager.GetCourseInfo(stageInfo.Series,stageInfo.Stage,MainGame.courseNo);

        CreateSpacer( scroll, max, min, false, false );
    }

    /// <summary>
    /// Matches the target by reference against each built list, and activates or deactivates every
    /// non-null list root so at most one is visible. If nothing matches, _currentScroll and
    /// _currentSeltabex keep their previous values.
    /// </summary>
    void ChangeList(List<TourMapStagePane> target) {
        bool isNormal = NormalPaneList != null && NormalPaneList == target;
        bool isExtra = ExtraPaneList != null && ExtraPaneList == target;
        bool isParallel = ParallelPaneList != null && ParallelPaneList == target;
        bool isCollabo = CollaboPaneList != null && CollaboPaneList == target;

        if( _normalList != null )   _normalList.gameObject.SetActive(isNormal);
        if( _extraList != null )    _extraList.gameObject.SetActive(isExtra);
        if( _parallelList != null ) _parallelList.gameObject.SetActive(isParallel);
        if( _collaboList != null )  _collaboList.gameObject.SetActive(isCollabo);

        if (isNormal) {
            _currentScroll = _normalList;
            _currentSeltabex = _normalSeltabex;
        } else if ( isExtra ) {
            _currentScroll = _extraList;
            _currentSeltabex = _extraSeltabex;
        } else if (isParallel) {
            _currentScroll = _parallelList;
            _currentSeltabex = _parallelSeltabex;
        } else if( isCollabo ) {
            _currentScroll = _collaboList;
            _currentSeltabex = _collaboSeltabex;
        }

        CurrentPaneList = target;
        foreach (TourMapStagePane pane in CurrentPaneList) {
            pane.UpdateState(_activeCourse);
        }
    }

    // consruck state pane.
    void OnStageUpdate(CourseInfo activeCourse) {
        // Does its work only when there is no active course yet or the course ID changes;
        // otherwise it goes straight to OnMoveComplete, so picking the current course again still
        // highlights it and opens the dialog.
        if( _activeCourse == null || _activeCourse.ID != activeCourse.ID ) {
            CourseInfo _newCourse = activeCourse;
            foreach (TourMapStagePane pane in CurrentPaneList) {
                pane.UpdateCourseState(_newCourse);
            }

            // ステージ移動を行う.
            StageInfo oldStage = _activeCourse == null ? null : DataManager.GetStageInfo(_activeCourse.Series, _activeCourse.Stage );
            StageInfo newStage = DataManager.GetStageInfo(_newCourse.Series, _newCourse.Stage );

            // Distance flattens stage and course into one number, StageMax * Order + Course;
            // StageMax 5, Order 2, Course 3 gives 13. With no previous course, the old distance is
            // 1.
            int oldDistance = oldStage == null ? 1 : oldStage.StageMax * oldStage.Order + _activeCourse.Course;
            int newDistance = newStage.StageMax * newStage.Order + _newCourse.Course;
            int dif = newDistance - oldDistance;
            Debug.Log("Distance: " + newDistance + " - " + oldDistance + " = " + dif );
            // Trace for a jump of 20 with StageMax 5, new Order 4, Course 2: putCourse is
            // (2+14)%5+1 = 2 and putOrder is 16/5 = 3. The marker is put at order 5-3 = 2, course
            // 2, and then moves to order 5, course 2.
            if( Mathf.Abs(dif) >= 15 ) {
                int dir = dif < 0 ? -1 : 1;
                int adjust = 15 * dir;
                int putCourse = (_newCourse.Course + adjust-1) % newStage.StageMax + 1;
                int putOrder = (_newCourse.Course + adjust-1) / newStage.StageMax + 0; // (putCourseと対応させるため-1しない)
                // C# remainders keep the dividend's sign, so with StageMax 5 a putCourse of -3
                // wraps to 2.
                if( putCourse < 0 ) {
                    putCourse += newStage.StageMax;
                }
                if( _newCourse.Course + dif * dir - 1 < 0 ) {
                    putOrder = putOrder - 1;
                }
                Debug.Log("Put -> " + (newStage.Order + 1 - putOrder) + "-" + putCourse +
                    ", Move -> " + (newStage.Order + 1) + "-" + _newCourse.Course);
                _currentSeltabex.PutTo( newStage.Order + 1 - putOrder, putCourse, false );
            }
            // Updated before the move, so WaitAndPopup works with the new course.
            _activeCourse = _newCourse;


            // Blocks input until WaitAndPopup switches the filter off again.
            _inputFilter.SetActive(true);

            // 今回のコースを進めている最中のステージからの移動であれば, ステージは移動しない.
            if( oldDistance != newDistance ) {
                // Courses above 5 carry into the following orders, five per order: order 3, course
                // 7 becomes order 4, course 2.
                int o = newStage.Order + 1;
                int c = _newCourse.Course;
                if ( c > 5 ) {
                    o += (c - 1) / 5;
                    c = (c - 1) % 5 + 1;
                }
                // The callback is set before MoveTo so the marker can report when the move
                // finishes.
                _currentSeltabex.OnMoveComplete = OnMoveComplete;
                _currentSeltabex.MoveTo( o, c, newStage.IsExtra() );
            } else {
                // Same distance means no move, so the popup follows at once.
                OnMoveComplete();
            }
        } else {
            OnMoveComplete();
        }
    }

    void OnMoveComplete() {
        StartCoroutine( WaitAndPopup() );
    }

    /// <summary>
    /// Everything runs before the first yield, so StartCoroutine completes it at once. Every pane
    /// whose stage number matches the active course highlights that course's pane, then the dialog
    /// opens and input is unblocked.
    /// </summary>
    IEnumerator WaitAndPopup(){
		foreach( TourMapStagePane pane in CurrentPaneList ) {
			if( pane.Info.Stage == _activeCourse.Stage ) {
				TourMapCoursePane target = pane.GetCoursePane( _activeCourse );
				if( target != null ) {
					target.SetEffect( true );
				}
			}
		}
		
        PlayConfirmDialog.Create( _activeCourse, null );
        _inputFilter.SetActive( false );
        yield return 0;
    }

    // pane create utility. #################################################

    void CreateSpacer(GameObject root, int topOrder, int bottomOrder, bool withStart, bool withGoal ) {
        UISprite sprite = null;

        ViewportCameraZCalculator calc = Object.FindObjectOfType<ViewportCameraZCalculator>();
        // Each spacer is half the clip height minus one pane; viewport 720 at scale 1 gives (828 -
        // HEIGHT) / 2.
        float spaceHeight = (calc.Height / _baseScale * 1.15f - TourMapStagePane.HEIGHT) / 2;

        // bottom spacer.
        sprite = Helper.InstantiateWithParent("Prefabs/TourMap/Spacer",root,true).GetComponent<UISprite>();
        sprite.gameObject.name = "BottomSpacer";
        // The bottom spacer hangs from one order below the lowest, pivoted at its top so it
        // extends downward.
        Helper.SetPosY(sprite.gameObject,(bottomOrder - 1) * TourMapStagePane.HEIGHT);
        sprite.width = TourMapStagePane.WIDTH;
        sprite.height = TourMapStagePane.HEIGHT;
        sprite.pivot = UIWidget.Pivot.Top;
        sprite.height = (int)spaceHeight;

        // top spacer.
        sprite = Helper.InstantiateWithParent("Prefabs/TourMap/Spacer", root, true).GetComponent<UISprite>();
        sprite.gameObject.name = "TopSpacer";
        float start = withStart ? 560.0f : 0.0f;
        float goal = withGoal ? 560.0f : 0.0f;
        // The top spacer sits one order above the highest, raised 560 each for start and goal, and
        // pivots at its bottom so it extends upward; topOrder 4 with goal only gives 5 * HEIGHT +
        // 560.
        Helper.SetPosY(sprite.gameObject, (topOrder + 1) * TourMapStagePane.HEIGHT + goal + start);
        sprite.width = TourMapStagePane.WIDTH;
        sprite.height = TourMapStagePane.HEIGHT;
        sprite.pivot = UIWidget.Pivot.Bottom;
        sprite.height = (int)spaceHeight;
    }

    /// <summary>
    /// Ready only when every pane reports its resources loaded; an empty list counts as ready.
    /// </summary>
    bool IsReadyList(List<TourMapStagePane> list) {
        bool isNotReady = false;
        foreach (TourMapStagePane pane in list)
        {
            if (!pane.IsReadyResources())
            {
                isNotReady = true;
            }
        }
        return !isNotReady;
    }

    public bool IsReady() {
        return IsReadyList(CurrentPaneList);
    }

    // scroller.
    public void ScrollTo(int order)
    {
        // Turns a pane's local Y into a scroll bar value as 1 - y / measure, so y 300 over a range
        // of 1200 gives 0.75. The order argument indexes CurrentPaneList by position, not by stage
        // Order.
        float measure = Measure();
        float y = CurrentPaneList[order].gameObject.transform.localPosition.y;
        float value = (1 - y / measure);
        Debug.Log(" Scroll To -> " + value + "(" + order + "), AreaHeight -> " + measure + ", TargetPaneY -> " + y);
        _scrollBar.value = value;
    }

    // diff for pane.
    public float Measure()
    {
        // Probes the range by setting the scroll bar to 0 and then 1, reading the list root's Y
        // after each, and restoring the old value; the result is the Y difference between the two
        // ends.
        float max, min;
        float temp = _scrollBar.value;
        _scrollBar.value = 0.0f;
        min = _currentScroll.transform.localPosition.y;
        _scrollBar.value = 1.0f;
        max = _currentScroll.transform.localPosition.y;
        _scrollBar.value = temp;
        Debug.Log("Measure: " + (max - min) + " = " + max + " - " + min);
        return (max - min);
    }

    // new stage open anime. ################################################
    public void StartRouteOpenAnimation(int stage, int course) {
		// Picks the list and marker from the stage's type. The marker is first put one course back
		// on the same order, so course 3 starts at 2.
		StageInfo info = DataManager.GetStageInfo( Series, stage );
		TourMapStagePane target = null;
		List<TourMapStagePane> list = null;
		TourMapSeltabex seltabex = null;
		bool isExtra = false;
		if ( info.IsNormal() ) {
			list = NormalPaneList;
			seltabex = _normalSeltabex;
		} else if ( info.IsExtra() ) {
			list = ExtraPaneList;
			seltabex = _extraSeltabex;
			isExtra = true;
		} else if ( info.IsParallel() ) {
			list = ParallelPaneList;
			seltabex = _parallelSeltabex;
		} else if ( info.IsAddOn() ) {
			list = CollaboPaneList;
			seltabex = _collaboSeltabex;
		} else {
		}

		Debug.Log("RouteOpen: " + (info.Order+1) + "-" + (course-1) + " to " + (info.Order+1) + "-" + course);
		seltabex.PutTo( info.Order + 1, course-1, isExtra );
		// Finds the pane by stage Id; if several match, the last one wins.
		foreach ( TourMapStagePane p in list ) {
			if( p.Info.Id == info.Id ) {
				target = p;
			}
		}
		if( target != null ) {
			// When the animation ends, the newly opened course goes to OnStageUpdate, which moves
			// the marker onto it and opens the dialog.
			target.StartRouteOpenAnimation( course, () => {
				CourseInfo activeCourse = DataManager.GetCourseInfo(Series,stage,course);
				OnStageUpdate(activeCourse);
			} );
		} else {
		}
    }

    // orientation.
    public void RotateOrientation() {
        if (AppManager.IsPortrait())
        {
        }
        else
        {
        }
    }

    // ngui event.
    public void OnScroll_FromNGUI()
    {
        // The vertical background offset follows the list root's Y scaled by 1/9760, so a Y of
        // 4880 gives 0.5.
        _background.Value = _currentScroll.transform.localPosition.y / 9760f;
    }
}
