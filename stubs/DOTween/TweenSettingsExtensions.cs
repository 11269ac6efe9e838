// Stand-in for DOTween (DG.Tweening): a small working replacement, only the members the game calls.
namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static Sequence Append(this Sequence s, Tween t)
        {
            DOTween.Unplay(t);
            s.Add(t);
            return s;
        }

        public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
        {
            s.Add(callback);
            return s;
        }

        // Fires once, when the last loop ends (never with SetLoops(-1)).
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        // Applies to tweeners; a sequence plays its parts with their own eases.
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        // -1 repeats forever; each loop restarts from the start values.
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops;
            return t;
        }
    }
}
