/*
 * Holds the UI references and two background colours for one leaderboard row.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeaderborardCell : MonoBehaviour
{
    public Text pName;
    public Text rankT;
    public Text scoreT;
    public Image face;
    public Image rankImage;
    public Image bgImage;
    public Color bgColor;
    public Color mBgColor;
}
