// Stand-in for the in-app billing service (outside service that can't be reached here): every purchase comes back unpaid.
using UnityEngine;

public interface IGSSInAppPurchases
{
    void PurchaseSuccessful(string id);
    void PurchaseFailed(string id);
}

public static class PELDERIXInAppPurchases
{
    public static void PurchaseItem(string id, IGSSInAppPurchases listener)
    {
        Debug.Log("Store: purchase of " + id + " not paid");
        listener.PurchaseFailed(id);
    }
}
