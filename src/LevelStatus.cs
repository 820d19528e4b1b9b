/*
 * A component that holds a level number as a string.
 */
using UnityEngine;

public class LevelStatus : MonoBehaviour
{
    public string num;
}
