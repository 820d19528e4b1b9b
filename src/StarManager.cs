/*
 * Keeps a persistent starfield. Each new star gets a random position inside Bounds, saved under
 * star_x_/star_y_ plus its index and counted in starNum, so Init can rebuild them all on later
 * runs. On the first run (starNum 0) Init creates freeStarNum stars; later it reloads every saved
 * position. Start must read Bounds into minVec3/maxVec3 before Init, because newStar uses them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StarManager : MonoBehaviour
{
    public static StarManager instance;
    public static StarManager Instance
    {
        get
        {
            return instance;
        }
    }
    public int starNum;
    public Transform target;
    public GameObject starObj;
    public BoxCollider2D Bounds;
    public int freeStarNum = 99;
    // Use this for initialization
    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        minVec3 = Bounds.bounds.min;
        maxVec3 = Bounds.bounds.max;
        StartCoroutine(Init());
    }
    /// <summary>
    /// 新产生一个星
    /// </summary>
    public void newStar()
    {
        double newX = Random.value * (maxVec3.x - minVec3.x) + minVec3.x;
        double newY = Random.value * (maxVec3.y - minVec3.y) + minVec3.y;
        // The new star's index is the old starNum, for example keys star_x_5 with the count
        // becoming 6, and it is saved after each star.
        EncryptionManager.SetDouble("star_x_" + starNum, newX);
        EncryptionManager.SetDouble("star_y_" + starNum, newY);
        addStarToScreen(newX, newY);
        starNum++;
        EncryptionManager.SetInt("starNum", starNum);
        EncryptionManager.Save();
    }
    /// <summary>
    /// 新产生一定数量星
    /// </summary>
    /// <param name="num"></param>
    public void newStar(int num)
    {
        for(int i = 0; i < num; i++)
        {
            newStar();
        }
    }
    /// <summary>
    /// 读取当前数据
    /// </summary>
    /// <returns></returns>
    public IEnumerator Init()
    {
        starNum = EncryptionManager.GetInt("starNum",0);
        if (starNum == 0)
        {
            for(int i = 0; i < freeStarNum; i++)
            {
                newStar();
                // Yields at i = 0, 10, 20 and so on, so 99 stars are spread over 10 frames.
                if (i % 10 == 0)
                    yield return null;
            }
        }
        else
        {
            for(int i = 0; i < starNum; i++)
            {
                addStarToScreen(i);
                if(i % 10 == 0)
                yield return null;
            }
        }
    }
    public Vector3 minVec3;
    public Vector3 maxVec3;
    public void addStarToScreen(double x,double y)
    {
        GameObject g = Instantiate(starObj,target);
        g.transform.position = new Vector3(System.Convert.ToSingle(x), System.Convert.ToSingle(y), -1);
    }
    public void addStarToScreen(int index)
    {
        // A missing key reads as 0, which puts the star at the origin.
        double x = EncryptionManager.GetDouble("star_x_" + index, 0);
        double y = EncryptionManager.GetDouble("star_y_" + index, 0);
        addStarToScreen(x, y);
    }
}
