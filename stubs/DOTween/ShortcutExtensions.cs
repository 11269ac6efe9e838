// Stand-in for DOTween (DG.Tweening): a small working replacement, only the members the game calls.
// The Transform shortcuts; each tween starts playing at once and takes its start value on its first update.
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero;
            return DOTween.Play(new TweenerCore<Vector3, Vector3, VectorOptions>(target, duration,
                () => from = target.localScale,
                t => target.localScale = Vector3.LerpUnclamped(from, endValue, t)));
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 from = Vector3.zero;
            Vector3 to = endValue;
            return DOTween.Play(new TweenerCore<Quaternion, Vector3, QuaternionOptions>(target, duration,
                () =>
                {
                    from = target.eulerAngles;
                    to = from + new Vector3(ShortWay(endValue.x - from.x), ShortWay(endValue.y - from.y), ShortWay(endValue.z - from.z));
                },
                t => target.rotation = Quaternion.Euler(Vector3.LerpUnclamped(from, to, t))));
        }

        /// <summary>
        /// pathType, pathMode, resolution and gizmoColor are ignored in this stub, so a CatmullRom
        /// path is walked as straight segments, unlike DOTween, which curves it through the points.
        /// </summary>
        public static TweenerCore<Vector3, Path, PathOptions> DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear,
            PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            Path way = null;
            return DOTween.Play(new TweenerCore<Vector3, Path, PathOptions>(target, duration,
                () =>
                {
                    Vector3[] points = new Vector3[path.Length + 1];
                    points[0] = target.position;
                    path.CopyTo(points, 1);
                    way = new Path(points);
                },
                t => target.position = way.PointAt(t)));
        }

        // An angle difference brought into -180..180, so that the rotation takes the short way.
        private static float ShortWay(float degrees)
        {
            degrees %= 360f;
            if (degrees > 180f) return degrees - 360f;
            if (degrees < -180f) return degrees + 360f;
            return degrees;
        }
    }
}
