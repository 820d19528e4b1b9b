/*
 * Shows a number from GameStatus data, or from the data that dataKeys selects. It either sets the
 * text at once or counts up over a few frames, using Utils.NumFormat or a whole-number format.
 */
using UnityEngine;
using UnityEngine.UI;


public class BindNum : MonoBehaviour
{
    public bool isFormat=true;

    /// <summary>
    /// Animation step counter, reset to 1 whenever a new change arrives.
    /// </summary>
    private int index=1;

    public string dataName;
    public string[] dataKeys;
    public bool isAnim;

    public Text tex;

    double lastNum;
    double addNum;
    bool isAnimed;
    DataBase bindData;
    // Use this for initialization
    void Start()
    {
        // With no dataKeys, it binds to GameStatus data.
        if (dataKeys.Length == 0)
        {
            bindData = GameStatus.Instance.gameStatusData;
        }
        else
        {
            bindData = DataManager.Instance.getData(dataKeys);
        }
        bindData.Bind(Change);
    }

    void Change(DataBase data)
    {

        if (data.initBind || data.ChangeDic.ContainsKey(dataName))
        {
            if (isAnim)
            {
                isAnimed = true;
                index = 1;
                // The step is an eleventh of the gap: from 0 to 110 it is 10, the next nine frames
                // show 10 through 90, and then the final frame shows 110.
                addNum = (data.GetNumberValue(dataName) - lastNum) / 11;
            }
            else
            {
                tex.text = GetNumStr(data.GetNumberValue(dataName));
            }
        }

    }
    private void Update()
    {
        if (isAnimed)
        {
            if (index < 10)
            {
                tex.text = GetNumStr(lastNum + addNum * index);

                index++;
            }
            else
            {
                // lastNum only moves here, so each animation starts from the last settled value,
                // or from 0 the first time.
                lastNum = bindData.GetNumberValue(dataName);
                isAnimed = false;
                tex.text = GetNumStr(bindData.GetNumberValue(dataName));

            }
        }
    }
    private string GetNumStr(double num)
    {
        if (isFormat)
        {
            return GallaTec.Utils.NumFormat(num, "f1");
        }
        else
        {
            // Rounds to a whole number with no suffix formatting.
            return num.ToString("f0");
        }

    }

    private void OnDestroy()
    {
        // Nothing is bound before Start.
        if (bindData != null)
        {
            bindData.Unbind(Change);
        }

    }
}
