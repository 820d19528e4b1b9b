using System;
using UnityEngine;

namespace GameConnect
{
    /// <summary>
    /// Shares through the native share sheet; the callback gets (success, text).
    /// </summary>
    public class ShareManager
    {
        private static ShareManager instance;
        public static ShareManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ShareManager();
                }
                return instance;
            }
        }

        /// <summary>
        /// The texture has been written to path by ScreenshotController; the sheet takes the file.
        /// </summary>
        public void Share(string text, Texture2D texture, Action<bool, string> callback, string path)
        {
            NativeSocialShareManager.Instance.Share(text, path, callback);
        }

        public void ShareText(string text, Action<bool, string> callback)
        {
            NativeSocialShareManager.Instance.Share(text, null, callback);
        }
    }
}
