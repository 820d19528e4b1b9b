/*
 * Button handlers that forward to the IAP singleton and IAPManager. BuyZuanshi0 shows a reward ad,
 * and HandleShowResult adds 5 zuanShi only when the ad reports true.
 */
using UnityEngine;

public class IAPController : MonoBehaviour
{

    public void BuyZuanshi1()
    {
        IAP.Instance.BuyZuanshi1();
    }
    public void BuyZuanshi2()
    {
        IAP.Instance.BuyZuanshi2();
    }
    public void RemoveId()
    {
        IAP.Instance.RemoveId();
    }
    public void Restore()
    {
        IAPManager.Instance.Restore();
    }
    //自家广告个
    public void BuyZuanshi0()
    {
        ADManager.Instance.ShowRewardAd(HandleShowResult,true);
    }
    private void HandleShowResult(bool result)
    {
        if (result)
        {
            //对广告进行回调
            IAP.Instance.SetZuanShi(5, "5");
        }
    }
}
