/*
 * RePlayer opens a confirm dialog, and only a sure answer makes RePlayerEx zero the play time and
 * reset the generator's points.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RePlayGame : MonoBehaviour
{
    public BoxListGenerate generarte;
    private void RePlayerEx(SelectStatus b)
    {
        if (b == SelectStatus.sure)
        {
            GameStatus.Instance.SetPlayTime(0);
            generarte.ResetPoint();

        }
    }
    public void RePlayer()
    {
        UIController.Instance.PushSelectHint(
            "PlayGame",
            RePlayerEx,
            "重新玩", null, "确定", "取消"
        );
    }
}
