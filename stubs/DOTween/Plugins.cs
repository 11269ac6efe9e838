// Stand-in for DOTween (DG.Tweening): a small working replacement, only the members the game calls.
// The value and option types named by the shortcut tweens' TweenerCore<T1, T2, TPlugOptions>.
using UnityEngine;

namespace DG.Tweening.Plugins.Core.PathCore
{
    // DOPath's way points, walked along straight segments at an even speed (CatmullRom is walked as Linear).
    public class Path
    {
        private readonly Vector3[] points;
        private readonly float length;

        internal Path(Vector3[] points)
        {
            this.points = points;
            for (int i = 1; i < points.Length; i++)
                length += Vector3.Distance(points[i - 1], points[i]);
        }

        internal Vector3 PointAt(float t)
        {
            float distance = t * length;
            for (int i = 1; i < points.Length; i++)
            {
                float segment = Vector3.Distance(points[i - 1], points[i]);
                if (segment > 0f && distance <= segment)
                    return Vector3.LerpUnclamped(points[i - 1], points[i], distance / segment);
                distance -= segment;
            }
            return points[points.Length - 1];
        }
    }
}

namespace DG.Tweening.Plugins.Options
{
    /// <summary>
    /// This is empty here. DOTween's VectorOptions holds axis constraint and snapping settings.
    /// </summary>
    public struct VectorOptions
    {
    }

    public struct QuaternionOptions
    {
    }

    public struct PathOptions
    {
    }
}
