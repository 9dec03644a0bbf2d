using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// アプリ内課金管理

// 購入処理の流れ
// |-App Request Product データの要求
// |   Respond productから商品情報(price、description、localizedTitle)等が取得できる
// |-Reciept Transaction 取引を履歴登録
// |-?App Receipt Preservation Recieptを文字列として保存
// |-App Cleanup Transaction 取引を履歴から削除
// ※Apple IN_APP_PURCHASEの各ステータス
// SKPaymentTransactionStatePurchasing:UpdateTransaction 支払い待ち
// SKPaymentTransactionStatePurchased:UpdateTransaction 支払い成功
// SKPaymentTransactionStateFailed:UpdateTransaction 支払いに失敗
// SKPaymentTransactionStateRestored:UpdateTransaction  復元処理成功
// SKPaymentTransactionStateDeferred:UpdateTransaction  許可を求めている
/// </summary>
public class PurchaseManager : SingletonMonoBehaviour<PurchaseManager>
{
#if UNITY_EDITOR || UNITY_STANDALONE || UNITY_ANDROID
	[SerializeField]
	bool OfflineDebugPurchase = false;
	
    public static bool DebugPurchase
    {
        get { return Instance.OfflineDebugPurchase; }
        set { Instance.OfflineDebugPurchase = value; }
    }
#endif
   
    /// <summary>消費型 : ID リスト</summary>
    private static readonly string[] ConsumableIDList = new string[] {
        ProductIDRevivalFragment,
        ProductIDRevival,
        ProductIDStageUnlock,
        ProductIDJumpTire,
        ProductIDHandle,
        ProductIDFlyingTire,
        ProductIDGhostBike
    };
    /// <summary>非消費型 : ID リスト</summary>
    private static readonly string[] NonConsumableIDList = new string[] {
        ProductIDJumpTireUnlimited,
        ProductIDHandleUnlimited,
        ProductIDUnlimitedPack,
        ProductIDStage01,
        ProductIDStage02,
        ProductIDStage03,
        ProductIDStage04,
        ProductIDStage05,
        ProductIDStage06,
        ProductIDStage07,
        ProductIDStage08,
        ProductIDStage09,
        ProductIDStage10,
        ProductIDStage11,
        ProductIDCapsule,
        ProductIDSuperTurbo,
        ProductIDOldStageUnlock
    };
    
    public const string ProductIDRevivalFragment = "revival_fragment";
    public const string ProductIDRevival = "revival";
    public const string ProductIDStageUnlock = "stage_unlock";
    public const string ProductIDJumpTire = "jump_tire";
    public const string ProductIDHandle = "handle";
    public const string ProductIDFlyingTire = "flying_tire";
    public const string ProductIDGhostBike = "ghost_bike";
    public const string ProductIDJumpTireUnlimited = "jump_tire_unlimited";
    public const string ProductIDHandleUnlimited = "handle_unlimited";
    public const string ProductIDUnlimitedPack = "unlimited_pack";
    //new
    public const string ProductIDStage01 = "dx_moon";
    public const string ProductIDStage02 = "com.solrefen.charisodx.dx_rider";
    public const string ProductIDStage03 = "com.solrefen.charisodx.dx_shinchan";
    public const string ProductIDStage04 = "com.solrefen.charisodx.dx_tatsujin";
    public const string ProductIDCapsule = "com.solrefen.charisodx.stage.capsule";
    public const string ProductIDSuperTurbo = "com.solrefen.charisodx.item.superturbo";
    public const string ProductIDOldStageUnlock = "com.solrefen.charisodx.item.stageunlock";
    
