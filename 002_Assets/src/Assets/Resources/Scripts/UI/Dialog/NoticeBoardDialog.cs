/*
 * Shows a notice board that lists friend updates and information items in fixed, pre-named slots.
 * Create picks the portrait or landscape prefab. Start queues a coroutine, advanced from Update,
 * that waits for the database, refreshes the friend play log, marks the board as shown and then
 * fills the slots.
 */
using System.Collections;
using UnityEngine;

public class NoticeBoardDialog : ScaleInDialog {

    /// <summary>
    /// This flag is static, so once any board has initialized, IsShowed stays true for the rest of
    /// the process.
    /// </summary>
    private static bool _isShowed = false;
    private const string PORTRAIT_PREFAB_PATH = "Prefabs/NoticeBoard/NewsInfo";
    private const string LANDSCAPE_PREFAB_PATH = "Prefabs/NoticeBoard/NewsInfo_Landscape";


    [SerializeField]
    private GameObject _friendItemPrefab;
    [SerializeField]
    private GameObject _infoItemPrefab;

    private WorkerManager _worker = new WorkerManager();

    public static bool IsShowed
    {
        get { return _isShowed; }
        private set { _isShowed = value; }
    }

    public static NoticeBoardDialog Create()
    {
        var path = AppManager.IsPortrait() ? PORTRAIT_PREFAB_PATH : LANDSCAPE_PREFAB_PATH;
        var prefab = Resources.Load<GameObject>(path);
        var obj = AppManager.Instantiate(prefab, null, true);
        var dialog = obj.GetComponent<NoticeBoardDialog>();
        return dialog;
    }

    void Start()
    {
        _worker.AddWorker(WorkerInitialize());
    }

    void Update()
    {
        _worker.Update();
    }

    IEnumerator WorkerInitialize()
    {
        // The play log and information lists are read from DataManager, so nothing is filled until
        // the database is ready.
        while (!DataManager.IsReadyDatabase)
        {
            yield return null;
        }

        DataManager.UpdateFriendPlayLog(DataManager.CreatePlayLogList(), false);
        IsShowed = true;
        Debug.Log("Init Info");

        var list = FriendPlayLog.CreateUpdateLog(DataManager.Volatile.FriendPlayLogMap);

        int count = 1;
        // When neither account is bound, only the alert text is set and no friend items are
        // created, even if updates exist.
        if (!PlaygieController.hasBindedFacebook() && !PlaygieController.hasBindedTwitter())
        {
            Helper.FindChildComponent<UILabel>(gameObject, "AlertLabel", true).text = "FacebookかTwitterを連携すると\n新チャリ走DXで遊んでいる\n友だちの更新情報が追加されます！\n";
        }
        else if (list.Count == 0)
        {
            Helper.FindChildComponent<UILabel>(gameObject, "AlertLabel", true).text = "友だちの更新情報がありません";
        }
        else
        {
            foreach (var notice in list)
            {
                // Slots are named FriendNews1, FriendNews2 and so on. The first missing slot stops
                // the loop, so notices beyond the prefab's slot count are dropped.
                var parent = Helper.FindChild(gameObject, "FriendNews" + count, true);
                if (parent == null)
                {
                    Debug.Log("Friend news parent not found.");
                    break;
                }
                var item = Helper.Instantiate<FriendNewsItem>(_friendItemPrefab, parent);
                item.Init(notice);
                count++;
            }
        }

        // The count is reset so information items start from InfoNews1, and those slots are filled
        // the same way.
        count = 1;
        foreach (var info in DataManager.InformationInfoList)
        {
            var parent = Helper.FindChild(gameObject, "InfoNews" + count, true);
            if (parent == null)
            {
                Debug.Log("Information parent not found.");
                break;
            }
            var item = Helper.Instantiate<InfoNewsItem>(_infoItemPrefab, parent);
            item.Init(info);
            count++;
        }

        yield return 0;
    }
}
