/*
 * Places friend markers on the tour map. The static builders turn ranking entries into one icon
 * per friend, and each icon decodes its stage and course from the score, then fetches the friend's
 * thumbnail asynchronously. Initialize queues a coroutine on WorkerMng, and Update advances it
 * every frame, so the thumbnail appears once PlaygieController reports the icon is ready. Icons
 * can be grouped by stage, which lets callers stack them and show a count badge.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MapFriendIcon : MonoBehaviour
{
    public const float SpaceWidth = 58f;
    private const string OriginalPrefabPath = "Prefabs/TourMap/MapFriendIcon";


    [SerializeField]
    private UITexture _thumbTex;
    [SerializeField]
    private UISprite _baseSprite;
    [SerializeField]
    private UILabel _numLabel;
    [SerializeField]
    private GameObject _numBase;

    private Texture2D _thumbnail;

    private int _series;
    private int _stage;
    private int _cource;
    private Binding.cRanking _ranking;

    /// <summary>
    /// WorkerMng is created in the constructor, so it exists before Initialize queues work on it.
    /// </summary>
    public MapFriendIcon()
    {
        WorkerMng = new WorkerManager();
    }

    private WorkerManager WorkerMng { get; set; }
    private float IconDiffHeight { get; set; }

    public Texture2D Thumbnail
    {
        get
        {
            return _thumbnail;
        }
        set
        {
            // When no texture component is wired, the assigned value is dropped and _thumbnail
            // keeps its old value.
            if (_thumbTex == null)
            {
                return;
            }
            _thumbnail = value;
            _thumbTex.mainTexture = _thumbnail;
        }
    }

    public int Series
    {
        get
        {
            return _series;
        }
        protected set
        {
            _series = value;
        }
    }

    public int Stage
    {
        get
        {
            return _stage;
        }
        protected set
        {
            _stage = value;
        }
    }

    public int Course
    {
        get
        {
            return _cource;
        }
        protected set
        {
            _cource = value;
        }
    }

    public Binding.cRanking Ranking
    {
        get
        {
            return _ranking;
        }
        protected set
        {
            _ranking = value;
        }
    }

    public void SetNumberOfStack(int number)
    {
        // The badge stays hidden for a single icon, and a stack of 3 shows the badge with "3".
        _numBase.SetActive(number > 1);
        _numLabel.text = string.Empty + number;
    }

    public static List<MapFriendIcon> CreateList(ArrayList rankingList)
    {
        var iconList = new List<MapFriendIcon>();
        var c = rankingList.Count;
        for (int i = 0; i < c; ++i)
        {
            var ranking = (Binding.cRanking)rankingList[i];
            var playgieId = ranking.friend.playgieId;
            var score = ranking.score;
            // The player's own entry and zero scores are skipped, so the result can be shorter
            // than rankingList.
            if (PlaygieController.checkPlaygieIdIsMine(playgieId))
            {
                continue;
            }
            if (score == 0)
            {
                continue;
            }

            var targetObject = Helper.InstantiateWithParent(OriginalPrefabPath, AppManager.CurrentSceneObject);
            var icon = targetObject.GetComponent<MapFriendIcon>();
            icon.Initialize(ranking);
            iconList.Add(icon);
        }
        return iconList;
    }

    public static Dictionary<int, List<MapFriendIcon>> CreateListForStage(ArrayList rankingList)
    {
        var iconDict = new Dictionary<int, List<MapFriendIcon>>();
        var c = rankingList.Count;
        for (int i = 0; i < c; ++i)
        {
            var ranking = (Binding.cRanking)rankingList[i];
            var playgieId = ranking.friend.playgieId;
            var score = ranking.score;
            // Entries are keyed by score / 10, the same stage number that Initialize derives, so
            // scores 31 and 34 share the list under key 3.
            var stageNo = score / 10;
            if (PlaygieController.checkPlaygieIdIsMine(playgieId))
            {
                continue;
            }
            if (score == 0)
            {
                continue;
            }

            List<MapFriendIcon> list;
            // A stage's list is created with its first kept entry, so only stages with at least
            // one friend icon appear as keys.
            if (!iconDict.TryGetValue(stageNo, out list))
            {
                list = new List<MapFriendIcon>();
                iconDict.Add(stageNo, list);
            }

            var targetObject = Helper.InstantiateWithParent(OriginalPrefabPath, AppManager.CurrentSceneObject);
            var icon = targetObject.GetComponent<MapFriendIcon>();
            icon.Initialize(ranking);
            list.Add(icon);
        }
        return iconDict;
    }

    public void Initialize(Binding.cRanking ranking)
    {
        this.Ranking = ranking;

        var s = ranking.score;
        // The score packs stage and course as stage * 10 + course, so a score of 37 gives Stage 3
        // and Course 7.
        this.Stage = s / 10;
        this.Course = s - (this.Stage * 10);
        // The thumbnail is loaded by the queued coroutine, which moves forward only when Update
        // runs.
        WorkerMng.AddWorker(WorkerInitialize());
    }

    void Awake()
    {
        // Records the base sprite's local y offset when the object wakes.
        IconDiffHeight = _baseSprite.gameObject.transform.localPosition.y;
    }

    void Update()
    {
        WorkerMng.Update();
    }

    IEnumerator WorkerInitialize()
    {
        // An empty ID ends the coroutine at once and leaves the thumbnail unset.
        if (Ranking.friend.playgieId.Length == 0)
        {
            yield break;
        }
        Texture2D texture = null;
        // Polls once per frame until PlaygieController reports the icon is ready, then takes the
        // texture. If that call returns null, Thumbnail is left as it was.
        while (texture == null)
        {
            if (PlaygieController.checkIcon(Ranking.friend.playgieId))
            {
                texture = PlaygieController.getIconTexture(Ranking.friend.playgieId);
                break;
            }
            yield return null;
        }
        if (texture != null)
        {
            Thumbnail = texture;
        }
        yield break;
    }

    /// <summary>
    /// Builds ten sample rankings. Integer Random.Range excludes its upper bound, so scores run
    /// from 11 to 94 with a course digit of 1 to 4, and the entry at index 2 is flagged as self.
    /// </summary>
    public static ArrayList CreateDummyProgress()
    {
        var list = new ArrayList();
        for (int i = 0; i < 10; ++i)
        {
            var d = new Binding.cRanking();
            d.rank = i + 1;
            d.score = (UnityEngine.Random.Range(1, 10) * 10) + UnityEngine.Random.Range(1, 5);
            d.isSelf = i == 2 ? 1 : 0;
            d.isFriend = 1;
            d.friend.playgieId = "1000003";
            d.friend.isUsingApp = 1;
            d.friend.name = (d.isFriend == 1 ? "Friend" : "Other") + "_" + i;
            list.Add(d);
        }
        return list;
    }
}