    public const string ProductIDStage05 = "com.solrefen.charisodx.galaxy_tour";
    public const string ProductIDStage06 = "com.solrefen.charisodx.timeslip_tour";
    public const string ProductIDStage07 = "com.solrefen.charisodx.world2_tour";
    public const string ProductIDStage08 = "com.solrefen.charisodx.world_extra_tour";
    public const string ProductIDStage09 = "com.solrefen.charisodx.galaxy_extra_tour";
    public const string ProductIDStage10 = "com.solrefen.charisodx.timeslip_extra_tour";
    public const string ProductIDStage11 = "com.solrefen.charisodx.collabo_q";
    //~new
    
    public const int ItemCountLife1 = 1;

    private const string CallbackMethodFromNative = "CallbackFromNative"; //CLASS内のdo_callbackを直接呼び出すようたんじゅんにした

    private const float WaitVerifyReceiptLoop = 5f;

    private const string ErrorTextCancel = "キャンセルされました。";
    private const string ErrorTextNetwork = "通信に失敗しました。";
    private const string ErrorTextUnknon = "通信に失敗しました。";

    private const string ResultPurchaseSuccess = "PurchaseSuccess";
    private const string ResultPurchaseError = "PurchaseError";
    private const string ResultConsumeSuccess = "ConsumeSuccess";
    private const string ResultConsumeError = "ConsumeError";
    private const string ResultConsumeLost = "ConsumeLost";
    private const string ResultRestoreSuccess = "QuerySuccess";
    private const string ResultRestoreError = "QueryError";
    
    public enum PurchaseProgress
    {
        None,       // なし
        Calling,    // 購入要求中
    }

    /// <summary>購入完了時デリゲート</summary>
    public delegate void PurchaseCompleteDelegate(string productId, DateTime purchaseTime);
    /// <summary>購入完了時のイベント</summary>
    public static event PurchaseCompleteDelegate OnPurchaseComplete = null;
    /// <summary>購入失敗時デリゲート</summary>
    public delegate void PurchaseErrorDelegate();
    /// <summary>購入失敗時のイベント</summary>
    public static event PurchaseErrorDelegate OnPurchaseError = null;
    /// <summary>リストア完了時デリゲート</summary>
    public delegate void RestoreCompleteDelegate(string[] productIds);
    /// <summary>リストア完了時のイベント</summary>
    public static event RestoreCompleteDelegate OnRestoreComplete = null;
    /// <summary>リストア失敗時デリゲート</summary>
    public delegate void RestoreErrorDelegate();
    /// <summary>リストア失敗時のイベント</summary>
    public static event RestoreErrorDelegate OnRestoreError = null;

    /// <summary>
    /// 購入進行状況
    /// </summary>
    public PurchaseProgress Progress { get; private set; }

    /// <summary>
    /// エラーメッセージ
    /// </summary>
    public string ErrorMessage { get; private set; }

    /// <summary>
    /// 消費型ID
    /// </summary>
    public HashSet<string> ConsumableIDSet { get; set; } = null;
    /// <summary>
    /// 非消費型ID
    /// </summary>
    public HashSet<string> NonConsumableIDSet { get; set; } = null;
    
    /// <summary>
    /// サーバーから返された情報
    /// </summary>
    private string _keyResponse = string.Empty;
    /// <summary>
    /// 検証用レシートデータ
    /// </summary>
    private AppStoreReciept _reciept = null;

    /// <summary>
    /// 商品購入
    /// </summary>
    /// <param name="productID">商品ID</param>
    public static void Purchase(string productID)
    {
        if(Instance != null)
        {
            Instance.PurchaseInternal(productID);
        }                
    }
    /// <summary>
    /// リストア
    /// </summary>
    public static void Restore()
    {
        if(Instance != null)
        {
            Instance.RestoreInternal();
        }                
    }

    void Awake()
    {
        if (CheckInstance() == true)
        {
            DontDestroyOnLoad(gameObject);
        }
    }

    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="onPurchaseComplete">購入成功時のコールバック</param>
    /// <param name="onPurchaseError">購入失敗時のコールバック</param>
    IEnumerator Start()
    {
        while(!DataManager.IsReadyDatabase)
        {
            yield return 0;
        }
        Initialize();
    }
    
