/*
 * Runs one upgrade card. Init picks the currency key and base values from type and index, loads
 * the saved level and registers a DataBase under the card's key in the shared status data, where
 * other scripts read its level. updateStatus turns the level into cost and attack for that
 * DataBase and the labels, onClidk spends currency to raise the level, and Change tints the
 * background as that currency changes.
 */
using GallaTec;
using UnityEngine;
using UnityEngine.UI;

public class CardCell : MonoBehaviour
{
    public double level;
    public int type;
    public int index;

    public double attackNum;
    public double needNum;

    public double attackNumS;
    public double needNumS;

    public Image sprite;
    public Image spriteB;
    public Image spriteA;
    public Image spriteM;
    public Text lvT;
    public Text needT;
    public Text attackT;

    string cellName;

    string currency;

    DataBase data;

    public void Init(int i, int t)
    {
        index = i;
        type = t;
        currency = "jinBi";
        if (type == 1)
        {
            currency = "zuanShi";
            sprite.sprite = LoadObjManager.Instance.GetLoadObj<Sprite>(string.Format("Textures/mofa/mofa_{0}", index));
            spriteM.sprite = LoadObjManager.Instance.GetLoadObj<Sprite>("Textures/zuanshi9ex");
            // Base values grow with index: for type 1 and index 2, needNumS is 9 × 0.75 = 6.75 and
            // attackNumS is 3.24 × 0.25 = 0.81.
            needNumS = System.Math.Pow(3, index) * 0.75d;
            attackNumS = System.Math.Pow(1.8d, index) * 0.25d;
        }
        else
        {
            sprite.sprite = LoadObjManager.Instance.GetLoadObj<Sprite>(string.Format("Textures/shuihu/penhu_{0}", index));
            needNumS = System.Math.Pow(5.65d, index) * 0.75d;
            attackNumS = System.Math.Pow(3.5d, index) * 0.25d;
        }
        cellName = currency + this.index;
        level = EncryptionManager.GetDouble(cellName, 0);
        // Index 0 has fixed base values of 1 and a level of at least 1, so that card counts as
        // owned with nothing saved.
        if (index == 0)
        {
            this.needNumS = 1;
            this.attackNumS = 1;
            if (level == 0)
            {
                level = 1;
            }
        }

        if (level > 0)
        {
            spriteA.sprite = LoadObjManager.Instance.GetLoadObj<Sprite>("Textures/jiantou66");
        }

        // data must exist before updateStatus writes to it, and Bind comes last so Change compares
        // against a computed needNum.
        data = new DataBase();
        GameStatus.Instance.gameStatusData.SetDataValue(this.cellName, data);
        updateStatus();

        GameStatus.Instance.gameStatusData.Bind(Change);
    }

    void OnDestroy()
    {
        GameStatus.Instance.gameStatusData.Unbind(Change);
    }

    public void updateStatus()
    {
        // At index 0 and level 1, needNum is 1 + 1.09 = 2.09 and attackNum is 1 + 1.035 = 2.035.
        needNum = needNumS + System.Math.Pow(1.09d, level);
        attackNum = attackNumS + System.Math.Pow(1.035d, level);
        data.SetNumberValue("level", level);
        data.SetNumberValue("needNum", needNum);
        data.SetNumberValue("attackNum", attackNum);

        lvT.text = "Lv." + level.ToString("f0");
        needT.text = Utils.NumFormat(needNum);
        attackT.text = Utils.NumFormat(attackNum, "f2");
    }

    public void onClidk()
    {
        if (needT.text == "MAX")
        {
            return;
        }
        var num = GameStatus.Instance.gameStatusData.GetNumberValue(currency);
        if (num >= needNum)
        {
            level++;
            if (DataManager.Instance.getData("GameStatus").GetNumberValue("GameHint") == 3)
            {
                DataManager.Instance.getData("GameStatus").SetNumberValue("GameHint", 4);
            }

            if (level == 1)
            {
                spriteA.sprite = LoadObjManager.Instance.GetLoadObj<Sprite>("Textures/jiantou66");
            }

            GameStatus.Instance.gameStatusData.SetNumberValue(currency, num - needNum);
            updateStatus();
        }
    }

    void Change(DataBase data)
    {
        // The tint is recomputed when initBind is set or when this card's currency key is among
        // the changed keys; other changes to the status data are ignored.
        if (data.initBind || data.ChangeDic.ContainsKey(currency))
        {
            if (data.GetNumberValue(currency) >= needNum)
            {
                spriteB.color = new Color(0.89f, 0.81f, 0.10f);
            }
            else
            {
                spriteB.color = new Color(0.54f, 0.54f, 0.54f);
            }
        }
    }
}
