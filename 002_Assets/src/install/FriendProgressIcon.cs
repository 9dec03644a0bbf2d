/*
 * Builds friend progress icons from a ranking list and loads each friend's thumbnail. The two
 * static builders split each ranking score into a stage (score / 10) and a course (the last
 * digit). They skip the local player and zero scores, cap how many icons they keep, instantiate
 * the icon prefab under the current scene object and group the icons by stage or by course. Each
 * icon's Inittialize stores the ranking and queues a coroutine on its own WorkerManager. Update
 * steps that coroutine every frame until the friend's icon texture is ready and assigned to the
 * UITexture.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FriendProgressIcon : MonoBehaviour
{
    #region property
    private UITexture     ThumbTex   { get; set; }
    private UISprite      BaseSprite { get; set; }
    private WorkerManager WorkerMng { get; set; }

    /// <summary>
    /// Local Y of the base sprite as laid out in the prefab, read once in Awake. Reverse mirrors
    /// the sprite around zero using this offset.
    /// </summary>
    private float IconDiffHeight    { get; set; }
    #endregion

    #region SpaceWidth
    public const float SpaceWidth = 58.0f;
    #endregion

    #region プレハブ
    private const string OriginalPrefabPath = "Prefabs/FriendProgressIcon";
    #endregion
    
    #region Thumbnail Property
    private Texture2D _thumbnail;
    
    public Texture2D Thumbnail {
        get {
            return this._thumbnail;
        }
        set {
            // Without a UITexture the value is dropped entirely, so the getter keeps returning the
            // previous texture.
            if (this.ThumbTex == null) return;
            this._thumbnail = value;
            this.ThumbTex.mainTexture = this._thumbnail;
        }
    }
    #endregion
    
    #region Stage Property
    private int _stage;
    public  int Stage {
        get {
            return this._stage ;
        }
        protected set {
            this._stage = value;
        }
    }
    #endregion

    #region Course Property
    private int _cource;
    public  int Course {
        get {
            return this._cource ;
        }
        protected set {
            this._cource = value;
        }
    }
    #endregion

    #region Ranking Property
    private Binding.cRanking _ranking;
    public  Binding.cRanking Ranking {
        get {
            return this._ranking ;
        }
        protected set {
            this._ranking = value;
        }
    }
    #endregion
    
    #region CreateListForStage
    /// <summary>
    /// Returns icons keyed by stage, read in list order. The cap counts runs of consecutive kept
    /// entries with the same stage: the first of a run gets count 0 and later ones 1, 2 and so on,
    /// so at most six are kept per run. A stage that reappears after a different one starts a new
    /// run.
    /// </summary>
    public static Dictionary<int,FriendProgressIconList> CreateListForStage(ArrayList rankingList)
    {
        Dictionary<int,FriendProgressIconList> buf
            = new Dictionary<int, FriendProgressIconList>();

        int rl = rankingList.Count;

        int stageCount = -1;
        int count      = 0;
        for ( int r = 0; r < rl; r++ )
        {
            Binding.cRanking rank = (Binding.cRanking)rankingList[ r ];
            
            string playgieID =  rank.friend.playgieId;
            
            int score = rank.score;
            
            // Example: score 57 gives stage 5, and course 7 in the course builder.
            int stage = score / 10;

            // 自分をスキップ
            if( PlaygieController.checkPlaygieIdIsMine( playgieID ) ) {
                continue;
            }
            
            if( score == 0 ) {
                continue;
            }

            // Checked after the self and zero-score filters, so skipped entries neither count
            // toward a run nor break it. Example: seven consecutive friends on stage 3 get counts
            // 0 to 6, and only the seventh is dropped.
            if (stageCount == stage) {
                count++;
                if (count > 5) continue;
            } else {
                count = 0;
                stageCount = stage;
            }
            
            FriendProgressIconList list;
            if ( !buf.TryGetValue(stage,out list) )
            {
                list = new FriendProgressIconList();
                buf.Add(stage,list);
            }

            GameObject instance = Helper.InstantiateWithParent( OriginalPrefabPath, AppManager.CurrentSceneObject, true );
            FriendProgressIcon iconScript = instance.GetComponent<FriendProgressIcon>();
            iconScript.Inittialize( rank );
            
            list.List.Add( iconScript );
        }
        
        return buf;
    }
    
    /// <summary>
    /// Returns icons for one stage, keyed by course. Every kept entry has stage stageNo, so the
    /// counter never resets after the first kept entry. The whole result therefore holds at most
    /// six icons across all courses.
    /// </summary>
    public static Dictionary<int,FriendProgressIconList> CreateListForCourse(int stageNo, ArrayList rankingList)
    {
        Dictionary<int,FriendProgressIconList> buf
            = new Dictionary<int, FriendProgressIconList>();
        int rl = rankingList.Count;

        var stageCount = -1;
        var count      = 0;
        for ( int r = 0; r < rl; r++ )
        {
            FriendProgressIconList list = null;
            Binding.cRanking rank = (Binding.cRanking)rankingList[ r ];

            string playgieID =  rank.friend.playgieId;

            int score = rank.score;

            // Remainder of score divided by 10; for score 57 this is 7.
            int course = score - (score / 10) * 10;
            
            int stage = score / 10;

            if( stage != stageNo ) {
                continue;
            }
            
            // 自分をスキップ
            if( PlaygieController.checkPlaygieIdIsMine( playgieID ) ) {
                continue;
            }
            
            if( score == 0 ) {
                continue;
            }

            if (stageCount == stage) {
                count++;
                if (count > 5) continue;
            } else {
                count = 0;
                stageCount = stage;
            }

            if ( ! buf.TryGetValue(course,out list) )
            {
                list = new FriendProgressIconList();
                buf.Add(course,list);
            }

            GameObject instance = Helper.InstantiateWithParent( OriginalPrefabPath, AppManager.CurrentSceneObject, true );
            FriendProgressIcon iconScript = instance.GetComponent<FriendProgressIcon>();
            iconScript.Inittialize( rank );
            
            list.List.Add( iconScript );
        }
        return buf;
    }
    #endregion

    /// <summary>
    /// 初期化
    /// </summary>
    public void Inittialize( Binding.cRanking ranking ) {
        // Needs WorkerMng, which Awake creates, so this must run after the icon has awoken.
        this.Ranking = ranking;

        int score = ranking.score;
        this.Stage  = score / 10;
        this.Course = score - ( this.Stage * 10 );

        // The thumbnail load is stepped only by this component's Update, so it advances only while
        // the icon is active and enabled.
        WorkerMng.AddWorker( WorkerInitialize() );
    }
        
    /// <summary>
    /// 反転セット
    /// </summary>
    public void Reverse( bool isReverse ) {
        // Example: with the base sprite at y = 20 in the prefab, reversing moves it to y = -20 and
        // sets its Y scale to -1. Passing false restores y = 20 and scale 1.
        Helper.SetPosY( BaseSprite.gameObject, IconDiffHeight * ( isReverse ? -1.0f : 1.0f ) );
        Helper.SetScaleY( BaseSprite.gameObject, ( isReverse ? -1.0f : 1.0f ) );
    }

    //===========================================================
    // private method
    //===========================================================
    /// <summary>
    /// Awake
    /// </summary>
    private void Awake() {
        ThumbTex   = gameObject.GetComponent<UITexture>();
        BaseSprite = Helper.FindChildComponent<UISprite>( gameObject, "ThumbnailBaseSprite", true );
        IconDiffHeight = BaseSprite.gameObject.transform.localPosition.y;

        WorkerMng     = new WorkerManager();
    }

	/// <summary>
    /// Update
    /// </summary>
    private void Update() {
        WorkerMng.Update();
    }

    /// <summary>
    /// キャラクターアイコンの初期化
    /// </summary>
    private IEnumerator WorkerInitialize() {
        // A friend with an empty id never gets a thumbnail, and the prefab's own texture stays.
        if( Ranking.friend.playgieId.Length == 0 ) {
            yield break;
        }

        // 画像チェック
        Texture2D texture = null;
        // Polls once per frame for as long as the icon is not available. Once checkIcon reports
        // it, the texture is fetched and the loop ends, even if that fetch returns null, which
        // leaves the thumbnail untouched.
        while( texture == null ) {
            if( PlaygieController.checkIcon( Ranking.friend.playgieId ) ) {
                texture = PlaygieController.getIconTexture( Ranking.friend.playgieId );
                break;
            }
            yield return null;
        }

        if( texture != null ) {
            Thumbnail = texture;
        }
    }
}

/// <summary>
/// Holds the icons that share one stage or course key; the list starts empty.
/// </summary>
public class FriendProgressIconList
{
    public List<FriendProgressIcon> List { get; set; }
    
    public FriendProgressIconList()
    {
        List = new List<FriendProgressIcon>(0);
    }
}
