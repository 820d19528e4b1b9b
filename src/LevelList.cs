/*
 * On start, pushes one level cell per level, numbered 1 to maxLevel inclusive, into the scroll
 * view.
 */
using UnityEngine;

public class LevelList : MonoBehaviour {
    public QPScrollView scrollView;
    void Start()
    {
        for(int i = 1; i <= GameStatus.Instance.maxLevel; i++)
        {
            scrollView.Push("UIPrefabs/LevelCell").GetComponent<LevelListCell>().Init(i);
        }
    }
}
