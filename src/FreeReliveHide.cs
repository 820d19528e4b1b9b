/*
 * On a phone without ads removed, hides this object once the ad die count reaches 20, leaving it
 * as it is below that; otherwise it shows it, rechecking on each change of the "RemoveAD" data.
 */
using UnityEngine;
using GallaTec;

public class FreeReliveHide : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        DataManager.Instance.getData("RemoveAD").Bind(StatusChange);
    }

    private void OnDestroy()
    {
        DataManager.Instance.getData("RemoveAD").Unbind(StatusChange);
    }

    private void StatusChange(DataBase d)
    {
        if (Utils.IsPhone() && !ADManager.Instance.IsRemoveAds())
        {
            if (GameStatus.Instance.GetPlayerDieNum() >= 20)
            {
                this.gameObject.SetActive(false);
            }
        }
        else
        {
            this.gameObject.SetActive(true);
        }
    }
}
