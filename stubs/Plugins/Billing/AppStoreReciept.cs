// Stand-in for the store receipt checker (AppStoreReciept) that PurchaseManager uses, written from its callers.
// Billing stand-in: it answers unpaid. The verification server is not reachable, so every check ends with
// httpError set, as without network.
using System.Collections;
using UnityEngine;

public class AppStoreReciept : ScriptableObject
{
    public bool httpError;
    public bool parseError;
    public string productID = string.Empty;
    string reciept;

    public void SetReciept(string text) { reciept = text; }

    public IEnumerator VerifyReciept()
    {
        httpError = true;
        parseError = false;
        productID = string.Empty;
        yield break;
    }
}
