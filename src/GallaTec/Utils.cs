using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace GallaTec
{
    public static class Utils
    {
        private static readonly string[] units = { "", "K", "M", "B", "T", "aa", "bb", "cc", "dd", "ee", "ff" };

        public static bool IsPhone()
        {
            return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer;
        }

        /// <summary>
        /// The key that the YAML settings in Resources use for this platform.
        /// </summary>
        public static string GetDeviceStr()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                return "android";
            }
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                return "ios";
            }
            return "pc";
        }

        /// <summary>
        /// Idle-game number: 1500 with "f1" gives "1.5K"; past the largest unit it reads "MAX".
        /// </summary>
        public static string NumFormat(double num, string format = "f0")
        {
            int unit = 0;
            while (Math.Abs(num) >= 1000 && unit < units.Length)
            {
                num /= 1000;
                unit++;
            }
            if (unit >= units.Length)
            {
                return "MAX";
            }
            return num.ToString(format) + units[unit];
        }

        /// <summary>
        /// Whether the string saved under key equals value.
        /// </summary>
        public static bool IsSaveKey(string key, string value, bool isSave = false)
        {
            return EncryptionManager.GetString(key, "") == value;
        }

        /// <summary>
        /// Pressure of the touch nearest point, scaled from 0 to max; 1 where there is no pressure.
        /// </summary>
        public static float GetTouchPressure(Vector2 point, float max)
        {
            float best = float.MaxValue;
            float value = 1;
            foreach (var touch in Input.touches)
            {
                float distance = Vector2.Distance(touch.position, point);
                if (distance < best && touch.maximumPossiblePressure > 0)
                {
                    best = distance;
                    value = touch.pressure / touch.maximumPossiblePressure * max;
                }
            }
            return value;
        }

        /// <summary>
        /// Closes every open screen, since the UI root outlives the scene, then loads name.
        /// </summary>
        public static void GoToScene(string name, bool force = false)
        {
            while (UIController.Instance.PopTop()) { }
            SceneManager.LoadScene(name);
        }

        /// <summary>
        /// The date saved under key is not today.
        /// </summary>
        public static bool IsNewDay(string key)
        {
            return EncryptionManager.GetString(key, "") != DateTime.Now.ToString("yyyy-MM-dd");
        }

        public static void RemoveCloneStr(GameObject go)
        {
            go.name = go.name.Replace("(Clone)", "");
        }
    }
}