    void Initialize(PurchaseCompleteDelegate onPurchaseComplete = null, PurchaseErrorDelegate onPurchaseError = null)
    {
        Debug.Log("PurchaseManager　Initialize ");
        Progress    = PurchaseProgress.None;
        ErrorMessage    = string.Empty;
        
        OnPurchaseComplete  += onPurchaseComplete;
        OnPurchaseError += onPurchaseError;
        
        ConsumableIDSet = new HashSet<string>();
        string cons = string.Empty;
        foreach (string id in ConsumableIDList)
        {
            ConsumableIDSet.Add(id);
            cons += (cons.Length == 0 ? string.Empty : ",") + id;
        }

        NonConsumableIDSet  = new HashSet<string>();
        string non = string.Empty;
        foreach (string id in NonConsumableIDList)
        {
            NonConsumableIDSet.Add(id);
            
            non += (non.Length == 0 ? string.Empty : ",") + id;
        }

        AppStorePurchase.ConsumableIDs = cons;
        AppStorePurchase.NonconsumableIDs = non;
        
        AppStorePurchase.Install("PurchaseManager", CallbackMethodFromNative);
    }
    /// <summary>
    /// リストア完了
    /// </summary>
    /// <param name="productIds">リストア完了リストID</param>
    void OnRestoreCompleteDefault(string[] productIds)
    {
        Debug.Log("PurchaseManager　OnRestoreCompleteDefault ");
        string productIdStr = "Restored: ";
        for (int index = 0; index < productIds.Length; index++)
        {
            string productId = productIds[index];
            if (string.IsNullOrEmpty(productId))
            {
                continue;
            }

            ShopItemInfo itemInfo = DataManager.GetShopItemInfoFromProductID(productId);
            if (itemInfo != null)
            {
                AppManager.ItemPurchasedEffect(itemInfo);
            }

            if (productId == ProductIDCapsule)
            {
                DataManager.SaveData.DX1.UnlockStage(24);
            }

            productIdStr += productId + ", ";
        }

        DataManager.Save();
        
        if(OnRestoreComplete != null)
        {
            OnRestoreComplete(productIds);
        }
    }

    /// <summary>
    /// リストア失敗
    /// </summary>
    void OnRestoreErrorDefault()
    {
        Debug.Log("PurchaseManager　OnRestoreError ");
    }

    /// <summary>
    /// リストア
    /// </summary>
    void RestoreInternal()
    {
        ErrorMessage    = string.Empty;
		Debug.Log("RestoreInternal RestoreInternal ");
		
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            ErrorMessage    = "通信に失敗しました。";
            Progress    = PurchaseProgress.None;
            if(OnPurchaseError != null)
            {
                OnPurchaseError();
            }
            else
            {
                Debug.LogError("Not registered OnPurchaseError.");
            }
            return;
        }
        
