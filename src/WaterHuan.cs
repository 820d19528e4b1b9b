using UnityEngine;

/// <summary>
/// A ring of the water game: counted by GameStatus while it rests on a pin.
/// </summary>
public class WaterHuan : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (GameStatus.Instance.pinList.Contains(other.transform))
        {
            GameStatus.Instance.AddWaterHuan(transform);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (GameStatus.Instance.pinList.Contains(other.transform))
        {
            GameStatus.Instance.RemoveWaterHuan(transform);
        }
    }
}
