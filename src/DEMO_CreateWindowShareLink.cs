/*
 * A component that holds one public int, windowIndicator, and has no behaviour.
 */
using UnityEngine;

public class DEMO_CreateWindowShareLink : MonoBehaviour
{
    public int windowIndicator;
}