        Progress    = PurchaseProgress.Calling;
        StartCoroutine(WaitRestoreTransactionLoop());
    }
    
    /// <summary>
    /// 商品購入
    /// </summary>
    /// <param name="productID">商品ID</param>
    void PurchaseInternal(string productID)
    {
        ErrorMessage    = string.Empty;
        Debug.Log("PurchaseManager　PurchaseInternal ");
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            ErrorMessage    = "通信に失敗しました。";
            Progress    = PurchaseProgress.None;
            if(OnPurchaseError != null)
            {
                OnPurchaseError();
            }
            else
            {
                Debug.LogError("Not registered OnPurchaseError.");
            }
            return;
        }
        
        Progress    = PurchaseProgress.Calling;
        StartCoroutine(WaitTransactionLoop(productID));
    }

	IEnumerator WaitTransactionLoop(string productID)
	{
#if UNITY_EDITOR || UNITY_STANDALONE || UNITY_ANDROID
		if (OfflineDebugPurchase)
		{
			yield return new WaitForSeconds( 1.0f );
			Progress	= PurchaseProgress.None;
			if (OnPurchaseComplete != null) OnPurchaseComplete(productID, DateTime.UtcNow);
			yield break;
		}
#endif
        AppStorePurchase.StartTransaction(productID);
        yield return null;
    }

    IEnumerator WaitRestoreTransactionLoop()
    {
#if UNITY_EDITOR || UNITY_STANDALONE || UNITY_ANDROID
		if (OfflineDebugPurchase)
		{
			yield return new WaitForSeconds( 1.0f );
			yield break;
		}
#endif
        AppStorePurchase.Restore();
        yield return null;
    }

    public void CallbackFromNative(string param) //androidからコールバックで呼ばれる。
    {
        Debug.Log("PurchaseManager　CallbackFromNative " + param);
        string result = string.Empty;
        string message = string.Empty;
        ParceAndroidCallbackMessage(param, out result, out message);
        if (result.Contains(ResultPurchaseSuccess))
        {
            string[] splitterMains = new [] { "??" };
            var split = message.Split(splitterMains, 5, StringSplitOptions.None);
            Debug.Log("Purchase Success: PurchaseTime -> " + split[3]);
            if (NonConsumableIDSet.Contains(split[1])) {
                Progress    = PurchaseProgress.None;
                OnPurchaseComplete(split[1], DateFromAndroidPurchaseTime(split[3]));
 
            }
        }
        else if (result.Contains(ResultPurchaseError))
        {
            Debug.Log("Purchase Error");
            Progress    = PurchaseProgress.None;
            OnPurchaseError();
        }
        else if (result.Contains(ResultConsumeSuccess))
        {
            string[] splitterMains = new [] { "??" };
            var split = message.Split(splitterMains, 5, StringSplitOptions.None);

            Debug.Log("Cosume Success: PurchaseTime -> " + split[3]);
            Progress    = PurchaseProgress.None;
            OnPurchaseComplete(split[1], DateFromAndroidPurchaseTime(split[3]));
        }
        else if (result.Contains(ResultConsumeError))
        {
            Debug.Log("Consume Error");
        }
        else if (result.Contains(ResultConsumeLost))
        {
            string[] splitterMains = new [] { "??" };
            var split = message.Split(splitterMains, 5, StringSplitOptions.None);
            Debug.Log("Consume Lost");
            Progress    = PurchaseProgress.None;
            OnPurchaseComplete(split[1], DateTime.UtcNow);
        }
        else if (result.Contains(ResultRestoreSuccess))
        {
            Progress    = PurchaseProgress.None;
            OnRestoreCompleteDefault(message.Split(new[]{ "," }, StringSplitOptions.None));
        }
        else if (result.Contains(ResultRestoreError))
        {
            Progress    = PurchaseProgress.None;
            OnRestoreError();
        }
    }

    /// <summary>
    /// iOS 実機のみ : 購入後 / レシート検証
    /// アプリ起動時の復元処理にも使われてる模様
    /// </summary>
    IEnumerator VerifyReceiptLoop()
    {
        Debug.Log("PurchaseManager　VerifyReceiptLoop start");

        Debug.Log("[Check Reciept Start]" + _keyResponse);

        _reciept = ScriptableObject.CreateInstance<AppStoreReciept>();
        _reciept.SetReciept(_keyResponse);

        bool isError = false;
        int retry = 0;
        while(true)
        {
            yield return StartCoroutine(_reciept.VerifyReciept());
            if(!_reciept.httpError && !_reciept.parseError)
            {
                break;
            }

            Debug.Log("HTTP ERROR or PARSE ERROR");
            retry++;
            if (retry > 4)
            {
                ErrorMessage = ErrorTextNetwork;
                Debug.Log("通信エラーです。");
                isError = true;
                break;
            }
            yield return new WaitForSeconds(WaitVerifyReceiptLoop); //5秒待てば通信エラー直るかもしれないので実行
        }

        Debug.Log("[Check Reciept End]");

        if(_reciept.httpError || _reciept.parseError || isError)
        {
            isError = true;
            Debug.Log("購入処理が失敗しました。");

            var purchase_error_code = AppStorePurchase.GetError();
            if (purchase_error_code == 3)
            {
                ErrorMessage = ErrorTextCancel;
            }
            else
            {
                ErrorMessage = ErrorTextNetwork;
            }
            Debug.Log("[Verify Error]");
        }
        else
        {
            isError = false;
            string productId = _reciept.productID;
            Debug.Log("purchase success productID : " + productId);
            OnPurchaseComplete(productId, AppStorePurchase.PurchaseTime());
        }

        Destroy(_reciept);

        Progress    = PurchaseProgress.None;
        if (isError)
        {
            OnPurchaseError();
        }

        Debug.Log("PurchaseManager　VerifyReceiptLoop end");
        yield return null;
    }

    IEnumerator VerifyRestoreReceiptLoop()
    {
        Debug.Log("PurchaseManager　VerifyRestoreReceiptLoop start");

        Debug.Log("[Check Reciept Start]" + _keyResponse);

        _reciept = ScriptableObject.CreateInstance<AppStoreReciept>();
        _reciept.SetReciept(_keyResponse);

        bool isError = false;
        int retry = 0;
        if(_keyResponse != null)
        {
            while(true)
            {
                yield return StartCoroutine(_reciept.VerifyReciept());
                if(!_reciept.httpError && !_reciept.parseError)
                {
                    break;
                }

                Debug.Log("HTTP ERROR or PARSE ERROR");
                retry++;
                if (retry > 4)
                {
                    ErrorMessage = ErrorTextNetwork;
                    Debug.Log("通信エラーです。");
                    isError = true;
                    break;
                }

                yield return new WaitForSeconds(WaitVerifyReceiptLoop); //5秒待てば通信エラー直るかもしれないので実行
            }
        }
        else
        {
            isError = true;
        }

        Debug.Log("[Check Reciept End]");

        if(_reciept.httpError || _reciept.parseError || isError)
        {
            isError = true;
            Debug.Log("購入処理が失敗しました。");
            
            var purchase_error_code = AppStorePurchase.GetError();
            if (purchase_error_code == 3)
            {
                ErrorMessage = ErrorTextCancel;
            }
            else
            {
                ErrorMessage = ErrorTextNetwork;
            }
            Debug.Log("[Verify Error]");
        }
        else
        {
            isError = false;
            string productId = _reciept.productID;
            Debug.Log("purchase success productID : " + productId);
            string productIds = AppStorePurchase.RestoreItems();
            Debug.Log("purchase success items : " + productIds);
            OnRestoreCompleteDefault(productIds.Split(new[]{ "," }, StringSplitOptions.None));
        }

        Destroy(_reciept);

        Progress    = PurchaseProgress.None;
        if (isError)
        {
            OnRestoreError();
        }

        Debug.Log("PurchaseManager　VerifyRestoreReceiptLoop end");
        yield return null;
    }

    /// <summary>
    /// コールバックメッセージから各受信データをパースする
    /// </summary>
    /// <param name="result">結果</param>
    /// <param name="message">メッセージ</param>
    void ParceAndroidCallbackMessage(string source, out string result, out string message)
    {
        Debug.Log("Parce Callback Message -> " + source);

        string[] splitterMains = new [] { "<#>" };
        string[] split1 = source.Split(splitterMains, 2, StringSplitOptions.None);
        
        result = split1[0];
        message = split1[1];
    }

    DateTime DateFromAndroidPurchaseTime(string purchaseTime)
    {
        DateTime baseTime = new DateTime(1970, 1, 1, 0, 0, 0);
        long forawrdmillSec = Int64.Parse(purchaseTime);
        
        DateTime fowrdTime = baseTime.AddMilliseconds(forawrdmillSec);
        return fowrdTime;
    }
}
