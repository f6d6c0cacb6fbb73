// Stand-in for the mobile plug-in's UM_InAppPurchaseManager, not the plug-in: a store that connects
// and answers each purchase on a later frame, as a real store does. A purchase is answered unpaid
// unless a test of its own has set paysPurchases (internal, so only the test assembly can).
using System;
using System.Collections;
using UnityEngine;

public class UM_BillingConnectionResult
{
    public bool isSuccess;
}

public class UM_InAppProduct
{
    public string id;
}

public class UM_PurchaseResult
{
    public bool isSuccess;
    public UM_InAppProduct product;
}

public class UM_InAppPurchaseManager : MonoBehaviour
{
    public static event Action<UM_BillingConnectionResult> OnBillingConnectFinishedAction;
    public static event Action<UM_PurchaseResult> OnPurchaseFlowFinishedAction;

    // Read when the purchase is answered, so it is the store's answer at the end of the flow.
    internal static bool paysPurchases { get; set; }

    public void Init()
    {
        StartCoroutine(AnswerConnection());
    }

    public void Purchase(string productId)
    {
        StartCoroutine(AnswerPurchase(productId));
    }

    private IEnumerator AnswerConnection()
    {
        yield return null;

        UM_BillingConnectionResult result = new UM_BillingConnectionResult();
        result.isSuccess = true;

        Action<UM_BillingConnectionResult> handlers = OnBillingConnectFinishedAction;
        if (handlers != null)
        {
            handlers(result);
        }
    }

    private IEnumerator AnswerPurchase(string productId)
    {
        yield return null;

        UM_PurchaseResult result = new UM_PurchaseResult();
        result.isSuccess = paysPurchases;
        result.product = new UM_InAppProduct();
        result.product.id = productId;

        Action<UM_PurchaseResult> handlers = OnPurchaseFlowFinishedAction;
        if (handlers != null)
        {
            handlers(result);
        }
    }
}
