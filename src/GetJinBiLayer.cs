/*
 * Shows an amount set by Init and, on Get, adds it to "jinBi" and closes the "GetJinBi" layer, so
 * Init must run before Get.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetJinBiLayer : MonoBehaviour
{
    public double jinBi;

    public Text text;

    public void Init(double jinb)
    {
        jinBi = jinb;
        text.text = GallaTec.Utils.NumFormat(jinb);
    }

    public void Get()
    {
        GameStatus.Instance.gameStatusData.SetNumberValue("jinBi",
                    GameStatus.Instance.gameStatusData.GetNumberValue("jinBi") + jinBi);

        UIController.Instance.Pop("GetJinBi");
    }
}
