// Stand-in for the purchase events of the in-app billing plug-in: IAPPlugin raises the event for
// a product that was paid for.
using System;

public class InAppConsoli
{
    public static event Action<string> onPurchaseSuccessfullEvent;

    internal static void PurchaseSucceeded (string product)
    {
        if (onPurchaseSuccessfullEvent != null)
            onPurchaseSuccessfullEvent (product);
    }
}
