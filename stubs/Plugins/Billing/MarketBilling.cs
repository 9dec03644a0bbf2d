// Stand-in for the legacy Android billing bridge (MarketBilling) that ActionController and DebugFunctions call,
// written from its callers. Billing stand-in: it answers unpaid. Payment buys nothing, Restore finds nothing;
// IsPurchased is false: SetPurchased is accepted and changes nothing.
// Only a test may make one payment succeed, through TestApproveNext; nothing in the game or the Player calls it.
using System.Collections.Generic;
using UnityEngine;

public static class MarketBilling
{
    static readonly HashSet<string> paid = new HashSet<string>();
    static readonly HashSet<string> approvedForTest = new HashSet<string>();

    public static void Payment(string productId)
    {
        if (approvedForTest.Remove(productId ?? string.Empty)) { paid.Add(productId); return; }
        Debug.Log("[MarketBilling stand-in] " + productId + ": not paid");
    }

    public static void Restore(string productId) { }

    public static void SetPurchased(string productId, bool value) { }

    public static bool IsPurchased(string productId)
    {
        return productId != null && paid.Contains(productId);
    }

    // For tests only: the next Payment of this product succeeds (IsPurchased becomes true).
    // Nothing in the game or the Player may call this.
    public static void TestApproveNext(string productId) { approvedForTest.Add(productId); }
}
