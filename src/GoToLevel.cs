/*
 * Moves this camera object onto the level marker named by the "NowLevel" value of "levelData", on
 * the first bound call and whenever that value changes.
 */
using UnityEngine;

public class GoToLevel : MonoBehaviour
{
    public Transform target;
    // Start is called before the first frame update
    void Start()
    {
        DataManager.Instance.getData("levelData").Bind(ChageData);
    }

    public void ChageData(DataBase data)
    {
        if (data.initBind || data.ChangeDic.ContainsKey("NowLevel"))
        {
            GoToNowLevel();
        }
    }

    private void OnDestroy()
    {
        DataManager.Instance.getData("levelData").Unbind(ChageData);
    }

    public void GoToNowLevel()
    {
        var num = DataManager.Instance.getData("levelData").GetStringValue("NowLevel");
        foreach (Transform t in target)
        {
            LevelStatus c = t.GetComponent<LevelStatus>();
            // The match is a string comparison against the text SetNowLevel writes; if no child
            // matches, the camera stays put, and z is kept so its depth does not change.
            if (c && c.num == num)
            {
                transform.position = new Vector3(t.position.x, t.position.y, transform.position.z);
                transform.GetComponent<TouchMoveCamera2D>().UpdatePosition();
                return;
            }
        }
    }
}
