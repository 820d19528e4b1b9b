using UnityEngine;
using UnityEngine.UI;

public class GameProgress : MonoBehaviour
{
    public Transform startT;
    public Transform endT;

    public Transform player;

    public Slider slider;

    float width;
    // Start is called before the first frame update
    void Start()
    {
        // Assumes the end lies to the right of the start. Equal positions would give a zero width.
        width = endT.position.x - startT.position.x;
        GameStatus.Instance.startTarget = startT;
    }

    // Update is called once per frame
    void Update()
    {
        // Progress runs from 0 at startT to 1 at endT.
        slider.value = 1 - (endT.position.x - player.position.x) / width;
        GameStatus.Instance.gameProgress = slider.value;
    }
}
