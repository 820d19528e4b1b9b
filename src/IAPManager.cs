using System;
using System.Collections.Generic;
using Billing;

/// <summary>
/// Purchases through the app store's billing; callbacks get (success, product id).
/// </summary>
public class IAPManager
{
    public static IAPManager Instance;

    public bool isTapTap = false;

    private Action<bool, string> finish;

    public static void Init(Action<bool, string> callback)
    {
        Instance = new IAPManager();
        Instance.finish = callback;
        Store.Initialize();
    }

    /// <summary>
    /// The flag has no effect that its callers show.
    /// </summary>
    public void OnPurchaseClicked(string id, Action<bool, string> callback, bool flag)
    {
        Store.Purchase(id, paid => callback(paid, id));
    }

    /// <summary>
    /// Each restored product goes to the callback given to Init.
    /// </summary>
    public void Restore()
    {
        Store.Restore(ids =>
        {
            foreach (var id in ids)
            {
                finish(true, id);
            }
        });
    }
}
