/*
 * Central static access point to the game's master data, save data and per-session data, all held
 * on one singleton instance and reached through static properties. On Start it queues a worker
 * that loads a tab-separated master database text. In debug builds with the local flag set, the
 * text comes from a bundled resource; otherwise it comes from the server, falling back to a cached
 * copy and then to the bundled resource when the download fails. InitDatabase fills the lookup
 * maps one section at a time, and only then does IsReadyDatabase become true, so callers of the
 * lookup methods should first wait on WaitForReadyDatabase. Other helpers check and download the
 * asset bundles a stage depends on, decide whether a day boundary has passed since a saved date,
 * and build and persist a friend play log.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using StringSplitOptions = System.StringSplitOptions;

/// <summary>
/// データマネージャ
/// </summary>
public class DataManager : SingletonMonoBehaviour<DataManager>
{

    // ==============================================
    // セーブ不要データ
    // ==============================================

    //--------------------------------
    // フィールドインスペクタ用
    //--------------------------------

    // デバッグフラグ
    [SerializeField]
    private bool _isDebug;

    /// <summary>デバッグビルドか否か</summary>
    public static bool IsDebug
    {
        // Like every static accessor in this class, this reads through
        // SingletonMonoBehaviour<DataManager>.Instance, so it works only once that instance
        // exists.
        get { return SingletonMonoBehaviour<DataManager>.Instance._isDebug; }
    }

    // ローカルデータベースを使用するフラグ
    [SerializeField]
    private bool _useLocalDatabase;

    /// <summary>ローカルのデータベース情報を使うかどうか</summary>
    public static bool UseLocalDatabase
    {
        // The local-database flag has effect only when the debug flag is also on. With the debug
        // flag off, this is false whatever the inspector value is.
        get { return IsDebug && SingletonMonoBehaviour<DataManager>.Instance._useLocalDatabase; }
    }

    // 全開放フラグ
    [SerializeField]
    private bool _isAllOpen;

    /// <summary>
    /// 全要素を解放するかのフラグ
    /// デバッグ用なので本番には存在しない
    /// </summary>
    public static bool IsAllOpen
    {
        get
        {
            // Reading is gated on IsDebug, so a true value has no effect outside debug.
            return IsDebug && SingletonMonoBehaviour<DataManager>.Instance._isAllOpen;
        }
        set
        {
            // The setter writes the field even when the debug flag is off. Reads still return
            // false in that case, because the getter checks IsDebug first.
            SingletonMonoBehaviour<DataManager>.Instance._isAllOpen = value;
        }
    }

    [SerializeField]
    private bool _isInvincible;

    //--------------------------------
    // フィールド:一般
    //--------------------------------

    private string _detabaseSource;

    /// <summary>静的データベースのロード完了済みか否か</summary>
    private bool _isReadyDatabase;

    /// <summary>静的データベースのロード完了済みか否か</summary>
    public static bool IsReadyDatabase
    {
        // Set to true only after InitDatabase has parsed every section. WorkerGetDatabase and
        // WaitForReadyDatabase poll this value every frame.
        get { return SingletonMonoBehaviour<DataManager>.Instance._isReadyDatabase; }
        private set { SingletonMonoBehaviour<DataManager>.Instance._isReadyDatabase = value; }
    }

    // シリアライズ対象外のデータ
    private Dictionary<string, string> _constData = new Dictionary<string, string>();

    /// <summary>
    /// 各種定数のダウンロード情報
    /// </summary>
    public static Dictionary<string, string> ConstData
    {
        // Filled by ReadConstDataData from the ConstData section. The id is the key and the raw
        // string is the value.
        get { return SingletonMonoBehaviour<DataManager>.Instance._constData; }
        private set { SingletonMonoBehaviour<DataManager>.Instance._constData = value; }
    }

    /// <summary>
    /// Keyed by flag id, with the parsed integer from the FlagChecker section as the value.
    /// GetFlagChecker treats any non-zero value as enabled.
    /// </summary>
    private Dictionary<string, int> _flagChecker = new Dictionary<string, int>();

    /// <summary>
    /// 条件付き機能のダウンロード情報
    /// </summary>
    public static Dictionary<string, int> FlagChecker
    {
        get { return SingletonMonoBehaviour<DataManager>.Instance._flagChecker; }
        private set { SingletonMonoBehaviour<DataManager>.Instance._flagChecker = value; }
    }

    /// <summary>
    /// Keyed by id, with the integer from the DxGatya section as the value. It is read by
    /// GetDxGatya.
    /// </summary>
    private Dictionary<string, int> _dxGatya = new Dictionary<string, int>();

    /// <summary>
    /// DXガチャ条件情報
    /// </summary>
    public static Dictionary<string, int> DxGatya
    {
        get
        {
            return SingletonMonoBehaviour<DataManager>.Instance._dxGatya;
        }
        private set
        {
            SingletonMonoBehaviour<DataManager>.Instance._dxGatya = value;
        }
    }

    /// <summary>
    /// Lines of the InfoPopupUrl_Android section, kept in file order, one entry per row.
    /// </summary>
    private List<string> _infoPopupUrl = new List<string>();

    /// <summary>
    /// お知らせ情報
    /// </summary>
    public static List<string> InfoPopupUrl
    {
        get { return SingletonMonoBehaviour<DataManager>.Instance._infoPopupUrl; }
        private set { SingletonMonoBehaviour<DataManager>.Instance._infoPopupUrl = value; }
    }

    /// <summary>
    /// Keyed by message id. Escaped "\n" sequences are already turned into real line breaks when
    /// each row is loaded.
    /// </summary>
    private Dictionary<string, string> _snsMessage = new Dictionary<string, string>();

    /// <summary>
    /// SNSメッセージ情報
    /// </summary>
    public static Dictionary<string, string> SnsMessage
    {
        get { return SingletonMonoBehaviour<DataManager>.Instance._snsMessage; }
        private set { SingletonMonoBehaviour<DataManager>.Instance._snsMessage = value; }
    }

    private List<MessageToPlaygieId> _messageToPlaygieIdList = new List<MessageToPlaygieId>();

    /// <summary>
    /// プレイギィIDで表示するメッセージ
    /// </summary>
    public static List<MessageToPlaygieId> MessageToPlaygieIdList
    {
        get { return SingletonMonoBehaviour<DataManager>.Instance._messageToPlaygieIdList; }
        private set { SingletonMonoBehaviour<DataManager>.Instance._messageToPlaygieIdList = value; }
    }

    private List<InformationInfo> _informationInfoList = new List<InformationInfo>();

    /// <summary>
    /// あんしんアイテム情報のリスト
    /// </summary>
    public static List<InformationInfo> InformationInfoList
    {
        get { return SingletonMonoBehaviour<DataManager>.Instance._informationInfoList; }
        private set { SingletonMonoBehaviour<DataManager>.Instance._informationInfoList = value; }
    }

    /// <summary>
    /// グランプリ情報(現在)
    /// </summary>
    public static GrandPrixInfo CurrentGrandPrixInfo
    {
        // Unlike most data here, this is a static auto-property rather than a field on the
        // instance. ReadGrandPrixData assigns it from the row flagged as current, and a later row
        // with the same flag replaces an earlier one.
        get; private set;
    }

    /// <summary>
    /// グランプリ情報(前回)
    /// </summary>
    public static GrandPrixInfo PrevGrandPrixInfo
    {
        // Receives every GrandPrix row whose current flag is not 1. If several such rows exist,
        // the last one read wins.
        get; private set;
    }

    private Dictionary<int, UIPackInfo> _uiPackInfoMap = new Dictionary<int, UIPackInfo>();

    /// <summary>
    /// UIPack情報のマップ
    /// </summary>
    public static Dictionary<int, UIPackInfo> UIPackInfoMap
    {
        get { return SingletonMonoBehaviour<DataManager>.Instance._uiPackInfoMap; }
        private set { SingletonMonoBehaviour<DataManager>.Instance._uiPackInfoMap = value; }
    }

    /// <summary>
    /// Keyed by item id from the Item section. The FromSpecialStageID, FromTourID and FromProductID
    /// lookups scan its values linearly.
    /// </summary>
    private Dictionary<int, ShopItemInfo> _shopItemInfoMap = new Dictionary<int, ShopItemInfo>();

    /// <summary>
    /// ショップアイテム情報のマップ
    /// </summary>
    public static Dictionary<int, ShopItemInfo> ShopItemInfoMap
    {
        get { return SingletonMonoBehaviour<DataManager>.Instance._shopItemInfoMap; }
        private set { SingletonMonoBehaviour<DataManager>.Instance._shopItemInfoMap = value; }
    }

    private Dictionary<int, ShopItemInfo> _itemInfoMap = new Dictionary<int, ShopItemInfo>();

    /// <summary>
    /// Only ReadCourseDataData adds to this map, and it skips rows whose name is empty.
    /// </summary>
    private Dictionary<int, CourseDataInfo> _courseDataInfoMap = new Dictionary<int, CourseDataInfo>();

    /// <summary>
    /// コース情報のマップ
    /// </summary>
    public static Dictionary<int, CourseDataInfo> CourseDataInfoMap
    {
        get { return SingletonMonoBehaviour<DataManager>.Instance._courseDataInfoMap; }
        private set { SingletonMonoBehaviour<DataManager>.Instance._courseDataInfoMap = value; }
    }

    /// <summary>
    /// Keyed by the Id that StageInfo exposes after construction. Most stage lookups below iterate
    /// the whole map instead of using the key.
    /// </summary>
    private Dictionary<int, StageInfo> _stageInfoMap = new Dictionary<int, StageInfo>();

    /// <summary>
    /// ステージ情報マップ
    /// </summary>
    public static Dictionary<int, StageInfo> StageInfoMap
    {
        get { return SingletonMonoBehaviour<DataManager>.Instance._stageInfoMap; }
        private set { SingletonMonoBehaviour<DataManager>.Instance._stageInfoMap = value; }
    }

    private Dictionary<int, ThemeInfo> _themeInfoMap = new Dictionary<int, ThemeInfo>();

    /// <summary>
    /// テーマ情報のマップ
    /// </summary>
    public static Dictionary<int, ThemeInfo> ThemeInfoMap
    {
        get { return SingletonMonoBehaviour<DataManager>.Instance._themeInfoMap; }
        private set { SingletonMonoBehaviour<DataManager>.Instance._themeInfoMap = value; }
    }

    /// <summary>
    /// Maps a theme name to its id and is filled alongside ThemeInfoMap. A repeated theme name
    /// makes Dictionary.Add throw during loading.
    /// </summary>
    private Dictionary<string, int> _themeIdMap = new Dictionary<string, int>();

    /// <summary>
    /// テーマ名をIDにするマップ
    /// </summary>
    private static Dictionary<string, int> ThemeIdMap
    {
        get { return SingletonMonoBehaviour<DataManager>.Instance._themeIdMap; }
        set { SingletonMonoBehaviour<DataManager>.Instance._themeIdMap = value; }
    }

    /// <summary>
    /// Keyed by course ID. Series, stage and course numbers are stored in each entry and matched by
    /// linear scans.
    /// </summary>
    private Dictionary<int, CourseInfo> _courseInfoMap = new Dictionary<int, CourseInfo>();

    /// <summary>
    /// コース情報のマップ
    /// </summary>
    public static Dictionary<int, CourseInfo> CourseInfoMap
    {
        get { return SingletonMonoBehaviour<DataManager>.Instance._courseInfoMap; }
        private set { SingletonMonoBehaviour<DataManager>.Instance._courseInfoMap = value; }
    }

    private Dictionary<int, LoginBonusInfo> _loginBonusInfoMap = new Dictionary<int, LoginBonusInfo>();

    /// <summary>
    /// ログインボーナス情報マップ
    /// </summary>
    public static Dictionary<int, LoginBonusInfo> LoginBonusInfoMap
    {
        get { return SingletonMonoBehaviour<DataManager>.Instance._loginBonusInfoMap; }
        private set { SingletonMonoBehaviour<DataManager>.Instance._loginBonusInfoMap = value; }
    }

    /// <summary>
    /// A running maximum of the Day column across LoginBonus rows, starting from 0.
    /// </summary>
    private int _loginBonusMaxDay;

    /// <summary>
    /// ログインボーナスの最大日数
    /// </summary>
    public static int LoginBonusMaxDay
    {
        get { return SingletonMonoBehaviour<DataManager>.Instance._loginBonusMaxDay; }
        private set { SingletonMonoBehaviour<DataManager>.Instance._loginBonusMaxDay = value; }
    }

    //--------------------------------
    // ワーカー
    //--------------------------------

    private WorkerManager _workerManager = new WorkerManager();

    // ==============================================
    // セーブ対象データ
    // ==============================================

    private SaveData _saveData;

    /// <summary>
    /// セーブデータ
    /// </summary>
    public static SaveData SaveData
    {
        // Created in Awake and replaced by nothing else in this class; Save persists it.
        get { return SingletonMonoBehaviour<DataManager>.Instance._saveData; }
        private set { SingletonMonoBehaviour<DataManager>.Instance._saveData = value; }
    }

    // ==============================================
    // 一時保存データ
    // ==============================================

    private VolatileData _volatileData;

    /// <summary>
    /// 一時保存データ
    /// </summary>
    public static VolatileData Volatile
    {
        // Created in Awake. UpdateFriendPlayLog refills its FriendPlayLogMap.
        get { return SingletonMonoBehaviour<DataManager>.Instance._volatileData; }
        private set { SingletonMonoBehaviour<DataManager>.Instance._volatileData = value; }
    }

    #region UnityMessages
    /// <summary>
    /// The save and per-session data objects are created only when CheckInstance returns true, so a
    /// rejected duplicate instance does not replace them.
    /// </summary>
    void Awake()
    {
        if (CheckInstance())
        {
            SaveData = new SaveData();
            Volatile = new VolatileData();
        }
    }

    void Start()
    {
        // Queues the database load as a coroutine-style worker. It advances only through the
        // Update call below, not through StartCoroutine.
        _workerManager.AddWorker(WorkerGetDatabase());
    }

    void Update()
    {
        // Steps every queued worker once per frame; this drives WorkerGetDatabase and anything
        // else added to _workerManager.
        _workerManager.Update();
    }
    #endregion

    /// <summary>
    /// セーブデータのセーブ
    /// </summary>
    public static void Save()
    {
        // Delegates to SaveData.Save. Methods that change save data, such as UnlockTourFirstHalf
        // and UpdateFriendPlayLog, call this right after.
        SaveData.Save();
    }

    public static void UnlockDX2StageFirstHalf()
    {
        // Opens stages 1 through 6 of tour 2 and clears courses 1 to 5 of stages 1 through 5.
        UnlockTourFirstHalf(2, 6);
    }

    public static void UnlockDX3StageFirstHalf()
    {
        // Opens stages 1 through 5 of tour 3 and clears courses 1 to 5 of stages 1 through 4.
        UnlockTourFirstHalf(3, 5);
    }

    /// <summary>
    /// Unlocks stages 1 through stageId of the given tour and marks courses 1 to 5 of every stage
    /// before the last as cleared. The medal costs of newly unlocked stages are summed, passed to
    /// SetTotalMedalPassStage, and the result is saved.
    /// </summary>
    private static void UnlockTourFirstHalf(int tourId, int stageId)
    {
        int totalMedalPassStage = 0;
        // The medal cost for stage i is read from position i of this list. The list is built in
        // StageInfoMap iteration order.
        List<StageInfo> seriesStageInfo = DataManager.GetSeriesStageInfo(tourId);
        for (int i = 1; i <= stageId; ++i)
        {
            // Stages that are already unlocked add nothing to the medal total, so calling this
            // again sets a total of 0.
            if (SaveData.GetTitle(tourId).IsUnlockStage(i) == false)
            {
                SaveData.GetTitle(tourId).UnlockStage(i);
                Debug.Log(i + "/" + seriesStageInfo[i].UnlockMedals);
                totalMedalPassStage += seriesStageInfo[i].UnlockMedals;
            }

            // The last stage of the range is unlocked but its courses are left untouched.
            if (i != stageId)
            {
                // The bound j < 6 clears courses 1 through 5.
                for (int j = 1; j < 6; ++j)
                {
                    SaveData.GetTitle(tourId).ClearCourse(i, j);
                }
            }
        }
        SaveData.SetTotalMedalPassStage(totalMedalPassStage);
        Save();
    }

    
    /* ゲッター */
    #region 定数系
    public static string GetTwitter_AndroidMessage()
    {
        return GetSnsMessage("Twitter_Android");
    }

    public static string GetTwitter_iOSMessage()
    {
        return GetSnsMessage("Twitter_iOS");
    }

    public static string GetLINE_AndroidMessage()
    {
        return GetSnsMessage("Line_Android");
    }
    
    public static string GetLINE_iOSMessage()
    {
        return GetSnsMessage("Line_iOS");
    }

    /// <summary>
    /// A missing key is logged as an error and yields whatever TryGetValue leaves in msg. The four
    /// Twitter and LINE getters above are fixed-key shortcuts to this method.
    /// </summary>
    public static string GetSnsMessage(string key)
    {
        string msg = null;
        if (SnsMessage.TryGetValue(key, out msg) == false)
        {
            Debug.LogError("ERROR DataManager.GetUIPackInfo: Invalid Pack Id");
        }
        return msg;
    }

    /// <summary>
    /// Returns true only when the flag is present and non-zero. A missing id is logged and then
    /// treated as 0, so the result is false.
    /// </summary>
    public static bool GetFlagChecker(string id)
    {
        int flg = 0;
        if (FlagChecker.TryGetValue(id, out flg) == false)
        {
            Debug.LogError("ERROR DataManager.GetUIPackInfo: Invalid Pack Id");
        }
        if (flg == 0)
        {
            return false;
        }
        return true;
    }

    public static bool GetDxGatya(string id)
    {
        // For the "Norvoria" id only, this first looks up the application version string as a key
        // in the same table. If that entry is set, the answer is false regardless of the id's own
        // flag. The inner call uses a different id, so it does not recurse further.
        if (id == "Norvoria" && GetDxGatya(Application.version))
        {
            return false;
        }

        int flg = 0;
        if (DxGatya.TryGetValue(id, out flg) == false)
        {
            Debug.LogError("ERROR DataManager.GetUIPackInfo: Invalid Pack Id");
        }
        // As in GetFlagChecker, both a zero value and a missing id give false.
        if (flg == 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 定数を取得 
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static string GetConstData(string id)
    {
        // A missing id is only logged; the caller receives whatever TryGetValue leaves in the out
        // value.
        string constData = string.Empty;
        if (ConstData.TryGetValue(id, out constData) == false)
        {
            Debug.LogError("ERROR DataManager.GetUIPackInfo: Invalid Pack Id");
        }
        return constData;
    }
    #endregion

    #region 静的データベース系情報取得

    /// <summary>
    /// UI情報の取得
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static UIPackInfo GetUIPackInfo(int id)
    {
        // Direct key lookup. An unknown id logs an error and returns null.
        UIPackInfo info = null;
        if (UIPackInfoMap.TryGetValue(id, out info) == false)
        {
            Debug.LogError("ERROR DataManager.GetUIPackInfo: Invalid Pack Id");
        }
        return info;
    }

    /// <summary>
    /// ショップアイテム情報の取得
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static ShopItemInfo GetShopItemInfo(int id)
    {
        ShopItemInfo info = null;
        if (ShopItemInfoMap.TryGetValue(id, out info) == false)
        {
            Debug.LogError("ERROR DataManager.GetShopItemInfo: Invalid item Id");
        }
        return info;
    }

    /// <summary>
    /// ショップアイテム情報の取得
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static ShopItemInfo GetShopItemInfoFromSpecialStageID(int id)
    {
        // Linear scan over all shop items. When several items match, the first one in dictionary
        // iteration order is returned.
        foreach (ShopItemInfo shopItemInfo in ShopItemInfoMap.Values)
        {
            // ItemTypeが2（特別なコース届くアイテム）の時のみ特別なコースID($Paramに格納)で比較できる
            if (shopItemInfo.ItemType == 2)
            {
                int specialStageID;
                // Items whose Param is not an integer are skipped silently instead of causing an
                // error.
                if (int.TryParse(shopItemInfo.Param, out specialStageID))
                {
                    if (specialStageID == id)
                    {
                        return shopItemInfo;
                    }
                }
            }
        }

        Debug.LogWarning("ERROR DataManager.GetShopItemInfoFromSpecialStageID: Invalid stage_id -> " + id);
        return null;
    }

    /// <summary>
    /// Same scan as the special-stage lookup, but it matches item type 5 with Param parsed as the
    /// tour id. No match logs a warning and returns null.
    /// </summary>
    public static ShopItemInfo GetShopItemInfoFromTourID(int id)
    {
        foreach (ShopItemInfo shopItemInfo in ShopItemInfoMap.Values)
        {
            // ItemTypeが5（ツアー解放アイテム）の時のみTourID($Paramに格納)で比較できる
            if (shopItemInfo.ItemType == 5)
            {
                int tourId;
                if (int.TryParse(shopItemInfo.Param, out tourId))
                {
                    if (tourId == id)
                    {
                        return shopItemInfo;
                    }
                }
            }
        }

        Debug.LogWarning("ERROR DataManager.GetShopItemInfoFromTourID: Invalid tour_id -> " + id);
        return null;
    }

    /// <summary>
    /// すでに購入したTourかどうかを返す
    /// </summary>
    /// <param name="tourId"></param>
    /// <returns></returns>
    public static bool isPurcharsedTour(int tourId)
    {
        // A tour with no type-5 shop item counts as not purchased.
        ShopItemInfo shopItemInfo = GetShopItemInfoFromTourID(tourId);
        if (shopItemInfo == null)
        {
            return false;
        }
        // Linear search over the saved purchase flags by product ID. The stored flag is returned,
        // and a product with no saved entry counts as not purchased.
        foreach (KeyValuePair<string, bool> keyValuePair in SaveData.TourPurchasedFlagMap)
        {
            if (keyValuePair.Key == shopItemInfo.ProductID)
            {
                return keyValuePair.Value;
            }
        }
        return false;
    }

    /// <summary>
    /// ショップアイテム情報の取得
    /// </summary>
    /// <param name="productId"></param>
    /// <returns></returns>
    public static ShopItemInfo GetShopItemInfoFromProductID(string productId)
    {
        // Compares with Equals on each item's ProductID, so an item whose ProductID is null would
        // throw here. A miss logs an error and returns null.
        foreach (ShopItemInfo shopItemInfo in ShopItemInfoMap.Values)
        {
            if (shopItemInfo.ProductID.Equals(productId))
            {
                return shopItemInfo;
            }
        }

        Debug.LogError("ERROR DataManager.GetShopItemInfoFromProductID: Invalid product id -> " + productId);
        return null;
    }
    #endregion
    #region アドベンチャー系情報取得

    /// <summary>
    /// ステージデータの取得
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static CourseDataInfo GetCourseDataInfo(int id)
    {
        // Plain key lookup into CourseDataInfoMap; a miss logs an error and returns null.
        CourseDataInfo dataInfo = null;
        if (CourseDataInfoMap.TryGetValue(id, out dataInfo) == false)
        {
            Debug.LogError("ERROR DataManager.GetCourseDataInfo: Invalid Pack Id");
        }
        return dataInfo;
    }

    /// <summary>
    /// ステージ情報取得
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static StageInfo GetStageInfoFromId(int id)
    {
        // A miss is logged at normal level, not as an error, and null is returned.
        StageInfo info = null;
        if (StageInfoMap.TryGetValue(id, out info) == false)
        {
            Debug.Log("DataManager.GetStageInfo: Invalid Stage Id -> " + id);
        }
        return info;
    }

    /// <summary>
    /// ステージ情報取得
    /// </summary>
    /// <param name="stage"></param>
    /// <returns></returns>
    public static StageInfo GetStageInfo(int stage)
    {
        // Uses the series currently held in MainGame.series.
        return GetStageInfo(MainGame.series, stage);
    }

    /// <summary>
    /// ステージ情報取得
    /// </summary>
    /// <param name="stage"></param>
    /// <returns></returns>
    public static StageInfo GetStageInfo(int series, int stage)
    {
        // Linear scan for the entry whose Stage and Series both match. Dictionary iteration order
        // decides which one wins if several match.
        StageInfo info = null;

        foreach (KeyValuePair<int, StageInfo> pair in StageInfoMap)
        {
            info = pair.Value;

            if (info.Stage == stage && info.Series == series)
            {
                return info;
            }
        }

        Debug.Log("DataManager.GetStageInfo: Invalid Stage Id");
        return info;
    }

    /// <summary>
    /// Order規準で例え必要メダルが欠かれるステージがない最初のステージ情報
    /// </summary>
    /// <param name="series"></param>
    /// <param name="stageType"></param>
    /// <returns></returns>
    public static StageInfo GetFirstOrderStageInfo(int series, StageInfo.StageType stageType)
    {
        // Picks, among stages of the given series and type, the one with the smallest Order, or
        // null if none match.
        StageInfo info = null;
        StageInfo ret = null;
        int minimumOrder = int.MaxValue;

        foreach (KeyValuePair<int, StageInfo> pair in StageInfoMap)
        {
            info = pair.Value;

            if (info.Series == series && info.Type == (int)stageType)
            {
                // The strict comparison keeps the first entry seen on a tie. For example, with
                // Orders 3, 1, 1 the second entry is returned.
                if (info.Order < minimumOrder)
                {
                    minimumOrder = info.Order;
                    ret = info;
                }
            }
        }

        return ret;
    }

    /// <summary>
    /// Order規準で例え必要メダルが欠かれるステージがない最後のステージ情報
    /// </summary>
    /// <param name="series"></param>
    /// <param name="stageType"></param>
    /// <returns></returns>
    public static StageInfo GetLastOrderStageInfo(int series, StageInfo.StageType stageType)
    {
        // Mirror of GetFirstOrderStageInfo that keeps the largest Order, starting from
        // int.MinValue.
        StageInfo info = null;
        StageInfo ret = null;
        int maximumOrder = int.MinValue;

        foreach (KeyValuePair<int, StageInfo> pair in StageInfoMap)
        {
            info = pair.Value;

            if (info.Series == series && info.Type == (int)stageType)
            {
                // On a tie, the earliest entry with the largest Order stays selected.
                if (info.Order > maximumOrder)
                {
                    maximumOrder = info.Order;
                    ret = info;
                }
            }
        }

        return ret;
    }

    /// <summary>
    /// ステージ情報取得
    /// </summary>
    /// <param name="theme"></param>
    /// <returns></returns>
    public static StageInfo GetStageInfoFromTheme(ThemeInfo theme)
    {
        // Matches a stage by comparing its MapName with the theme's Name; the first hit is
        // returned.
        StageInfo info = null;

        foreach (KeyValuePair<int, StageInfo> pair in StageInfoMap)
        {
            info = pair.Value;

            if (info.MapName == theme.Name)
            {
                return info;
            }
        }

        Debug.Log("DataManager.GetStageInfoFromTheme: Invalid MapName");
        return info;
    }

    /// <summary>
    /// シリーズに含まれるステージ情報取得
    /// </summary>
    /// <param name="series"></param>
    /// <returns></returns>
    public static List<StageInfo> GetSeriesStageInfo(int series)
    {
        // Collects every stage of the series in StageInfoMap iteration order. The list is empty
        // when no stage matches.
        List<StageInfo> list = new List<StageInfo>();

        StageInfo info = null;

        foreach (KeyValuePair<int, StageInfo> pair in StageInfoMap)
        {
            info = pair.Value;

            if (info.Series == series)
            {
                list.Add(info);
            }
        }

        return list;
    }

    /// <summary>
    /// テーマIDの取得
    /// </summary>
    /// <param name="themeName"></param>
    /// <returns></returns>
    public static int GetThemeId(string themeName)
    {
        // The name is looked up in ThemeIdMap, which is filled from the Theme section.
        int ret = -1;

        if (ThemeIdMap.TryGetValue(themeName, out ret) == false)
        {
            Debug.LogError("ERROR DataManager.GetThemeId: Invalid Theme Name");
        }
        return ret;
    }

    /// <summary>
    /// テーマバージョンの取得
    /// </summary>
    /// <param name="id">テーマのId</param>
    /// <returns></returns>
    public static int GetThemeVersion(int id)
    {
        // A null theme from GetThemeInfo becomes version -1 here.
        ThemeInfo themeInfo = GetThemeInfo(id);

        if (themeInfo == null)
        {
            // 取得するテーマが存在しない場合
            // 無効な値にして、アセットバンドルをダウンロードしてもらう
            return -1;
        }

        // Otherwise the Version column of the theme row is returned.
        return themeInfo.Version;
    }

    /// <summary>
    /// テーマ情報の取得
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static ThemeInfo GetThemeInfo(int id)
    {
        // Key lookup into ThemeInfoMap; a miss logs the id and returns null.
        ThemeInfo info = null;
        if (ThemeInfoMap.TryGetValue(id, out info) == false)
        {
            Debug.LogError("ERROR DataManager.GetThemeInfo: Invalid Theme Id -> " + id);
        }
        return info;
    }

    /// <summary>
    /// テーマ情報の取得
    /// </summary>
    /// <param name="themeName"></param>
    /// <returns></returns>
    public static ThemeInfo GetThemeInfo(string themeName)
    {
        // Two-step lookup: name to id through ThemeIdMap, then id to info.
        return GetThemeInfo(GetThemeId(themeName));
    }

    /// <summary>
    /// コース情報の取得
    /// </summary>
    /// <param name="series"></param>
    /// <param name="stage"></param>
    /// <param name="course"></param>
    /// <returns></returns>
    public static CourseInfo GetCourseInfo(int series, int stage, int course)
    {
        // Linear scan that skips entries until series, stage and course all match. A miss logs an
        // error and returns null.
        CourseInfo info = null;

        foreach (KeyValuePair<int, CourseInfo> pair in CourseInfoMap)
        {
            info = pair.Value;

            if (series != info.Series)
            {
                continue;
            }
            if (stage != info.Stage)
            {
                continue;
            }
            if (course != info.Course)
            {
                continue;
            }

            return info;
        }

        Debug.LogError("ERROR DataManager.GetCourseInfo: Invalid Course -> Series" + series + " " + stage + "-" + course);

        return null;
    }

    /// <summary>
    /// ステージに含まれるコース情報の取得
    /// </summary>
    /// <param name="stageInfo"></param>
    /// <returns></returns>
    public static List<CourseInfo> GetStageCourseInfo(StageInfo stageInfo)
    {
        // Gathers every course whose series and stage equal the given stage's, in CourseInfoMap
        // order, without sorting by course number.
        List<CourseInfo> dataList = new List<CourseInfo>();

        CourseInfo info = null;

        foreach (KeyValuePair<int, CourseInfo> pair in CourseInfoMap)
        {
            info = pair.Value;

            if (stageInfo.Series != info.Series)
            {
                continue;
            }
            if (stageInfo.Stage != info.Stage)
            {
                continue;
            }

            dataList.Add(info);
        }

        return dataList;
    }

    /// <summary>
    /// 表示できるテーマのリストを返す。
    /// </summary>
    /// <returns></returns>
    public static List<ThemeInfo> GetShowableThemeList()
    {
        // The list is built with one fixed named theme always at index 0, whether or not its
        // bundle is cached. It is followed by every other theme whose bundle ThemeBundleLoader
        // reports as cached.
        List<ThemeInfo> ret = new List<ThemeInfo>();
        ret.Add(DataManager.GetThemeInfo("DX3_Hikakin"));
        foreach (ThemeInfo info in ThemeInfoMap.Values)
        {
            if (ThemeBundleLoader.IsCached(info))
            {
                // This name check keeps the fixed theme from appearing twice when it is also
                // cached.
                if (info.Name != "DX3_Hikakin")
                {
                    ret.Add(info);
                }
            }
        }

        return ret;
    }

    /// <summary>
    /// ステージの依存バンドルがキャッシュされている
    /// </summary>
    /// <param name="info">ステージ情報</param>
    /// <param name="needThemes">返却値・ダウンロードするテーマのリスト</param>
    /// <param name="needBgms">返却値・ダウンロードするBGMのリスト</param>
    /// <returns></returns>
    public static bool CheckCachedAllDependencies(StageInfo info, ref List<ThemeInfo> needThemes, ref Dictionary<string, int> needBgms)
    {
        // Collects the courses of the stage, then the distinct themes they use, then the distinct
        // BGMs of those themes. It reports whether the UI, course, theme and BGM bundles are all
        // cached, adding any missing theme or BGM to the ref outputs.
        List<CourseInfo> courseInfos = DataManager.GetStageCourseInfo(info);
        Dictionary<int, ThemeInfo> themeInfoList = new Dictionary<int, ThemeInfo>();
        Dictionary<string, int> bgmInfoList = new Dictionary<string, int>();

        bool isCachedUI = true;
        bool isCachedCource = true;
        bool isCachedTheme = true;
        bool isCachedBgm = true;

        // Null outputs are created here. Non-null ones are appended to and de-duplicated, so one
        // pair of collections can gather needs across several stages.
        if (needThemes == null)
        {
            needThemes = new List<ThemeInfo>();
        }

        if (needBgms == null)
        {
            needBgms = new Dictionary<string, int>();
        }

        // UI and course bundle state is only reported through the return value; nothing is added
        // to an output for them.
        isCachedUI = UIBundleLoader.IsCached(info);
        isCachedCource = CourseBundleLoader.IsCached(info);

        foreach (CourseInfo courseInfo in courseInfos)
        {
            // Themes are de-duplicated by theme id before any cache check, so a theme shared by
            // several courses is checked once.
            if (themeInfoList.ContainsKey(courseInfo.Theme) == false)
            {
                themeInfoList.Add(courseInfo.Theme, DataManager.GetThemeInfo(courseInfo.Theme));
            }
        }

        foreach (ThemeInfo themeInfo in themeInfoList.Values)
        {
            // Each BGM is paired with the Version of the first theme that names it; later themes
            // with the same BgmName do not change that version.
            if (bgmInfoList.ContainsKey(themeInfo.BgmName) == false)
            {
                bgmInfoList.Add(themeInfo.BgmName, themeInfo.Version);
            }

            // A theme is added to needThemes only if the list does not already contain that same
            // object.
            if (ThemeBundleLoader.IsCached(themeInfo) == false)
            {
                isCachedTheme = false;

                if (needThemes.Contains(themeInfo) == false)
                {
                    needThemes.Add(themeInfo);
                }
            }
        }

        foreach (KeyValuePair<string, int> bgmInfo in bgmInfoList)
        {
            // A BGM is treated as cached only for the name and version pair checked here.
            if (BgmBundleLoader.IsCached(bgmInfo.Key, bgmInfo.Value) == false)
            {
                isCachedBgm = false;

                if (needBgms.ContainsKey(bgmInfo.Key) == false)
                {
                    needBgms.Add(bgmInfo.Key, bgmInfo.Value);
                }
            }
        }

        // True only when all four kinds are cached. A stage with no courses has no themes or BGMs,
        // so the result then depends on UI and course alone.
        return isCachedUI && isCachedCource && isCachedTheme && isCachedBgm;
    }
    #endregion

    /// <summary>
    /// 必要なリソースをダウンロードするワーカー
    /// </summary>
    /// <param name="needThemes"></param>
    /// <param name="needBgms"></param>
    /// <param name="errorCallback"></param>
    /// <param name="successCallback"></param>
    /// <returns></returns>
    public static IEnumerator DownloadDependencies(List<StageInfo> needStages, List<ThemeInfo> needThemes, Dictionary<string, int> needBgms, System.Action errorCallback, System.Action successCallback = null)
    {
        // When offline, the coroutine ends at once and calls neither callback.
        if (AppManager.CheckOnline() == false)
        {
            yield break;
        }

        // Downloads run one after another in a fixed order: UI bundles per stage, then course
        // bundles per stage, then themes, then BGMs. A single dialog shows overall progress and a
        // file counter throughout.
        LoadingProgressDialog dialog = LoadingProgressDialog.Create();

        //雑な見積もり
        int totalFiles = needStages.Count + needThemes.Count + needBgms.Count;
        // Each kind of file gets a fixed weight, and the progress bar shares are the weights
        // divided by their total. For one stage, two themes and one BGM, the total is 300 + 10 +
        // 1600 + 1200 = 3110, so each theme moves the bar about 800 / 3110 ≈ 0.26.
        float weightUI = 300;
        float weightCourse = 10;
        float weightTheme = 800;
        float weightBgm = 1200;
        // When every list is empty this total is 0, and the float divisions below give infinite or
        // NaN rates. No loop then reads them, and the bar is set straight to 1.
        float weightTotatl = (needStages.Count * weightUI) + (needStages.Count * weightCourse) + (needThemes.Count * weightTheme) + (needBgms.Count * weightBgm);
        float weightRateUI = weightUI / weightTotatl;
        float weightRateCourse = weightCourse / weightTotatl;
        float weightRateTheme = weightTheme / weightTotatl;
        float weightRateBgm = weightBgm / weightTotatl;
        float progress = 0;

        dialog.FileTotal = totalFiles;
        Debug.Log("Download file total -> " + totalFiles);

        // Used only for the loading-time log at the end.
        System.DateTime beginTime = System.DateTime.Now;

        // Each loader is polled every frame until IsDone. Meanwhile the bar shows the completed
        // share plus the loader's partial progress scaled by its weight rate.
        foreach (StageInfo info in needStages)
        {
            UIBundleLoader uiLoader = new UIBundleLoader(info);
            while (uiLoader.IsDone == false)
            {
                dialog.Progress = progress + (uiLoader.Progress * weightRateUI);
                yield return null;
            }

            // The first failure of any kind closes the dialog, calls errorCallback if one was
            // given, and stops; files already downloaded are kept and successCallback is never
            // called.
            if (uiLoader.Error != null)
            {
                dialog.Close();
                if (errorCallback != null)
                {
                    errorCallback();
                }
                yield break;
            }

            // The completed share only grows by whole weight rates, so after the last file it sums
            // to 1 apart from float rounding.
            progress += weightRateUI;
            dialog.Progress = progress;

            dialog.FileProgress++;
        }

        // Course bundles do not advance FileProgress, which keeps the counter matched to
        // totalFiles, where each stage is counted once.
        foreach (StageInfo info in needStages)
        {
            CourseBundleLoader courseLoader = new CourseBundleLoader(info);
            while (courseLoader.IsDone == false)
            {
                dialog.Progress = progress + (courseLoader.Progress * weightRateCourse);
                yield return null;
            }

            if (courseLoader.Error != null)
            {
                dialog.Close();
                if (errorCallback != null)
                {
                    errorCallback();
                }
                yield break;
            }

            progress += weightRateCourse;
            dialog.Progress = progress;
        }

        // Theme bundles come third; each success adds one to FileProgress.
        foreach (ThemeInfo info in needThemes)
        {
            ThemeBundleLoader themeLoader = new ThemeBundleLoader(info);
            while (themeLoader.IsDone == false)
            {
                dialog.Progress = progress + (themeLoader.Progress * weightRateTheme);
                yield return null;
            }

            if (themeLoader.Error != null)
            {
                dialog.Close();
                if (errorCallback != null)
                {
                    errorCallback();
                }
                yield break;
            }

            progress += weightRateTheme;
            dialog.Progress = progress;

            dialog.FileProgress++;
        }

        // BGM bundles come last and are identified by name and version.
        foreach (KeyValuePair<string, int> pair in needBgms)
        {
            BgmBundleLoader bgmLoader = new BgmBundleLoader(pair.Key, pair.Value);
            while (bgmLoader.IsDone == false)
            {
                dialog.Progress = progress + (bgmLoader.Progress * weightRateBgm);
                yield return null;
            }

            if (bgmLoader.Error != null)
            {
                dialog.Close();
                if (errorCallback != null)
                {
                    errorCallback();
                }
                yield break;
            }

            progress += weightRateBgm;
            dialog.Progress = progress;

            dialog.FileProgress++;
        }

        // The bar is forced to exactly 1 before the final one-frame wait.
        dialog.Progress = 1;
        //1F後ダイアログを閉じる前に演出のために待機するとアニメーションが有効化されている
        //ダイアログを閉じるタイミングアニメーションの開始をダイアログから呼ぶ必要があるので
        //1F待つだけにとりあえずしておく
        yield return null;
        Debug.Log("Loading Time -> " + (System.DateTime.Now - beginTime));

        // On success the callback runs before the dialog is closed.
        if (successCallback != null)
        {
            successCallback();
        }
        dialog.Close();
    }

    /// <summary>
    /// Silently prepares the bundles of one stage with no dialog and no callbacks. It stops quietly
    /// at the first failed loader and ends at once when everything is already cached.
    /// </summary>
    public static IEnumerator CacheDependencies(int series, int stage)
    {
        StageInfo firstStage = DataManager.GetStageInfo(series, stage);
        List<ThemeInfo> needThemes = null;
        Dictionary<string, int> needBgms = null;

        // The ref outputs start as null, so CheckCachedAllDependencies creates them and fills them
        // with only the missing themes and BGMs.
        bool isCache = CheckCachedAllDependencies(firstStage, ref needThemes, ref needBgms);

        if (isCache)
        {
            yield break;
        }

        // Once anything is missing, the UI and course loaders are always created, even if those
        // two bundles were already cached.
        UIBundleLoader uiLoader = new UIBundleLoader(firstStage);
        while (uiLoader.IsDone == false)
        {
            yield return null;
        }

        if (uiLoader.Error != null)
        {
            yield break;
        }

        Debug.Log("-- UI ready.");

        CourseBundleLoader courseLoader = new CourseBundleLoader(firstStage);
        while (courseLoader.IsDone == false)
        {
            yield return null;
        }

        if (courseLoader.Error != null)
        {
            yield break;
        }

        Debug.Log("-- Course ready.");

        // Only themes and BGMs reported missing are fetched, one at a time in list order.
        foreach (ThemeInfo info in needThemes)
        {
            ThemeBundleLoader themeLoader = new ThemeBundleLoader(info);
            while (themeLoader.IsDone == false)
            {
                yield return null;
            }

            if (themeLoader.Error != null)
            {
                yield break;
            }

        }

        Debug.Log("-- Theme ready.");

        foreach (KeyValuePair<string, int> pair in needBgms)
        {
            BgmBundleLoader bgmLoader = new BgmBundleLoader(pair.Key, pair.Value);
            while (bgmLoader.IsDone == false)
            {
                yield return null;
            }

            if (bgmLoader.Error != null)
            {
                yield break;
            }
        }

        Debug.Log("-- BGM ready.");
    }

    /// <summary>
    /// 表示できるテーマからランダムに一つ返す
    /// </summary>
    /// <returns>The showable theme.</returns>
    public static ThemeInfo GetShowableTheme()
    {
        // Because GetShowableThemeList always adds its fixed entry, the list has at least one
        // element; null is returned only if that never happens.
        ThemeInfo ret = null;
        List<ThemeInfo> showableThemeList = GetShowableThemeList();
        if (showableThemeList.Count > 0)
        {
            // Random.Range with int arguments excludes the upper bound, so any index from 0 to
            // Count - 1 can be drawn.
            ret = showableThemeList[Random.Range(0, showableThemeList.Count)];
        }
        return ret;
    }



    /// <summary>
    /// 前回ログインボーナスをもらった日から日付が変わったか
    /// </summary>
    /// <returns></returns>
    public static bool CheckDayPastFromLastLogin()
    {
        // Uses the saved date of the last login-bonus check.
        return CheckDayPast(DataManager.SaveData.LastLoginDate);
    }


    /// <summary>
    /// 前回お知らせを読んだ日から日付が変わったか
    /// </summary>
    /// <returns></returns>
    public static bool CheckDayPastFromLastNotice()
    {
        // Uses the saved date the notices were last read.
        return CheckDayPast(DataManager.SaveData.LastNoticeDate);
    }

    /// <summary>
    /// Treats 8 o'clock local time as the day boundary, combined with the result of
    /// DateUtil.CompareDay between now and the saved date. A saved date later than now always gives
    /// false.
    /// </summary>
    private static bool CheckDayPast(System.DateTime targetDate)
    {
        if (System.DateTime.Now < targetDate)
        {
            return false;
        }

        int diff = DateUtil.CompareDay(System.DateTime.Now, targetDate);
        // When the saved time was at or after 8, true requires both a positive compare result and
        // a current hour of 8 or later. Saved at 09:00 with a positive compare and now 07:00 gives
        // false, and at 08:30 gives true.
        if (targetDate.Hour >= 8)
        {
            if (diff > 0)
            {
                if (System.DateTime.Now.Hour >= 8)
                {
                    return true;
                }
            }
        }
        else if (targetDate.Hour < 8)
        {
            // When the saved time was before 8, a positive compare result is enough. Otherwise a
            // current hour of 8 or later is enough, so saved at 07:30 and now 08:15 gives true.
            if (diff > 0)
                return true;
            else if (System.DateTime.Now.Hour >= 8)
                return true;
        }

        return false;
    }

    /// <summary>
    /// フレンド情報から今週の記録リストを作る
    /// </summary>
    /// <returns></returns>
    public static Dictionary<string, PlayLogData> CreatePlayLogList()
    {
        // With no friend list available, null is returned instead of an empty map.
        if (AppPlaygieManager.Friends == null)
        {
            return null;
        }

        // フレンド情報から辞書を作る
        Dictionary<string, PlayLogData> logMap = new Dictionary<string, PlayLogData>();

        // 自分
        PlayLogData logData = new PlayLogData();
        // The player's own entry is added first and keyed by their own id. A friend record with
        // the same id is then skipped by the duplicate check below.
        logData.playgieID = PlaygieController.getMyPlaygieId();
        logData.name = DataManager.SaveData.UserName;
        logMap.Add(logData.playgieID, logData);

        // フレンド
        foreach (Binding.cFriend cFriend in AppPlaygieManager.Friends)
        {
            // Duplicate friend ids are also skipped, since Dictionary.Add would throw on them.
            if ( logMap.ContainsKey(cFriend.playgieId) == true )
            {
                continue;
            }
            logData = new PlayLogData();
            logData.playgieID = cFriend.playgieId;
            logData.name = cFriend.name;
            logMap.Add(logData.playgieID, logData);
        }

        //---------------------
        // デイリータイムアタック進捗状況
        //---------------------
        for (int tourID = 0; tourID < 3; tourID++)
        {
            // Tour progress is read for indexes 0 to 2, matching the three slots that
            // UpdateFriendPlayLog copies. Scores for ids not in the map are ignored.
            if (AppPlaygieManager.FriendsProgress[tourID] != null)
            {
                foreach (Binding.cRanking score_data in AppPlaygieManager.FriendsProgress[tourID])
                {
                    if (logMap.ContainsKey(score_data.friend.playgieId) == false)
                    {
                        continue;
                    }
                    // Each score lands in the tour slot with the same index as the progress list
                    // it came from.
                    logMap[score_data.friend.playgieId].tourProgress[tourID] = score_data.score;
                }
            }
        }

        //---------------------
        // グランプリフレンドランキング
        //---------------------
        {
            // The grand prix rank, score and try count come from the current friend ranking, for
            // known ids only. Entries absent from the ranking keep the defaults of a new
            // PlayLogData.
            if (FriendRankingManager.CurrentFriendRanking != null)
            {
                foreach (Binding.cRanking score_data in FriendRankingManager.CurrentFriendRanking)
                {
                    if (logMap.ContainsKey(score_data.friend.playgieId) == false)
                    {
                        continue;
                    }
                    logMap[score_data.friend.playgieId].gpRank = score_data.rank;
                    logMap[score_data.friend.playgieId].gpScore = score_data.score;
                    // The try count is derived from the ranking record by
                    // FriendRankingManager.GetTries.
                    logMap[score_data.friend.playgieId].gpTries = FriendRankingManager.GetTries(score_data);
                }
            }
        }

        return logMap;
    }

    /// <summary>
    /// Compares the new play log with the one saved last time and rebuilds
    /// Volatile.FriendPlayLogMap from it, marking each player as new or attaching their previous
    /// values. Unless told otherwise, it then saves the new log as the baseline for the next
    /// comparison.
    /// </summary>
    public static void UpdateFriendPlayLog(Dictionary<string, PlayLogData> newLogMap, bool withSaveOldLog = true)
    {
        // 前回データを辞書化
        Dictionary<string, PlayLogData> oldLogMap = null;
        // The previous log is the saved JSON array. If deserialization yields null, oldLogMap
        // stays null and every player counts as new.
        PlayLogData[] dataList = (PlayLogData[])JsonFx.Json.JsonReader.Deserialize(SaveData.FriendPlayLogJson, typeof(PlayLogData[]));
        if (dataList != null)
        {
            oldLogMap = new Dictionary<string, PlayLogData>();
            for (int i = 0; i < dataList.Length; ++i)
            {
                // The old map is keyed by player id; a repeated id in the saved array would make
                // Add throw here.
                oldLogMap.Add(dataList[i].playgieID, dataList[i]);
            }
        }

        // 今回データをVolatileに格納
        Volatile.FriendPlayLogMap.Clear();
        // The volatile map is cleared first, so it ends up holding exactly the players in
        // newLogMap.
        foreach (PlayLogData newLog in newLogMap.Values)
        {
            // 新規 or 差分は毎回格納
            FriendPlayLog pushLog = new FriendPlayLog();
            pushLog.PlaygieID = newLog.playgieID;
            pushLog.Name = newLog.name;

            //---------------------
            // 今回データをコピー
            //---------------------

            pushLog.IsNew = (oldLogMap == null) || (oldLogMap.ContainsKey(newLog.playgieID) == false);

            pushLog.GPRank = newLog.gpRank;
            pushLog.GPScore = newLog.gpScore;
            pushLog.GPTries = newLog.gpTries;

            pushLog.ProgressList[0] = newLog.tourProgress[0];
            pushLog.ProgressList[1] = newLog.tourProgress[1];
            pushLog.ProgressList[2] = newLog.tourProgress[2];

            // 新規でなければ前回データもコピー
            if (pushLog.IsNew == false)
            {
                //---------------------
                // 前回データをコピー
                //---------------------
                PlayLogData oldLog = oldLogMap[newLog.playgieID];

                // Previous values are copied only for players present in the old log. New players
                // keep whatever defaults FriendPlayLog gives its Prev fields.
                pushLog.PrevGPRank = oldLog.gpRank;
                pushLog.PrevGPScore = oldLog.gpScore;
                pushLog.PrevGPTries = oldLog.gpTries;

                pushLog.PrevProgressList[0] = oldLog.tourProgress[0];
                pushLog.PrevProgressList[1] = oldLog.tourProgress[1];
                pushLog.PrevProgressList[2] = oldLog.tourProgress[2];
            }

            // Keyed by player id, which is unique because newLogMap itself is keyed by that id.
            Volatile.FriendPlayLogMap.Add(pushLog.PlaygieID, pushLog);
        }

        // 今回データをセーブ
        if (withSaveOldLog == true)
        {
            // The map values are copied into an array so the JSON has the same array shape that
            // the read at the top of this method deserializes.
            PlayLogData[] logList = new PlayLogData[newLogMap.Count];
            int index = 0;
            foreach (PlayLogData log in newLogMap.Values)
            {
                logList[index] = log;
                ++index;
            }

            // The serialized log replaces the saved one and is written immediately. The next call
            // therefore treats this call's data as the previous state.
            string json = JsonFx.Json.JsonWriter.Serialize(logList);
            SaveData.FriendPlayLogJson = json;
            Save();

            Debug.Log("--- FriendPlayLog ---\n" + json);
        }
    }

    #region 静的データベース系のロード

    /// <summary>
    /// 静的データベースのロードワーカー
    /// </summary>
    /// <returns>The get database.</returns>
    private IEnumerator WorkerGetDatabase()
    {
        // Logs a streaming-assets path, although neither branch below reads from that location.
        Debug.Log(Application.streamingAssetsPath + "/seltabex_database.txt");
        // The local branch builds a successful response from the bundled text resource and calls
        // the load callback directly.
        if (UseLocalDatabase)
        {
            var loadResponce = new WebTextLoader.LoadResponse();
            loadResponce.response = (Resources.Load("Data/seltabex_database") as TextAsset).text;
            loadResponce.result = WebTextLoader.LoadResponse.Result.Success;
            OnDatabaseLoadCallback(loadResponce);
        }
        else
        {
            // The server branch requests the database text at a fixed path under
            // AppManager.ServerPath and hands the result to OnDatabaseLoadCallback.
            WebTextLoader.Load(TextIOUtil.AddSlash(AppManager.ServerPath) + "Data/seltabex_database.txt", OnDatabaseLoadCallback);
        }

        // Waits frame by frame until the callback has parsed the database, because the server
        // request finishes later.
        while (IsReadyDatabase == false)
        {
            yield return null;
        }

        //ダウンロードしたデータベースからアクセスできるデータを読み込む
        SaveData.LoadServerDependingData();
        yield break;
    }



    /// <summary>
    /// データベースのロードコールバック
    /// </summary>
    /// <param name="responce"></param>
    private void OnDatabaseLoadCallback(WebTextLoader.LoadResponse responce)
    {
        // On success the text is written to the local cache file before parsing, so a later failed
        // download can fall back to it.
        if (responce.result == WebTextLoader.LoadResponse.Result.Success)
        {
            //読み込み成功
            Debug.Log("Read from server: " + responce.response);
            //キャッシュ
            TextIOUtil.Write(responce.response, "charidx2_database");
            _detabaseSource = responce.response;
            // The source is parsed before the ready flag is raised, so waiting code never sees
            // partly filled maps through IsReadyDatabase.
            InitDatabase(_detabaseSource);
            IsReadyDatabase = true;
        }
        else
        {
            //通信失敗
            bool ret = false;
            string readText = null;
            // On failure the cached copy from an earlier successful load is tried next.
            ret = TextIOUtil.Read(out readText, "charidx2_database");

            if (ret)
            {
                //キャッシュがあった
                Debug.Log("Read from cache: " + readText);
                _detabaseSource = readText;
                InitDatabase(_detabaseSource);
                IsReadyDatabase = true;
            }
            else
            {
                //キャッシュがなかった
                var loadResponce = new WebTextLoader.LoadResponse();
                // With no cache, the bundled resource is wrapped in a successful response. Passing
                // it back into this method parses it and also writes it to the cache, and the
                // success result stops any further recursion.
                loadResponce.response = (Resources.Load("Data/seltabex_database") as TextAsset).text;
                loadResponce.result = WebTextLoader.LoadResponse.Result.Success;
                OnDatabaseLoadCallback(loadResponce);
            }
        }
    }

    /// <summary>
    /// 静的データベースの初期化処理
    /// </summary>
    /// <param name="source"></param>
    private void InitDatabase(string source)
    {
        //読み込みタグセット
        string[] startTags = new string[]
        {
                "<ConstData>",
                "<FlagChecker>",
                "<DxGatya>",
                "<InfoPopupUrl_Android>",
                "<SnsMessage>",
                "<MessageToPlaygieId>",
                "<Information>",
                "<GrandPrix>",
                "<LoginBonus>",
                "<Item>",
                "<Stage>",
                "<Theme>",
                "<Course>",
        };

        // Every section ends at the first later line that contains this tag anywhere in it.
        string endTag = "<End>";

        // The index steps through startTags in the same order as the calls below, so each call
        // must stay matched to its tag position.
        int i = 0;
        //空行読み飛ばし無しでService他データ読み込み
        ReadData(source, startTags[i++], endTag, new ReadDataCallback(ReadConstDataData));
        // Each section is found by its own scan from the start of the source, so the order of
        // sections in the text does not matter. The maps are only added to, so parsing a second
        // time into filled maps would make Dictionary.Add throw on repeated keys.
        ReadData(source, startTags[i++], endTag, new ReadDataCallback(ReadFlagCheckerData));
        ReadData(source, startTags[i++], endTag, new ReadDataCallback(ReadDxGatyaData));
        ReadData(source, startTags[i++], endTag, new ReadDataCallback(ReadInfoPopupUrlData));
        ReadData(source, startTags[i++], endTag, new ReadDataCallback(ReadSnsMessageData));
        ReadData(source, startTags[i++], endTag, new ReadDataCallback(ReadMessageToPlaygieIdData));
        ReadData(source, startTags[i++], endTag, new ReadDataCallback(ReadInformationData));
        ReadData(source, startTags[i++], endTag, new ReadDataCallback(ReadGrandPrixData));
        ReadData(source, startTags[i++], endTag, new ReadDataCallback(ReadLoginBonusData));
        //空行読み飛ばし無しでシリーズステージ情報読み込み
        ReadData(source, startTags[i++], endTag, new ReadDataCallback(ReadShopItemData));
        // Stage rows are read before Theme and Course rows. Only the Course section goes through
        // the string-based reader, because it carries its previous-row values as text.
        ReadData(source, startTags[i++], endTag, new ReadDataCallback(ReadStageData));
        //空行読み飛ばし無しでテーマ情報読み込み
        ReadData(source, startTags[i++], endTag, new ReadDataCallback(ReadThemeData));
        ReadDataString(source, startTags[i++], endTag, new ReadDataCallbackString(ReadCourseData));
    }

    /// <summary>
    /// vars is one array shared by all rows of a section, which lets a row handler pass values to
    /// the next row, such as a previous id used for blank cells.
    /// </summary>
    private delegate void ReadDataCallback(string line, ref int[] vars);
    private delegate void ReadDataCallbackString(string line, ref string[] vars);

    /// <summary>
    /// データの一行ずつの処理を返す
    /// </summary>
    /// <param name="source">読み込むデータテキスト</param>
    /// <param name="startTag">読み込みデータテキストの開始タグ</param>
    /// <param name="endTag">読み込みデータテキストの終了タグ</param>
    /// <param name="callback">コールバック</param>
    private void ReadData(string source, string startTag, string endTag, ReadDataCallback callback)
    {
        // Reads one tagged section: it finds the first line that starts with startTag, skips the
        // next line as a label row, and passes each following line to the callback until a line
        // contains endTag.
        System.IO.StringReader sr = new System.IO.StringReader(source);

        // If the tag is never found, this loop consumes the whole text, the skip reads nothing,
        // and the callback is never called.
        while (sr.Peek() > -1)
        {
            string key = sr.ReadLine();
            // The tag must begin the line; a tag appearing later in a line does not match.
            if (key.IndexOf(startTag) == 0)
            {
                break;
            }
        }
        string line;

        //ラベルの２行は飛ばす
        string dummy = sr.ReadLine();

        // A fresh zeroed array is made per section, so carried values start at 0 on the first row.
        int[] vars = new int[10];

        while (sr.Peek() > -1)
        {
            line = sr.ReadLine();
            // The end check is a substring test, so any data line containing the end tag would
            // also end the section.
            if (line.Contains(endTag) == true)
            {
                break;
            }

            callback(line, ref vars);
        }

        sr.Close();
    }

    /// <summary>
    /// Same scan as ReadData, but the carried values are strings; the 14 slots start as null, which
    /// ParseInt reads as its default.
    /// </summary>
    private void ReadDataString(string source, string startTag, string endTag, ReadDataCallbackString callback)
    {
        System.IO.StringReader sr = new System.IO.StringReader(source);

        while (sr.Peek() > -1)
        {
            string key = sr.ReadLine();
            if (key.IndexOf(startTag) == 0)
            {
                break;
            }
        }
        string line;

        //ラベルの２行は飛ばす
        string dummy = sr.ReadLine();

        // All slots start null, so the first Course row falls back to 0 for series, stage, course
        // and theme.
        string[] vars = new string[14];

        while (sr.Peek() > -1)
        {
            line = sr.ReadLine();
            if (line.Contains(endTag) == true)
            {
                break;
            }

            callback(line, ref vars);
        }

        sr.Close();
    }

    /// <summary>
    /// One shared separator array for all row splits; the columns are tab-separated.
    /// </summary>
    private static readonly string[] TabSeparator = new string[] { "\t" };

    /// <summary>
    /// Column 0 is the key and column 1 the value, kept as raw text.
    /// </summary>
    private void ReadConstDataData(string line, ref int[] vars)
    {
        string[] data = line.Split(TabSeparator, StringSplitOptions.None);

        int index = 0;
        string constId = data[index++];
        string constValue = data[index++];

        // A repeated id throws from Dictionary.Add and stops the rest of the load.
        ConstData.Add(constId, constValue);
    }

    private void ReadFlagCheckerData(string line, ref int[] vars)
    {
        string[] data = line.Split(TabSeparator, StringSplitOptions.None);

        int index = 0;
        string flagId = data[index++];
        // int.Parse throws on a blank or non-numeric value, so the second column must always hold
        // a number.
        int enable = int.Parse(data[index++]);

        FlagChecker.Add(flagId, enable);
    }

    private void ReadDxGatyaData(string line, ref int[] vars)
    {
        string[] data = line.Split(TabSeparator, StringSplitOptions.None);

        int index = 0;
        string flagId = data[index++];
        int enable = int.Parse(data[index++]);

        // The row format matches FlagChecker: a string id, then an integer flag.
        DxGatya.Add(flagId, enable);
    }

    private void ReadInfoPopupUrlData(string line, ref int[] vars)
    {
        string[] data = line.Split(TabSeparator, StringSplitOptions.None);

        int index = 0;
        string url = data[index++];

        InfoPopupUrl.Add(url);
    }

    private void ReadSnsMessageData(string line, ref int[] vars)
    {
        string[] data = line.Split(TabSeparator, StringSplitOptions.None);

        int index = 0;
        string msgId = data[index++];
        // Turns the two-character sequence backslash-n into a real newline so messages can span
        // lines inside one tab-separated cell.
        string msg = data[index++].Replace("\\n", "\n");

        SnsMessage.Add(msgId, msg);
    }

    private void ReadMessageToPlaygieIdData(string line, ref int[] vars)
    {
        string[] data = line.Split(TabSeparator, StringSplitOptions.None);

        int index = 0;
        string id = data[index++];
        string msg = data[index++].Replace("\\n", "\n");

        MessageToPlaygieId ptpMsg = new MessageToPlaygieId(id, msg);
        MessageToPlaygieIdList.Add(ptpMsg);
    }

    private void ReadInformationData(string line, ref int[] vars)
    {
        string[] data = line.Split(TabSeparator, StringSplitOptions.None);

        int index = 0;
        // The same backslash-n replacement applies only to the text column; the symbol, URL and
        // URL text are kept as they are.
        string text = data[index++].Replace("\\n", "\n");
        string symbol = data[index++];
        string url = data[index++];
        string urlText = data[index++];

        InformationInfo info = new InformationInfo(text, symbol, url, urlText);
        InformationInfoList.Add(info);

    }

    private void ReadGrandPrixData(string line, ref int[] vars)
    {
        string[] data = line.Split(TabSeparator, StringSplitOptions.None);

        int index = 0;
        string id = data[index++];
        int targetMedal = int.Parse(data[index++]);
        int fundLimit = int.Parse(data[index++]);
        int qualifyLimit = int.Parse(data[index++]);
        int finalLimit = int.Parse(data[index++]);
        // Only the value 1 marks a row as the current grand prix; any other number marks it as the
        // previous one.
        bool isCurrent = int.Parse(data[index++]) == 1;

        GrandPrixInfo info = new GrandPrixInfo(id, targetMedal, fundLimit, qualifyLimit, finalLimit, isCurrent);

        Debug.Log("Grandprix: " + id + ", " + targetMedal + ", " + fundLimit + ", " + qualifyLimit + ", " + finalLimit + ", " + isCurrent);

        // Rows are sorted into two single slots, so only the last current row and the last
        // non-current row are kept.
        if (info.IsCurrent)
        {
            CurrentGrandPrixInfo = info;
        }
        else
        {
            PrevGrandPrixInfo = info;
        }
    }

    private void ReadLoginBonusData(string line, ref int[] vars)
    {
        string[] data = line.Split(TabSeparator, StringSplitOptions.None);

        int index = 0;
        int day = int.Parse(data[index++]);
        int shopItemId = int.Parse(data[index++]);
        int cnt = int.Parse(data[index++]);
        int videoId = int.Parse(data[index++]);

        LoginBonusInfo info = new LoginBonusInfo(day, shopItemId, cnt, videoId);
        LoginBonusInfoMap.Add(info.Day, info);

        // For example, rows for days 1, 7 and 3 leave the maximum at 7. Gaps between days are not
        // checked.
        LoginBonusMaxDay = Mathf.Max(LoginBonusMaxDay, info.Day);
    }


    /// <summary>
    /// Columns 0 to 6 are read in order. Price comes from column 8 and the consume-item id from
    /// column 10; columns 7 and 9 are not read here.
    /// </summary>
    private void ReadShopItemData(string line, ref int[] vars)
    {
        string[] data = line.Split(TabSeparator, StringSplitOptions.None);

        int index = 0;
        int itemId = int.Parse(data[index++]);
        string name = data[index++];
        string desc = data[index++];
        int itemType = int.Parse(data[index++]);
        string param = data[index++];
        // The number in column 5 is cast straight to the Purchasable enum without any range check.
        ShopItemInfo.Purchasable purchsase = (ShopItemInfo.Purchasable)int.Parse(data[index++]);
        string productId = data[index++];
        // A blank price cell means 0; any other text must parse as an integer.
        int price = string.IsNullOrEmpty(data[8]) ? 0 : int.Parse(data[8]);
        // A row needs at least 11 columns, or this index throws.
        string consumeItemId = data[10];

        ShopItemInfo info = new ShopItemInfo(itemId, name, desc, itemType, param, purchsase, productId, price, consumeItemId);
        ShopItemInfoMap.Add(info.ID, info);
    }

    /// <summary>
    /// Rows with an empty name are parsed but not stored.
    /// </summary>
    private void ReadCourseDataData(string line, ref int[] vars)
    {
        string[] data = line.Split(TabSeparator, StringSplitOptions.None);

        int index = 0;
        int id = int.Parse(data[index++]);
        int itemId = int.Parse(data[index++]);
        string name = data[index++];

        CourseDataInfo info = new CourseDataInfo(id, itemId, name);

        // The name comes from the raw column text, so only a truly empty cell excludes the row.
        if (info.Name != string.Empty)
        {
            CourseDataInfoMap.Add(info.Id, info);
        }
    }


    /// <summary>
    /// Stage読み込み用
    /// </summary>
    /// <param name="line"></param>
    /// <param name="vars"></param>
    private void ReadStageData(string line, ref int[] vars)
    {
        // Parses one stage row. Blank numeric cells become 0, except the graphic id, which repeats
        // the previous row's value carried in vars[0].
        string[] data = line.Split(TabSeparator, StringSplitOptions.None);

        int seriesId = vars[0];

        int index = 0;
        int stageType = ParseInt(data[index++]);
        int unlockCourse = ParseInt(data[index++]);
        // For example, rows with graphic ids 4, blank, blank and 7 give 4, 4, 4, 7. The first row
        // falls back to 0.
        int graphicId = ParseInt(data[index++], seriesId);
        int order = ParseInt(data[index++]);
        string mark = data[index++];
        string mapName = data[index++];
        int unlockMedals = ParseInt(data[index++]);
        string tipsTitle = data[index++];
        string tipsDesc = data[index++];
        string snsShareID = data[index++];
        int medalEarn = ParseInt(data[index++]);
        int medalMiss = ParseInt(data[index++]);

        int minHeartNum;
        int maxHeartNum;

        // The heart cell holds either a single number, used as both the minimum and the maximum,
        // or a "min-max" pair such as "2-5". A cell with a dash but no second number would fail at
        // heartNum[1].
        if (data[index].Contains("-") == true)
        {
            string[] checkWork = new string[] { "-" };
            string[] heartNum = data[index++].Split(checkWork, StringSplitOptions.None);

            minHeartNum = ParseInt(heartNum[0]);
            maxHeartNum = ParseInt(heartNum[1]);
        }
        else
        {
            // A blank cell gives 0 for both bounds.
            maxHeartNum = minHeartNum = ParseInt(data[index++]);
        }

        int medalCorryptionRate = ParseInt(data[index++]);
        int maxContinue = ParseInt(data[index++]);
        int medalStage = ParseInt(data[index++]);



        // Stores this row's graphic id so the next row can inherit it when its cell is blank.
        vars[0] = graphicId;

        StageInfo info = new StageInfo(stageType, unlockCourse, graphicId, order, mark, mapName, unlockMedals, tipsTitle, tipsDesc, snsShareID, medalEarn, medalMiss, minHeartNum, maxHeartNum, medalCorryptionRate, maxContinue, medalStage);
        // The map key is the Id that StageInfo exposes after construction. A repeated Id throws
        // and stops the load.
        StageInfoMap.Add(info.Id, info);
    }


    /// <summary>
    /// Attaches help ids to an existing stage. Each of the stage's StageMax entries reads two
    /// integers from consecutive columns after the id, and rows for unknown stage ids are ignored.
    /// </summary>
    private void ReadHelpData(string line, ref int[] vars)
    {
        string[] data = line.Split(TabSeparator, StringSplitOptions.None);

        int index = 0;
        int id = int.Parse(data[index++]);

        StageInfo info = null;
        if (StageInfoMap.TryGetValue(id, out info) == true)
        {
            List<int> list = new List<int>();
            // For example, with StageMax 2 the columns read are 1, 2, 3 and 4, giving a list of
            // four ids.
            for (int i = 0; i < info.StageMax; ++i)
            {
                list.Add(int.Parse(data[1 + (i * 2)]));
                list.Add(int.Parse(data[1 + (i * 2) + 1]));
            }
            info.HelpIDs = list;
        }
    }
    

    /// <summary>
    /// Theme読み込み用
    /// </summary>
    /// <param name="line"></param>
    /// <param name="vars"></param>
    private void ReadThemeData(string line, ref int[] vars)
    {
        // Splitting stops at 20 pieces, so any tabs after the 19th stay inside the last piece.
        // Columns 0 to 17 are passed positionally to the constructor.
        string[] data = line.Split(TabSeparator, 20, StringSplitOptions.None);
        
        // Column 2 inherits the previous row's value from vars[2] when blank, in the same way as
        // the stage graphic id; the first row falls back to 0.
        int seriesId = vars[2];

        int index = 0;

        ThemeInfo info = new ThemeInfo(
            ParseInt(data[index++]),//index = 0
            ParseInt(data[index++]),//index = 1
            ParseInt(data[index++], seriesId),//index = 2
            data[index++],//index = 3
            data[index++],//index = 4
            ParseBool(data[index++]),//index = 5
            ParseBool(data[index++]),//index = 6
            ParseInt(data[index++]),//index = 7
            ParseInt(data[index++]),//index = 8
            ParseInt(data[index++]),//index = 9
            ParseInt(data[index++]),//index = 10
            ParseInt(data[index++]),//index = 11
            ParseInt(data[index++]),//index = 12
            ParseBool(data[index++]),//index = 13
            ParseInt(data[index++]),//index = 14
            ParseInt(data[index++]),//index = 15
            ParseInt(data[index++]),//index = 16
            ParseInt(data[index++]));//index = 17
        // Recomputes the same value passed as column 2 above and carries it to the next row.
        vars[2] = ParseInt(data[2], seriesId);
        ThemeInfoMap.Add(info.Id, info);
        // Names must be unique as well as ids, since both maps use Add.
        ThemeIdMap.Add(info.Name, info.Id);
    }

    /// <summary>
    /// Course読み込み用
    /// </summary>
    /// <param name="line"></param>
    /// <param name="vars"></param>
    private void ReadCourseData(string line, ref string[] vars)
    {
        // Splitting stops at 14 pieces, so any tabs after the 13th stay in column 13, which this
        // method does not read. Columns 0 to 12 must exist.
        string[] data = line.Split(TabSeparator, 14, StringSplitOptions.None);

        //直前までの各種情報を取得
        int seriesId = ParseInt(vars[0]);
        // The carried stage, course and theme are parsed back from the strings stored by the
        // previous row.
        int stageId = ParseInt(vars[1]);
        int courseId = ParseInt(vars[2]);
        int themeId = ParseInt(vars[3]);

        // Series, stage and theme repeat the previous row's values when their cells are blank, and
        // the course number is counted rather than read. If the previous row was series 1, stage
        // 2, course 3, theme 5, a row with blank cells becomes 1-2-4, theme 5, while a row with
        // stage 3 becomes course 1.
        int id = ParseInt(data[0]);
        //シリーズが指定されていなければ前のを用いる
        int series = ParseInt(data[1], seriesId);
        //Stageが指定されていなければ前のを用いる
        int stage = ParseInt(data[2], stageId);
        //Stageが変わったらcourseを１にリセット
        int course = (stage == stageId) ? (courseId + 1) : 1;

        // Speed and the three score offsets become 0 when blank; they are never inherited.
        int speed = ParseInt(data[3]);
        int themeOffsetScore = ParseInt(data[4]);
        int themeOffsetScoreAlly = ParseInt(data[5]);
        int stageOffsetScore = ParseInt(data[6]);
        //テーマが指定されていなければ前のを用いる
        int theme = ParseInt(data[7], themeId);
        // A course is special when column 8 is non-empty and not exactly "0".
        bool special = !string.IsNullOrEmpty(data[8]) && data[8] != "0";
        string rootId_itemId = data[9];
        string rootId_gridItem = data[10];
        string rootId_heartItem = data[11];
        string route = data[12];

        // Stored as strings through concatenation with an empty string, so the next row can parse
        // them back.
        vars[0] = string.Empty + series;
        vars[1] = string.Empty + stage;
        vars[2] = string.Empty + course;
        vars[3] = string.Empty + theme;

        CourseInfo info = new CourseInfo(id, series, stage, course, speed, themeOffsetScore, themeOffsetScoreAlly, stageOffsetScore, theme, special, rootId_itemId, rootId_gridItem, rootId_heartItem, route);
        // Course IDs must be unique, since Dictionary.Add throws on a repeated key.
        CourseInfoMap.Add(info.ID, info);
    }


    /// <summary>
    /// A null or empty cell gives the default value; any other text goes to int.Parse, which throws
    /// FormatException on non-numeric text and stops the database load.
    /// </summary>
    private int ParseInt(string stringValue, int defaultValue = 0)
    {
        if (string.IsNullOrEmpty(stringValue))
        {
            return defaultValue;
        }

        return int.Parse(stringValue);
    }

    private bool ParseBool(string stringValue, bool defaultValue = false)
    {
        if (string.IsNullOrEmpty(stringValue))
        {
            return defaultValue;
        }
        // Only the exact text "1" is true; any other non-empty text, including "true", gives
        // false.
        return stringValue.Equals("1");
    }
    #endregion

    /// <summary>
    /// マスターデータを読み込み終わるまで任意の処理の進行を止める
    /// </summary>
    /// <returns>The for ready database.</returns>
    public static IEnumerator WaitForReadyDatabase()
    {
        // Yields one frame at a time until the database has been parsed; if the load never
        // completes, this never ends.
        while (IsReadyDatabase == false)
        {
            yield return null;
        }
    }


}
