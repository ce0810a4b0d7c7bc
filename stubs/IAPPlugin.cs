// Stand-in for the in-app billing plug-in. The store answers unpaid: no purchase completes, none
// is restored and nothing is credited. Only a test's own call of PayForTest makes it pay; then a
// bought product raises InAppConsoli.onPurchaseSuccessfullEvent with its id.
using System.Runtime.CompilerServices;
using UnityEngine;

[assembly: InternalsVisibleTo ("FarmTruck.Tests")]

public static class IAPPlugin
{
    static bool paying;

    static IAPPlugin ()
    {
        Engine.Resetting += () => paying = false;
    }

    internal static void PayForTest (bool pay)
    {
        paying = pay;
    }

    public static void BuyProduct (string product)
    {
        if (!paying)
        {
            Debug.Log ("IAPPlugin: " + product + " not bought, the store answers unpaid");
            return;
        }
        Debug.Log ("IAPPlugin: " + product + " bought");
        InAppConsoli.PurchaseSucceeded (product);
    }

    public static void RestorePurchases ()
    {
        Debug.Log ("IAPPlugin: nothing restored, the store answers unpaid");
    }
}
