/*
 * Moves the pending "jinBiEx" amount into "jinBi", resets it to 0 and counts collections in
 * "getNum".
 */
using UnityEngine;

public class GetJinBi : MonoBehaviour
{
    public void Get()
    {
        GameStatus.Instance.gameStatusData.SetNumberValue("jinBi",
                    GameStatus.Instance.gameStatusData.GetNumberValue("jinBi") + GameStatus.Instance.gameStatusData.GetNumberValue("jinBiEx"));

        GameStatus.Instance.gameStatusData.SetNumberValue("jinBiEx", 0);
        var getNum = (int)GameStatus.Instance.gameStatusData.GetNumberValue("getNum");
        // The count is checked before it goes up, so the interstitial shows on the 1st, 9th, 17th
        // collection and so on, counting from 0.
        if (getNum % 8 == 0)
        {
            ADManager.Instance.ShowIntersitialAd(false);
        }
        getNum++;
        GameStatus.Instance.gameStatusData.SetNumberValue("getNum", getNum);
        // Moves the tutorial hint from step 2 to step 3 on collecting.
        if (DataManager.Instance.getData("GameStatus").GetNumberValue("GameHint") == 2)
        {
            DataManager.Instance.getData("GameStatus").SetNumberValue("GameHint",3);
        }
    }
}
