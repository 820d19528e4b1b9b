// Stand-in for DOTween (DG.Tweening): the tween calls the game makes move, scale or rotate the
// transform over the given time, frame by frame.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public enum RotateMode { Fast, LocalAxisAdd }

    /// <summary>
    /// An empty handle: unlike DOTween's Tweener, it offers no easing, callbacks or way to kill the
    /// tween.
    /// </summary>
    public class Tweener
    {
    }

    public static class ShortcutExtensions
    {
        /// <summary>Applies step(fraction done) every frame until the time has passed.</summary>
        static Tweener Run(Transform target, float duration, Action<float> step)
        {
            float elapsed = 0;
            PlayerLoop.EveryFrame(() =>
            {
                if (!target) return false;
                elapsed += Time.deltaTime;
                step(duration <= 0 ? 1 : Math.Min(1, elapsed / duration));
                return elapsed < duration;
            });
            return new Tweener();
        }

        static Tweener To(Transform target, float duration, Func<Vector3> get, Action<Vector3> set, Func<Vector3, Vector3> end)
        {
            Vector3 from = get();
            Vector3 to = end(from);
            // Progress is linear here, while DOTween eases tweens by default (OutQuad) unless told
            // otherwise.
            return Run(target, duration, f => set(Vector3.Lerp(from, to, f)));
        }

        public static Tweener DOMove(this Transform t, Vector3 to, float duration)
        {
            return To(t, duration, () => t.position, v => t.position = v, v => to);
        }

        public static Tweener DOMoveY(this Transform t, float to, float duration)
        {
            return To(t, duration, () => t.position, v => t.position = v, v => new Vector3(v.x, to, v.z));
        }

        public static Tweener DOLocalMove(this Transform t, Vector3 to, float duration)
        {
            return To(t, duration, () => t.localPosition, v => t.localPosition = v, v => to);
        }

        public static Tweener DOScaleX(this Transform t, float to, float duration)
        {
            return Run(t, duration, Scale(t, 0, to));
        }

        public static Tweener DOScaleY(this Transform t, float to, float duration)
        {
            return Run(t, duration, Scale(t, 1, to));
        }

        public static Tweener DOScaleZ(this Transform t, float to, float duration)
        {
            return Run(t, duration, Scale(t, 2, to));
        }

        static Action<float> Scale(Transform t, int axis, float to)
        {
            float from = axis == 0 ? t.localScale.x : axis == 1 ? t.localScale.y : t.localScale.z;
            return f =>
            {
                Vector3 s = t.localScale;
                float v = from + (to - from) * f;
                t.localScale = new Vector3(axis == 0 ? v : s.x, axis == 1 ? v : s.y, axis == 2 ? v : s.z);
            };
        }

        public static Tweener DORotate(this Transform t, Vector3 rotation, float duration, RotateMode mode = RotateMode.Fast)
        {
            if (mode != RotateMode.LocalAxisAdd)
            {
                return To(t, duration, () => t.eulerAngles, v => t.eulerAngles = v, v => rotation);
            }
            float done = 0;
            return Run(t, duration, f =>
            {
                t.localRotation = t.localRotation * Quaternion.Euler(rotation * (f - done));
                done = f;
            });
        }
    }
}
