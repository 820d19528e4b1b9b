/*
 * A component that holds one integer, num.
 */
using UnityEngine;

public class SimpleData : MonoBehaviour
{
    public int num;
}
