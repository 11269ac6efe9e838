// Stand-in for DOTween (DG.Tweening): a small working replacement, only the members the game calls.
namespace DG.Tweening
{
    public static class TweenExtensions
    {
        // Stops the tween where it is (no OnComplete); it is dropped on the next frame.
        public static void Kill(this Tween t)
        {
            t.killed = true;
        }
    }
}
