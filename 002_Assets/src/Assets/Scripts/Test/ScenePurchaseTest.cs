/*
 * Buys and restores a stage through PurchaseManager and shows the purchase flags held in the save
 * data. Event handlers are attached in OnEnable and detached in OnDisable, so callbacks arrive
 * only while the component is enabled and are not added twice on re-enable. A completed purchase
 * writes its flag at once, while restored product ids are parked in _restoreItems and written by
 * Update once the server-dependent save data reports ready. The GUI switches between a Buy and a
 * Play button based on the dx_moon flag.
 */
using UnityEngine;
using System;

public class ScenePurchaseTest : MonoBehaviour
{

    /// <summary>
    /// Set in Start and cleared once Update has applied the parked restore list; ids that arrive
    /// after that point are stored in _restoreItems but are not written by Update.
    /// </summary>
    bool _isRestoreStack = false;
    string[] _restoreItems = { string.Empty };

    // Use this for initialization
    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
        ScreenRect = new Rect(16, 16, Screen.width - 32, Screen.height - 32);
        MessageLabel = string.Empty;
        _isRestoreStack = true;
    }

    void OnEnable()
    {
        PurchaseManager.OnPurchaseComplete += OnPurchaseComplete;
        PurchaseManager.OnPurchaseError += OnPurchaseError;
        PurchaseManager.OnRestoreComplete += OnRestoreComplete;
        PurchaseManager.OnRestoreError += OnRestoreError;
    }

    void OnDisable()
    {
        PurchaseManager.OnPurchaseComplete -= OnPurchaseComplete;
        PurchaseManager.OnPurchaseError -= OnPurchaseError;
        PurchaseManager.OnRestoreComplete -= OnRestoreComplete;
        PurchaseManager.OnRestoreError -= OnRestoreError;
    }

    // Update is called once per frame
    void Update()
    {
        // Waiting on IsReadyServerDependingData keeps the restore writes from landing before the
        // server-backed flag map is ready.
        if (_isRestoreStack && DataManager.SaveData.IsReadyServerDependingData)
        {
            foreach (var productId in _restoreItems)
            {
                DataManager.SaveData.StagePurchasedFlagMap[productId] = true;
                Debug.Log("Restore: " + productId);
            }
            _isRestoreStack = false;
        }
    }

    private Rect ScreenRect { get; set; }
    private string MessageLabel { get; set; }

    /// <summary>
    /// （仮）ステージアンロックのGUI実装
    /// </summary>
    void OnGUI()
    {
        GUI.skin.label.fontSize = 32;
        GUI.skin.button.fontSize = 24;

        GUILayout.BeginArea(ScreenRect);

        if (DataManager.SaveData.IsReadyServerDependingData)
        {
            foreach (var kv in DataManager.SaveData.StagePurchasedFlagMap)
            {
                GUILayout.Label("id: " + kv.Key + ", status: " + (kv.Value ? "puarchased" : "not-purchase"));
            }
        }

        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.BeginVertical();

        GUILayout.FlexibleSpace();
        // The && skips the map lookup until server data is ready, so BuyStage is shown while
        // loading.
        bool hasPurchated = DataManager.SaveData.IsReadyServerDependingData && DataManager.SaveData.StagePurchasedFlagMap["dx_moon"];
        if (hasPurchated)
        {
            if (GUILayout.Button("Play", GUILayout.Width(300), GUILayout.Height(200)))
            {
                CommonDialog.CreateConfirm("戻る", "ゲームプレイ中…", null, false, false);
            }
        }
        else
        {
            if (GUILayout.Button("BuyStage", GUILayout.Width(300), GUILayout.Height(200)))
            {
                // A successful purchase comes back through OnPurchaseComplete, which sets the flag
                // so the next frame draws Play instead.
                PurchaseManager.Purchase("dx_moon");
            }
        }

        if (GUILayout.Button("BuyLife", GUILayout.Width(300), GUILayout.Height(200)))
        {

        }

        GUILayout.Label("[ " + MessageLabel + " ]", GUILayout.Width(300));

        GUILayout.FlexibleSpace();
        GUILayout.EndVertical();

        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();

        GUILayout.EndArea();

    }

    private void OnPurchaseComplete(string productId, DateTime purchaseTime)
    {
        MessageLabel = "Purchased: " + productId;
        DataManager.SaveData.StagePurchasedFlagMap[productId] = true;
    }

    private void OnPurchaseError()
    {
        MessageLabel = "PurchaseError";
    }
    /// <summary>
    /// Example: ids {"a","b"} give the label "Restore:a, b, " with a trailing separator; the ids
    /// replace _restoreItems for Update to apply.
    /// </summary>
    private void OnRestoreComplete(string[] productIds)
    {
        MessageLabel = "Restore:";
        foreach (var id in productIds)
        {
            MessageLabel += string.Empty + id + ", ";
        }
        _restoreItems = productIds;
    }
    private void OnRestoreError()
    {
        MessageLabel = "RestoreError";
    }
}
