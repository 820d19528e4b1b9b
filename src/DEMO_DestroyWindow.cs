/*
 * Closes a window by destroying this object's parent after setting windowIndicator to 0 on the
 * bt_ShareLink button's DEMO_CreateWindowShareLink.
 */
using UnityEngine;

public class DEMO_DestroyWindow : MonoBehaviour
{
    GameObject parentWindow;
    GameObject callButton;
    // Use this for initialization
    public void Start()
    {

    }

    /// <summary>
    /// 关闭窗体
    /// </summary>
    public  void DestroyWindowParent()
    {
        Debug.Log("destroy window");
        callButton = GameObject.Find("bt_ShareLink");
        callButton.GetComponent<DEMO_CreateWindowShareLink>().windowIndicator = 0;
        Destroy(gameObject.transform.parent.transform.gameObject);
    }

}
