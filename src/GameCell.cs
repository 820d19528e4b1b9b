/*
 * Runs one growing plot. Init restores the level saved under a key from its sibling index, then
 * stores 0 there, so ReadySave must run to keep progress; it also picks a random plant sprite and
 * sets the goal to 2 to the power of the status "level". onClick adds growth, redraws the bar and
 * credits the added amount to "jinBiEx", and reaching the goal calls Over, after which Update
 * plays three frames and hides the plant and bar.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameCell : MonoBehaviour
{
    public double level;

    public SpriteRenderer dikuaiSprite;

    public SpriteRenderer zhiWuSprite;

    public Transform ZhiWuT;

    public Transform ZhiWuTEx;

    public Transform jinDuTEx;

    public Transform jinDuT;

    public SpriteRenderer jinDuSprite;

    public GameObject water;

    public Animation anim;

    bool isOver;

    public double maxLevel = 8;

    public int spLevel = 1;

    string cellName;
    public bool Init()
    {
        cellName = "diKuai" + transform.GetSiblingIndex();
        level = EncryptionManager.GetDouble(cellName, 0);

        EncryptionManager.SetDouble(cellName, 0);

        // With status level 3 the goal is 8; level 4 gives 16, which exceeds 10 and so turns on
        // the size stages in onClick.
        maxLevel = System.Math.Pow(2, GameStatus.Instance.gameStatusData.GetNumberValue("level"));
        // Random.value can be 1, which would give 17, so Min caps the index at 16; indexes with
        // remainder 4 or 5 modulo 6, such as 10 or 11, show water.
        int zhiWuIndex = System.Math.Min(Mathf.FloorToInt(17 * UnityEngine.Random.value), 16);
        int isWhat = zhiWuIndex % 6;
        water.SetActive(isWhat == 4 || isWhat == 5);

        zhiWuSprite.sprite = LoadObjManager.Instance.GetLoadObj<Sprite>(string.Format("Textures/zhiwu/zw_{0}", zhiWuIndex));

        if (level >= maxLevel)
        {
            isOver = true;
        }
        else
        {
            isOver = false;
        }

        ZhiWuT.gameObject.SetActive(!isOver);
        jinDuTEx.gameObject.SetActive(!isOver);
        // Calling onClick with 0 draws the bar for the restored level without adding growth or
        // moving the tutorial hint.
        onClick(0);

        return isOver;
    }

    public void ReadySave()
    {
        EncryptionManager.SetDouble(cellName, level);
    }

    void updateSprite()
    {

    }

    public void onClick(double num)
    {
        if(isOver)
        {
            return;
        }
        // Moves the tutorial hint from step 1 to step 2 on the first real growth.
        if(num>0 && DataManager.Instance.getData("GameStatus").GetNumberValue("GameHint") == 1)
        {
            DataManager.Instance.getData("GameStatus").SetNumberValue("GameHint",2);
        }
        level += num;
        float mLevel = (float)(level / maxLevel);
        if (mLevel > 1) mLevel = 1f;
        // The bar grows from a fixed left edge: at half progress it is 0.4 wide and centred at
        // -0.2, so its left edge stays at -0.4.
        jinDuSprite.size = new Vector2(mLevel * 0.8f, 0.1f);
        jinDuT.localPosition = new Vector3((1 - mLevel) * -0.4f, jinDuT.localPosition.y);

        var jinBiEx = GameStatus.Instance.gameStatusData.GetNumberValue("jinBiEx");

        if (mLevel > 0.999f)
        {
            // Only the part that reaches the goal is credited: with a goal of 8, level 7 and num
            // 3, the level becomes 10 and 3 - 2 = 1 is added.
            GameStatus.Instance.gameStatusData.SetNumberValue("jinBiEx", jinBiEx + (num - (level - maxLevel)));
            Over();
        }
        else
        {
            GameStatus.Instance.gameStatusData.SetNumberValue("jinBiEx", jinBiEx + num);
            anim.Play();
            if (mLevel < 0.333f && maxLevel > 10)
            {
                ZhiWuTEx.localScale = new Vector3(0.3f, 0.3f, 0.3f);
            }
            else if (mLevel < 0.666f && maxLevel > 10)
            {
                ZhiWuTEx.localScale = new Vector3(0.6f, 0.6f, 0.6f);
            }
            else
            {
                ZhiWuTEx.localScale = new Vector3(1, 1, 1);
            }
        }
    }

    float animTime = 0.1f;

    int overIndex = 1;

    protected void Over()
    {
        overIndex = 1;
        // Starting animTime at 0.05 makes the next Update show frame bz_1 at once.
        animTime = 0.05f;
        isOver = true;
    }

    public void SetColor(Color color)
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (isOver)
        {
            if (jinDuTEx.gameObject.activeSelf)
            {
                if (animTime >= 0.05f)
                {
                    if (overIndex > 3)
                    {
                        ZhiWuT.gameObject.SetActive(false);
                        jinDuTEx.gameObject.SetActive(false);
                    }
                    else
                    {
                        animTime -= 0.05f;
                        zhiWuSprite.sprite = LoadObjManager.Instance.GetLoadObj<Sprite>(string.Format("Textures/baoz/bz_{0}", overIndex));
                        overIndex++;
                    }
                }
                else
                {
                    animTime += Time.deltaTime;
                }
            }
        }
    }
}
