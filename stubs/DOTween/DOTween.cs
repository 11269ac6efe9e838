// Stand-in for DOTween (DG.Tweening): a small working replacement, only the members the game calls.
// Tweens run in game time: a hidden "[DOTween]" object's Update advances every playing tween by Time.deltaTime.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only two eases exist here, while DOTween defines many more. OutQuad is the default both here
    /// and in DOTween.
    /// </summary>
    public enum Ease { OutQuad, InOutSine }

    /// <summary>
    /// Fast is the only mode here. DOTween also has FastBeyond360, WorldAxisAdd and LocalAxisAdd.
    /// </summary>
    public enum RotateMode { Fast }

    public enum PathType { Linear, CatmullRom }

    public enum PathMode { Full3D }

    public static class DOTween
    {
        private static readonly List<Tween> playing = new List<Tween>();
        private static DOTweenRunner runner;

        public static Sequence Sequence()
        {
            return Play(new Sequence());
        }

        // Autoplay: a new tween starts playing on the next frame.
        internal static T Play<T>(T tween) where T : Tween
        {
            if (runner == null)
            {
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<DOTweenRunner>();
            }
            playing.Add(tween);
            return tween;
        }

        // A tween appended to a sequence is played by the sequence only.
        internal static void Unplay(Tween tween)
        {
            tween.inSequence = true;
            playing.Remove(tween);
        }

        internal static void Advance(float deltaTime)
        {
            foreach (Tween tween in playing.ToArray())
            {
                float dt = deltaTime;
                if (tween.inSequence || tween.Step(ref dt))
                    playing.Remove(tween);
            }
        }
    }

    internal class DOTweenRunner : MonoBehaviour
    {
        private void Update()
        {
            DOTween.Advance(Time.deltaTime);
        }
    }

    public abstract class Tween
    {
        internal TweenCallback onComplete;
        internal Ease ease = Ease.OutQuad;
        internal int loops = 1;
        internal int loopsDone;
        internal bool killed;
        internal bool inSequence;

        // Plays one pass; uses up dt, leaving in it the time left over when the pass ends (then returns true).
        internal abstract bool RunOnce(ref float dt);

        // Back to the start of a pass (the start values stay as captured).
        internal abstract void Rewind();

        // Returns true when the tween is over (completed, or dropped because its target was destroyed).
        internal bool Step(ref float dt)
        {
            while (!killed)
            {
                float before = dt;
                if (!RunOnce(ref dt))
                    return killed;
                if (killed)
                    return true;
                if (loops >= 0 && ++loopsDone >= loops)
                {
                    if (onComplete != null)
                        onComplete();
                    return true;
                }
                Rewind();
                if (dt <= 0f || dt >= before)
                    return false;
            }
            return true;
        }
    }

    public class Tweener : Tween
    {
        private readonly Transform target;
        private readonly float duration;
        private readonly Action begin;
        private readonly Action<float> apply;
        private bool begun;
        private float elapsed;

        internal Tweener(Transform target, float duration, Action begin, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.begin = begin;
            this.apply = apply;
        }

        internal override bool RunOnce(ref float dt)
        {
            if (target == null)
            {
                killed = true;
                return true;
            }
            if (!begun)
            {
                begun = true;
                begin();
            }
            elapsed += dt;
            if (elapsed < duration - 0.00001f) // frame times summed in float fall a hair short
            {
                dt = 0f;
                apply(Eased(elapsed / duration));
                return false;
            }
            dt = Math.Max(0f, elapsed - duration);
            apply(1f);
            return true;
        }

        internal override void Rewind()
        {
            elapsed = 0f;
        }

        private float Eased(float t)
        {
            switch (ease)
            {
                case Ease.InOutSine: return -(Mathf.Cos(Mathf.PI * t) - 1f) / 2f;
                default: return 1f - (1f - t) * (1f - t);
            }
        }
    }

    // Runs its tweens one after another and its callbacks at their place in the order.
    public class Sequence : Tween
    {
        private readonly List<object> parts = new List<object>();
        private int index;

        internal Sequence()
        {
        }

        internal void Add(object part)
        {
            parts.Add(part);
        }

        internal override bool RunOnce(ref float dt)
        {
            while (index < parts.Count)
            {
                if (parts[index] is Tween tween)
                {
                    if (!tween.Step(ref dt))
                        return false;
                    if (tween.killed)
                    {
                        killed = true; // a part's target was destroyed: the whole sequence is dropped
                        return true;
                    }
                }
                else
                {
                    ((TweenCallback)parts[index])();
                }
                index++;
            }
            return true;
        }

        internal override void Rewind()
        {
            index = 0;
            foreach (object part in parts)
            {
                if (part is Tween tween)
                {
                    tween.loopsDone = 0;
                    tween.Rewind();
                }
            }
        }
    }
}

namespace DG.Tweening.Core
{
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener
    {
        internal TweenerCore(Transform target, float duration, Action begin, Action<float> apply)
            : base(target, duration, begin, apply)
        {
        }
    }
}
