/*
 * While a pointer is held on this UI element, particles and sound play, and every maxTime seconds
 * a physics object is fetched from GameObjManager near target and pushed upward. The push and the
 * particle speed and rate grow with touch pressure at the last pointer position. OnPointerDown
 * resets the timer so the first launch comes on the next Update, OnDrag moves the sampled point,
 * and OnPointerUp stops everything. Start caches the particle system's base speed and rate, which
 * Update scales.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Fountain : MonoBehaviour ,IPointerDownHandler,IPointerUpHandler,IDragHandler{
    public int num = 1;
    public Transform target;
    public ParticleSystem particle;
    public float time;
    public float maxTime = 0.05f;
    private float particleSpeed;
    private float particleNum;
    public float force = 50;
    public float randomForce = 50;
    public float randomPosition = 3;
    public float forceScale = 10;
    public string objPath;
    private bool isPlay;
    public AudioStatusBase audioC;
    void Start()
    {
        particleSpeed = particle.main.startSpeed.constantMax;
        particleNum = particle.emission.rateOverTime.constantMax;
    }
    void Update(){
        if (isPlay)
        {
            time -= Time.deltaTime;
            if(time < 0)
            {
                // Adding maxTime instead of resetting keeps a steady rhythm, but a long frame
                // still yields at most one launch.
                time += maxTime;
                float value = GallaTec.Utils.GetTouchPressure(point, 5);
                var main = particle.main;
                // Pressure value v raises speed by v/10 and rate by 2v/10 of their bases; v = 2
                // gives 1.2× speed and 1.4× rate.
                main.startSpeed = particleSpeed + particleSpeed * value / 10;
                var emission = particle.emission;
                emission.rateOverTime = particleNum + particleNum * value / 10 * 2;
                if(testTex != null)
                {
                    testTex.text = value.ToString();
                }

                GameObject go = GameObjManager.Instance.GetGameObj(objPath, target, false);
                // Offsets only in +x and +z, from 0 to randomPosition.
                go.transform.position = new Vector3(target.position.x + Random.value * randomPosition, target.position.y, target.position.z + Random.value * randomPosition);
                Rigidbody rigidbody = go.GetComponent<Rigidbody>();
                // Zeroing velocity makes the added force alone decide the launch.
                rigidbody.velocity = Vector3.zero;
                float fy = 0;
                // Below 1 the lift is a fraction of force; above 1 it grows by forceScale per
                // unit. With force 50 and forceScale 10, v = 0.5 gives 25 and v = 3 gives 70, and
                // both pieces meet at 50 when v = 1.
                if(value < 1)
                {
                    fy = force * value;
                }else
                {
                    fy = force + (value-1) * forceScale;
                }
                // Sideways x and z forces are each uniform in [-randomForce, randomForce).
                rigidbody.AddForce(new Vector3(randomForce * Random.value * 2 - randomForce, fy, randomForce * Random.value * 2 - randomForce));
                go.GetComponent<AutoRecycle>().Init();
            }
        }
    }
    private Vector2 point;
    public Text testTex;
    public void OnPointerDown(PointerEventData eventData)
    {
        time = 0;
        point = eventData.position;
        isPlay = true;
        particle.Play();
        audioC.play();
        VibrateManager.Instance.Vibrate(MoreMountains.NiceVibrations.HapticTypes.Selection);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        particle.Stop();
        audioC.stop();
        isPlay = false;
        VibrateManager.Instance.Vibrate(MoreMountains.NiceVibrations.HapticTypes.Selection);
    }
    public void OnDrag(PointerEventData eventData)
    {
       point = eventData.position;
    }
}
