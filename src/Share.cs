/*
 * Shares the game as a store link or as a screenshot, and on non-phone platforms opens store
 * scoring instead. isShare blocks a second share while one runs; it is cleared when sharing
 * finishes, when the texture is handed off or when the app regains focus. The screenshot path
 * turns on the logo and the optional dedicated camera, fits the camera to the Bounds width and
 * captures to share.png. ShareTexture then passes the image to ShareManager and hides the logo and
 * camera, and FinishedSharing shows a localized hint.
 */
using GallaTec;
using GameConnect;
using UnityEngine;
using UnityEngine.UI;

public class Share : MonoBehaviour
{
    bool isShare;
    public string shareStr = "扫描二维码下载应用程序";
    public Camera screenshotCamera;
    public BoxCollider2D Bounds;
    public GameObject logo;
    public static Share instance;
    public static Share Instance
    {
        get
        {
            return instance;
        }
        set
        {
            instance = value;
        }
    }
    public void ShareGame(bool isUrl = false)
    {
        if (!Utils.IsPhone())
        {
            ScoreTheGameManager.Instance.GoToStoreScore();
            return;
        }
        if (!isShare)
        {
            isShare = true;
            if (isUrl)
            {
                ShareUrl();
            }else
            {
                TakeScreenshot();
            }
            
        }
    }

    private void TakeScreenshot()
    {
        logo.SetActive(true);
        string filePath = Application.persistentDataPath + "/share.png";
        float zoom = 100;
        if (screenshotCamera != null)
        {
            screenshotCamera.gameObject.SetActive(true);
            if (Bounds != null)
            {
                // View width is aspect × size × 2, so this scales the size until that width equals
                // the Bounds width. With aspect 0.5, size 10 and Bounds 15 wide, the width goes
                // from 10 to 15 and the size to 15.
                screenshotCamera.orthographicSize = screenshotCamera.orthographicSize * (Bounds.bounds.size.x / (screenshotCamera.aspect * screenshotCamera.orthographicSize * 2));
                // Zoom is pixels per unit, 100 by default, lowered for wide Bounds so the capture
                // is at most 2048 pixels wide. Bounds 40.96 wide gives zoom 50, and 40.96 × 50 =
                // 2048.
                if (Bounds.bounds.size.x > 20.48f)
                {
                    zoom = 20.48f / Bounds.bounds.size.x * 100;
                }
            }
            float cameraH = screenshotCamera.orthographicSize * 2;
            Vector2 cameraSize = new Vector2(screenshotCamera.aspect * cameraH, cameraH);
            // With Bounds set, the capture height equals the Bounds height, since margin is half of
            // the spare camera height.
            float margin = Bounds != null ? (cameraSize.y - Bounds.bounds.size.y) / 2 : 0;
            ScreenshotController.Instance.CaptureByCamera(screenshotCamera, new Rect(0, 0, cameraSize.x * zoom, (cameraSize.y - margin * 2) * zoom), ShareTexture, filePath);
        }
        else
        {
            ScreenshotController.Instance.CaptureByRect(new Rect(0, 0, Screen.width, Screen.height), ShareTexture, filePath);
        }
    }
    /// <summary>
    /// 分享一个 Texture 对象 图片
    /// </summary>
    /// <param name="texture">Texture.</param>
    private void ShareTexture(Texture2D texture)
    {
        if (screenshotCamera != null)
        {
            screenshotCamera.gameObject.SetActive(false);
        }
        string filePath = Application.persistentDataPath + "/share.png";
        ShareManager.Instance.Share(LocalizationManager.Instance.GetLocalizedValue(shareStr), texture, FinishedSharing, filePath);
        Destroy(texture);
        logo.SetActive(false);
        isShare = false;
    }

    void OnApplicationFocus(bool hasFocus)
    {
        if(hasFocus && isShare)
        {
            // Clears the flag on return to the app even if FinishedSharing has not been called, so
            // sharing can be started again.
            isShare = false;
        }
    }
    void OnApplicationPause(bool pauseStatus)
    {
    }
    private void FinishedSharing(bool success,string str)
    {
        string tex = "";
        isShare = false;
        if (success)
        {
            tex = LocalizationManager.Instance.GetLocalizedValue("分享成功");
        }
        else
        {
            tex = LocalizationManager.Instance.GetLocalizedValue("分享失败了");
        }

        GameObject g = UIController.Instance.PushHint("shareHint");
        // PushHint can return nothing, and the text is set only when a panel came back.
        if (g)
        {
            g.GetComponentInChildren<Text>().text = tex;
        }
    }
    public void ShareUrl()
    {
        ShareText(GameBaseDataManager.Instance.GetBaseStoreUrl());
    }
    public void ShareText(string t)
    {
        ShareManager.Instance.ShareText(t, FinishedSharing);
        // Link sharing clears the flag as soon as it starts, without waiting for the callback.
        isShare = false;
    }
}
