/*
 * Opens the leaderboard layer and initialises it with the given key.
 */
using UnityEngine;

public class PushLeaderboard : MonoBehaviour {
	
    public void Push(string key)
    {
        UIController.Instance.Push("Leaderborard").GetComponent<LeaderboardLayer>().Init(key);

    }
}
