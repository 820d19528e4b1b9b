/*
 * Spawns a pooled object from path at the target's position and rotation every time seconds and
 * calls Init on its AutoRecycle component.
 */
using UnityEngine;
using GallaTec;
using UnityEngine.Advertisements;

public class BallAttack : MonoBehaviour
{

    public Transform target;

    float attackTime = 0;
    public float time = 3;

    public string path;

    // Update is called once per frame
    void Update()
    {
        attackTime += Time.deltaTime;
        if (time <= attackTime)
        {
            // Subtracting keeps the overshoot, so the spawn rate stays steady: with time 3 and
            // attackTime 3.02, the next count starts at 0.02.
            attackTime -= time;
            GameObjManager.Instance.GetGameObj(path, target.position, target.rotation).GetComponent<AutoRecycle>().Init();
        }
    }

}
