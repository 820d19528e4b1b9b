/*
 * A lazily created singleton starts store purchases of three product ids through IAPManager and
 * applies the results. Finish receives the success flag and id, then either removes ads or adds
 * zuanShi through SetZuanShi. SetZuanShi adds to the count in GameStatus data, can show the
 * GetZuanShi panel, and writes the new total to EncryptionManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class IAP{
    public static IAP instance;
    public static IAP Instance
    {
        get
        {
            if(instance == null)
            {
                instance = new IAP();
            }
            return instance;
        }

        set
        {
            instance = value;
        }
    }
    public string zuanshi1 = "com.gallatec.game.gallatec.zuanshi1";
    public string zuanshi2 = "com.gallatec.game.gallatec.zuanshi2";
    public string removeId = "com.gallatec.game.waterpressure.remove_ad";
    //购买钻石
    public void BuyZuanshi1()
    {
        IAPManager.Instance.OnPurchaseClicked(zuanshi1, Finish, false);
    }
    public void BuyZuanshi2()
    {
        IAPManager.Instance.OnPurchaseClicked(zuanshi2,Finish, false);
    }
    public void RemoveId()
    {
        IAPManager.Instance.OnPurchaseClicked(removeId,Finish, false);
    }
    //购买结果
    public void Finish(bool success,string id)
    {
        // A failed purchase, or a success with an unknown id, changes nothing.
        if(success == true)
        {
            if(id == removeId)
            {
                ADManager.Instance.RemoveAds();
                UIController.Instance.PushHint("removeAds", "以后将不在自动弹出广告");
            }else if(id == zuanshi1)
            {
                SetZuanShi(100, "100");
            }else if(id == zuanshi2)
            {
                SetZuanShi(1100, "1100");
            }
        }
    }
    /// <summary>
    /// num is what gets added; str is only the text shown on the panel. Passing isPushUI false
    /// credits silently.
    /// </summary>
    public void SetZuanShi(int num,string str,bool isPushUI = true)
    {
        double zuanShiNum = GameStatus.Instance.gameStatusData.GetNumberValue("zuanShi");
        zuanShiNum += num; //创建一条钻石数量
        GameStatus.Instance.gameStatusData.SetNumberValue("zuanShi", zuanShiNum); //设置钻石数量数据
        if (isPushUI)
        {
            GameObject g = UIController.Instance.Push("GetZuanShi");
            g.GetComponentInChildren<Text>().text = str;
        }
        // The total is kept in both the GameStatus data and the encrypted store, and saved right
        // away.
        EncryptionManager.SetDouble("zuanShi", zuanShiNum);
        EncryptionManager.Save();
    }
}
