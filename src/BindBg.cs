/*
 * Replaces the sprite with a photo read from the file path stored as PhotoName in GameStatus data.
 * An empty path restores the original sprite, and each change resizes the sprite through
 * FullScreenSprite.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BindBg : MonoBehaviour
{


    private SpriteRenderer spriteR;

    private Sprite originSp;
    private FullScreenSprite fullSp;
    // Use this for initialization
    void Start()
    {
        spriteR = GetComponent<SpriteRenderer>();
        fullSp = GetComponent<FullScreenSprite>();
        originSp = spriteR.sprite;
        DataManager.Instance.getData("GameStatus").Bind(ChangeStatus);

    }

    void ChangeStatus(DataBase data)
    {

        // Runs on the first bound call or when PhotoName changed, and ignores other GameStatus
        // keys.
        if (data.ChangeDic.ContainsKey("PhotoName")|| data.initBind)
        {

            string path = data.GetStringValue("PhotoName");
            if (path == "" || path == null)
            {
                spriteR.sprite = originSp;
                fullSp.UpdateSize();
            }
            else
            {

                StartCoroutine(LoadPhoto(path));
            }

        }

    }

    IEnumerator LoadPhoto(string path)
    {
        WWW www = new WWW("file://" + path);
        yield return www;

        if (www != null && string.IsNullOrEmpty(www.error))
        {
            //判断图片的宽度，然后调整GameObject大小
            var Photo = www.texture;
            // Uses the whole texture with a centered pivot.
            Sprite sprite = Sprite.Create(Photo, new Rect(0, 0, Photo.width, Photo.height), new Vector2(0.5f, 0.5f));
            spriteR.sprite = sprite;
            fullSp.UpdateSize();
        }
    }


    private void OnDestroy()
    {
        // Unbinds so GameStatus stops calling into this destroyed component.
        DataManager.Instance.getData("GameStatus").Unbind(ChangeStatus);
    }
}
