// Stand-in for the store billing bridge (AppStorePurchase) that PurchaseManager calls, written from its callers.
// Billing stand-in: it answers unpaid. Every transaction ends in the "PurchaseError" callback, a restore finds
// nothing ("QuerySuccess" with an empty list). Answers go as UnitySendMessage "<Result><#><message>" to the
// object and method named in Install, on the next frame. Only a test may make one transaction succeed,
// through TestApproveNext; nothing in the game or the Player calls it.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AppStorePurchase
{
    public const int ErrorNone = 0;
    public const int ErrorCancelled = 3; // PurchaseManager reads 3 as "cancelled"

    public static string ConsumableIDs = string.Empty;
    public static string NonconsumableIDs = string.Empty;

    static string callbackObject;
    static string callbackMethod;
    static int lastError = ErrorNone;
    static DateTime lastPurchaseTime = DateTime.UtcNow;
    static readonly HashSet<string> approvedForTest = new HashSet<string>();

    public static void Install(string gameObjectName, string callbackMethodName)
    {
        callbackObject = gameObjectName;
        callbackMethod = callbackMethodName;
    }

    public static void StartTransaction(string productId)
    {
        if (approvedForTest.Remove(productId ?? string.Empty) && IsKnown(productId))
        {
            lastError = ErrorNone;
            lastPurchaseTime = DateTime.UtcNow;
            long ms = (long)(lastPurchaseTime - new DateTime(1970, 1, 1)).TotalMilliseconds;
            string result = InList(ConsumableIDs, productId) ? "ConsumeSuccess" : "PurchaseSuccess";
            // message: orderId ?? productId ?? purchaseToken ?? purchaseTime(ms) ?? payload
            Send(result + "<#>test-order??" + productId + "??test-token??" + ms + "??");
            return;
        }
        lastError = ErrorCancelled;
        Debug.Log("[AppStorePurchase stand-in] " + productId + ": not paid");
        Send("PurchaseError<#>" + ErrorCancelled + "??not paid (billing stand-in)");
    }

    public static void Restore()
    {
        lastError = ErrorNone;
        Send("QuerySuccess<#>");
    }

    public static int GetError() { return lastError; }

    public static DateTime PurchaseTime() { return lastPurchaseTime; }

    public static string RestoreItems() { return string.Empty; }

    // For tests only: the next StartTransaction of this product (one listed in ConsumableIDs or
    // NonconsumableIDs) succeeds. Nothing in the game or the Player may call this.
    public static void TestApproveNext(string productId) { approvedForTest.Add(productId); }

    static bool IsKnown(string productId) { return InList(ConsumableIDs, productId) || InList(NonconsumableIDs, productId); }

    static bool InList(string list, string productId)
    {
        return !string.IsNullOrEmpty(list) && Array.IndexOf(list.Split(','), productId) >= 0;
    }

    static void Send(string message)
    {
        if (string.IsNullOrEmpty(callbackObject))
        {
            Debug.LogWarning("[AppStorePurchase stand-in] no callback object: Install was not called");
            return;
        }
        NativeCallbackQueue.SendMessageNextFrame(callbackObject, callbackMethod, message);
    }
}
