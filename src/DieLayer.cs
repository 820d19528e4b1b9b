/*
 * Shows the Enter-key hint unless its save key says it was seen, and on Enter removes that hint
 * and revives the player through GameStatus.
 */
using UnityEngine;

public class DieLayer : MonoBehaviour
{
    void Start()
    {
        if (!GallaTec.Utils.IsSaveKey("PlayerInputEnterHint", "1"))
        {
            HintManager.Instance.AddHint("PlayerInputEnterHint");
        }
    }


    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Return))
        {
            if (HintManager.Instance.IsHint("PlayerInputEnterHint"))
            {
                HintManager.Instance.RemoveHint("PlayerInputEnterHint");
            }
            GameStatus.Instance.RelivePlayer();
        }
    }
}
