/*
 * Shows a dialog with friend rankings for the current and previous term. Start requests a ranking
 * update and queues a coroutine that waits until the fetch finishes. The coroutine then clones
 * both rankings into local caches, builds one list of RankingListItem rows per term under its own
 * root, and selects the current term. The StateManager is put in a waiting state by OnEnable and
 * moves to an idle state once the lists are built. Update steps both the worker and the state
 * manager each frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FriendRanking : MonoBehaviour {
    public enum TermType {
        Current,
        Previous,
    }
    
    #region property
    private WorkerManager Worker     { get; set; }
    private StateManager  State      { get; set; }
    private TermType       Term { get; set; }

    private ArrayList RankingCache     { get; set; }
    private ArrayList PrevRankingCache { get; set; }

    public bool IsResult {
        get { return _isResult; }
        set { _isResult = value; }
    }
    private bool _isResult = false;

    private GameObject ListRootObject       { get; set; }
    private GameObject PrevListRootObject   { get; set; }
    private bool        IsInitialized       { get; set; }

    private List<RankingListItem> ListItems     { get; set; }
    private List<RankingListItem> PrevListItems { get; set; }

    private UIButton    CloseButton         { get; set; }
    private GameObject  ColiderMask         { get; set; }

    private UILabel NoticeLabel { get; set; }
    
    /// <summary>
    /// Shared by all instances; set in OnEnable and cleared in OnDisable, so it reflects whichever
    /// dialog changed state last.
    /// </summary>
    public static bool IsShowing {
        get { return _isShowing; }
        private set { _isShowing = value; }
    }
    private static bool _isShowing = false;

    /// <summary>
    /// Vertical spacing between rows: row i is placed at y = -i times this value.
    /// </summary>
    [SerializeField] private float HeightBettweenItems = 68.0f;
    #endregion

    private const string OriginalPrefabPath = "Prefabs/FriendBattle/RankingListItem";
    private const string CurrentListRootName = "CurrentListRoot";
    private const string PreviousListRootName = "PreviousListRoot";

    public static void ShowRankingDialog( bool isResult ) {
        GameObject instance = AppManager.Instantiate( Helper.LoadPrefab( "FriendBattle/FriendRanking", "Prefabs/" ), null, true );
        // IsResult is set after instantiation returns, which is still before Start reads it to
        // decide on the close button, collider mask and layer.
        instance.GetComponent<FriendRanking>().IsResult = isResult;
    }

    //===========================================================
    // non private method
    //===========================================================
    public void SetRankingTerm( TermType type ) {
        // Uses the roots and label found in Awake. The notice label shows only when the chosen
        // term has no cached rows, which includes the offline case where the cache stays null.
        Term = type;

        switch( Term ) {
        case TermType.Current:
            ListRootObject.SetActive( true );
            PrevListRootObject.SetActive( false );
            NoticeLabel.gameObject.SetActive( RankingCache == null || RankingCache.Count == 0 );
            break;
        case TermType.Previous:
            ListRootObject.SetActive( false );
            PrevListRootObject.SetActive( true );
            NoticeLabel.gameObject.SetActive( PrevRankingCache == null || PrevRankingCache.Count == 0 );
            break;
        }
    }

    //===========================================================
    // private method
    //===========================================================
    /// <summary>
    /// Awake
    /// </summary>
    private void Awake() {
		ListRootObject         = Helper.FindChild( gameObject, CurrentListRootName, true );
		PrevListRootObject     = Helper.FindChild( gameObject, PreviousListRootName, true );
		
		
		Worker = new WorkerManager();
        State  = new StateManager();

        RankingCache = null;

        ListItems = new List<RankingListItem>();
        PrevListItems = new List<RankingListItem>();

        CloseButton = Helper.FindChildComponent<UIButton>( gameObject, "CloseButton", true );
        ColiderMask = Helper.FindChild( gameObject, "ColiderMask", true );
        NoticeLabel = Helper.FindChildComponent<UILabel>( gameObject, "NoticeLabel", true );

        DebugLog.D( "Awake RankingDialogObject." );
    }

    private void Start() {
        CloseButton.gameObject.SetActive( IsResult );
        ColiderMask.SetActive( IsResult );

        if( IsResult ) {
            // In result mode the whole dialog hierarchy is moved to layer 10.
            Helper.ChangeLayerRecursively( gameObject, 10 );
        }

        FriendRankingManager.UpdateRanking();
        // The update requested on the line above is awaited by this coroutine.
        Worker.AddWorker( WorkerFetchingWait() );
        IsInitialized = false;
    }

    private void OnEnable() {
        IsShowing = true;
        State.ChangeState( StateWaitInitialize );
    }

    private void OnDisable() {
        IsShowing = false;
    }

    private void Update() {
        Worker.Update();
        State.Execute();
    }

    private IEnumerator WorkerFetchingWait() {
        // Delays the first check by one frame.
        yield return 0; //ネットワークがonちょっと遅れても良い感じにしてみる

        // 初期化フラグが立つのを待つ
        while( RankingCache == null ) {
            if( !AppManager.IsOnline() ) {
                break;
            }
            if( !FriendRankingManager.IsFetchingFriendRankingData && ( FriendRankingManager.CurrentFriendRanking != null ) ) {
                RankingCache = FriendRankingManager.CloneRankingData( FriendRankingManager.CurrentFriendRanking );
                PrevRankingCache = FriendRankingManager.CloneRankingData( FriendRankingManager.PreviousFriendRanking );

                break;
            }
            yield return null;
        }

        // Runs once per dialog, after the caches are settled, so rows are built only from the
        // final data.
        InitRankingList();
        SetRankingTerm( TermType.Current );
        State.ChangeState( StateIdle );
    }

    private void StateWaitInitialize() {}
    private void StateIdle() {}

    /// <summary>
    /// Builds current-term rows under ListRootObject and previous-term rows under
    /// PrevListRootObject, each stacked downward from y = 0. Example: with spacing 68, the third
    /// row (i = 2) sits at y = -136. A null cache yields no rows.
    /// </summary>
    private void InitRankingList() {
        int size = ( RankingCache != null ) ? RankingCache.Count : 0;
        for( int i = 0; i < size; i++ ) {
            Binding.cRanking rankingData = (Binding.cRanking)RankingCache[ i ];

            GameObject instance = Helper.InstantiateWithParent( OriginalPrefabPath, ListRootObject, true );
            RankingListItem script = instance.GetComponent<RankingListItem>();

            Helper.SetPosY( instance, i * -HeightBettweenItems );

            script.InitWithData( rankingData );
            
            ListItems.Add( script );

        }

        size = ( PrevRankingCache != null ) ? PrevRankingCache.Count : 0;
        for( int i = 0; i < size; i++ ) {
            Binding.cRanking rankingData = (Binding.cRanking)PrevRankingCache[ i ];

            GameObject instance = Helper.InstantiateWithParent( OriginalPrefabPath, PrevListRootObject, true );
            RankingListItem script = instance.GetComponent<RankingListItem>();

            Helper.SetPosY( instance, i * -HeightBettweenItems );

            script.InitWithData( rankingData );

            PrevListItems.Add( script );
        }
    }

    private void Close() {
        Destroy( gameObject );
    }

    //===========================================================
    // input event
    //===========================================================
    /// <summary>
    /// 閉じるボタンを押されたときに呼ばれる。
    /// </summary>
    public void OnCloseButtonClick() {
		AudioManager.SeOut( SeDataIndex.SE_CANCEL );

        Close();
    }
    
    /// <summary>
    /// Refreshes the present status of every row in both terms, including the hidden one.
    /// </summary>
    public void UpdateFriendPresentStatus() {
        foreach( RankingListItem item in ListItems ) {
            item.UpdatePresentStatus();
        }

        foreach( RankingListItem item in PrevListItems ) {
            item.UpdatePresentStatus();
        }
    }
}
