/*
 * A leaderboard screen selected by a string key. Init sets the title from the key and stores it,
 * and PushInfo later uses that key to show a localized explanation hint. The key "ddd" has its own
 * title and a three-part hint, while other keys are read as difficulty names. Pooled leaderboard
 * cells are recycled when the layer is destroyed.
 */
using UnityEngine;
using Steamworks;
using UnityEngine.UI;

public class LeaderboardLayer : MonoBehaviour
{
    public GameObject target;
    public GameObject target2;
    public GameObject loading;
    public GameObject loading2;
    private string key = "";
    public Text title;
    private bool isDownLoading = false;
    private GameObject nowLoading;
    private GameObject nowTarget;
    public void Init(string key)
    {

       
        if (key == "ddd")
        {
            title.text = "DDD";
        }
        else
        {

            // Other keys are title-cased for display, so "normal" shows as "Normal".
            title.text = (System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(key));

        }
        // PushInfo reads this key, so Init must run before it.
        this.key = key;

    }
    void OnDestroy()
    {
        // Returns every pooled cell under this key to the pool when the layer goes away.
        GameObjManager.Instance.RecycleObjAllByKey("UIPrefabs/LeaderborardCell");

    }
    /// <summary>
    /// 排名信息
    /// </summary>
    public void PushInfo()
    {
        if (key == "ddd")
        {
            string[] texts = new string[] { LocalizationManager.Instance.GetLocalizedValue("游戏进度"), LocalizationManager.Instance.GetLocalizedValue("死亡次数"), LocalizationManager.Instance.GetLocalizedValue("游戏难度") };

            UIController.Instance.PushHint("leaderboardInfo", "DDD排行榜距离说明", texts, false);

        }
        else
        {
            // Any key other than normal or difficult falls back to the easy difficulty text.
            string difficultyText = "简单";
            if (key == "normal")
            {
                difficultyText = "普通";
            }
            else if (key == "difficult")
            {
                difficultyText = "困难";
            }
            string[] texts = new string[] { LocalizationManager.Instance.GetLocalizedValue(difficultyText) };

            UIController.Instance.PushHint("leaderboardInfo", "排行榜距离说明", texts, false);

        }
    }

}
