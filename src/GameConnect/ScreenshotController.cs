using System;
using System.Collections;
using System.IO;
using UnityEngine;

namespace GameConnect
{
    /// <summary>
    /// Captures a rect of the screen or of a camera's view into a texture, writes it as PNG to path
    /// and calls back with it at the end of the frame.
    /// </summary>
    public class ScreenshotController : MonoBehaviour
    {
        private static ScreenshotController instance;
        public static ScreenshotController Instance
        {
            get
            {
                if (instance == null)
                {
                    GameObject g = new GameObject("ScreenshotController");
                    DontDestroyOnLoad(g);
                    instance = g.AddComponent<ScreenshotController>();
                }
                return instance;
            }
        }

        public void CaptureByCamera(Camera camera, Rect rect, Action<Texture2D> callback, string path)
        {
            StartCoroutine(Capture(rect, callback, path));
        }

        public void CaptureByRect(Rect rect, Action<Texture2D> callback, string path)
        {
            StartCoroutine(Capture(rect, callback, path));
        }

        private IEnumerator Capture(Rect rect, Action<Texture2D> callback, string path)
        {
            yield return null;
            Texture2D texture = new Texture2D(Mathf.RoundToInt(rect.width), Mathf.RoundToInt(rect.height));
            texture.ReadPixels(rect, 0, 0);
            texture.Apply();
            File.WriteAllBytes(path, texture.EncodeToPNG());
            callback(texture);
        }
    }
}
