/*
 * Spawns falling meteors at random intervals and reuses them through a pool. The Init coroutine
 * loads the allowed count meteorNum, then loops forever: it waits a random time that shrinks as
 * meteorNum grows, then adds a meteor only if fewer than meteorNum are active. getIdleMeteor
 * reuses an idle meteor or creates one under target. Update moves meteors that fell below
 * minHieght back to the idle list, and addMeteorNum raises the cap and saves it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MeteorManager : MonoBehaviour
{
    public static MeteorManager instance;
    public static MeteorManager Instance
    {
        get
        {
            return instance;
        }
    }
    public float meteorNum;
    public Transform target;
    public GameObject meteorObj;
    public int freeMeteorNum = 1;
    public float minHieght = -5;
    private List<GameObject> activityMeteor = new List<GameObject>();
    private List<GameObject> idleMeteor = new List<GameObject>();
    // Use this for initialization
    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        StartCoroutine(Init());
    }

    // Update is called once per frame
    void Update()
    {
        int i = 0;
        // i advances only when nothing was removed, because RemoveAt shifts the next meteor into
        // slot i.
        while(i< activityMeteor.Count)
        {
            if (activityMeteor[i].transform.position.y < minHieght)
            {
                recycleMeteor(i);
            }else
            {
                i++;
            }
        }
    }

    public IEnumerator Init()
    {
        meteorNum = (float)EncryptionManager.GetDouble("meteorNum", freeMeteorNum);
        while(true)
        {
            // The upper bound of the wait shrinks by 1 second per 10 meteors allowed. meteorNum 50
            // gives waits of 0–10 s, and from 140 up it stays at 1 s.
            float hf = 15 - meteorNum / 10;
            if(hf < 1)
            {
                hf = 1;
            }
            yield return new WaitForSeconds(Random.value * hf);
            addMeteorToScreen();
        }
    }

    public void addMeteorToScreen()
    {
        // When the cap is reached this tick is skipped and no meteor is made.
        if(meteorNum > activityMeteor.Count)
        {
            newMeteor();
        }
    }
    public void newMeteor()
    {
        // x is anywhere from 0 to twice Scale2D.cameraSize.x, and y is half of cameraSize.y.
        double newX = Random.value * Scale2D.cameraSize.x * 2;
        double newY = Scale2D.cameraSize.y / 2;
        addMeteorToScreen(newX, newY);
    }

    public void addMeteorToScreen(double x,double y)
    {
        GameObject meteor = getIdleMeteor();
        float a = Random.value;
        APosition ap = meteor.GetComponent<APosition>();
        APosition origin = meteorObj.GetComponent<APosition>();
        // Each speed is the prefab's plus 0 to 20% of it, so a reused meteor is no faster than a
        // new one.
        ap.speedX = origin.speedX + origin.speedX * a * 0.2f;
        ap.speedY = origin.speedY + origin.speedY * a * 0.2f;
        meteor.transform.position = new Vector3(System.Convert.ToSingle(x), System.Convert.ToSingle(y), -1);
        

    }
    private GameObject getIdleMeteor()
    {
        int index = idleMeteor.Count;
        GameObject idle = null;
        if(index > 0)
        {
            // Takes from the end of the list so no elements shift.
            idle = idleMeteor[index - 1];
            idleMeteor.RemoveAt(index - 1);
            idle.SetActive(true);
        }else
        {
            idle = Instantiate(meteorObj, target);
        }
        activityMeteor.Add(idle);
        return idle;
    }
    private void recycleMeteor(int index)
    {
        GameObject recycle = activityMeteor[index];
        activityMeteor.RemoveAt(index);
        idleMeteor.Add(recycle);
        recycle.SetActive(false);
    }
    public void addMeteorNum(int num)
    {
        meteorNum += num;
        // Saved at once so the next run's Init starts from the new count.
        EncryptionManager.SetDouble("meteorNum",meteorNum);
        EncryptionManager.Save();
    }
}
