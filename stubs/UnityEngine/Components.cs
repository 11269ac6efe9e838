// Stand-in for Unity's built-in components and assets (camera, animation, audio, colliders, renderers,
// materials, particles) and for its trigger physics. No rendering, no sound device: plain C#, not Unity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object { }
    public class Sprite : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Color color { get => colors.TryGetValue("_Color", out Color c) ? c : Color.white; set => SetColor("_Color", value); }
        public Texture mainTexture { get; set; }
        public Vector2 mainTextureOffset { get; set; }
        public void SetColor(string property, Color value) => colors[property] = value;
    }

    public class Renderer : Component
    {
        [NonSerialized] Material own;
        // Unity gives each renderer its own material on first access.
        public Material material => own ??= new Material { name = name };
    }

    public class Camera : Behaviour
    {
        public Color backgroundColor { get; set; }
        // Viewport: a screen-sized window of 10 x 10 world units around the camera (no projection is rendered).
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            // Ignores the camera's rotation, field of view and orthographic size, and returns z as
            // the world z offset, whereas Unity projects through the camera. For example, a point
            // 5 units right of the camera gives x 1.
            Vector3 d = p - transform.position;
            return new Vector3(0.5f + d.x / 10f, 0.5f + d.y / 10f, d.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v) =>
            transform.position + new Vector3((v.x - 0.5f) * 10f, (v.y - 0.5f) * 10f, v.z);
    }

    // Stand-in only: the clips that Animation and Animator play. The scene gives each clip its length (a clip with
    // none plays for 0 s), whether it loops, and its events: at a time of the clip, a method of the object's
    // behaviours called by name, as Unity's animation events are.
    public abstract class ClipPlayer : Behaviour
    {
        class Clip { public float length; public bool loop; public (float time, string method)[] events = { }; }
        class Playing { public float start, reached = -1; }
        internal static readonly List<ClipPlayer> withEvents = new List<ClipPlayer>();
        Dictionary<string, Clip> clips = new Dictionary<string, Clip>();
        [NonSerialized] Dictionary<string, Playing> playing = new Dictionary<string, Playing>();

        public void AddClip(string clipName, float length, bool loop = false, params (float time, string method)[] events) =>
            clips[clipName] = new Clip { length = length, loop = loop, events = events };
        Clip Get(string clipName) => clips.TryGetValue(clipName, out Clip clip) ? clip : new Clip();

        public void Play(string clipName)
        {
            // Other clips keep playing, whereas Unity's Animation.Play stops the rest of its layer
            // by default. A clip never added plays as 0 s with no events, whereas Unity's
            // Animation.Play finds nothing and returns false.
            playing[clipName] = new Playing { start = Time.time };
            if (Get(clipName).events.Length > 0 && !withEvents.Contains(this)) withEvents.Add(this);
        }
        public void Stop() => playing.Clear();
        public void Stop(string clipName) => playing.Remove(clipName);
        public bool IsPlaying(string clipName)
        {
            if (!playing.TryGetValue(clipName, out Playing p)) return false;
            Clip clip = Get(clipName);
            float until = p.start + clip.length;
            return clip.loop || Time.time < until || Time.time == until && until > 0;
        }

        // Once a frame, after Update: each playing clip's events between the time it had reached and now.
        internal static void Step()
        {
            foreach (ClipPlayer player in withEvents.ToList())
            {
                if (player.destroyed) withEvents.Remove(player);
                else if (player.isActiveAndEnabled)
                    foreach (var pair in player.playing.ToList()) player.SendEvents(player.Get(pair.Key), pair.Value);
            }
        }

        void SendEvents(Clip clip, Playing p)
        {
            bool loop = clip.loop && clip.length > 0;
            float now = Time.time - p.start;
            if (!loop) now = Math.Min(now, clip.length);
            for (float cycle = loop ? (float)Math.Floor(Math.Max(p.reached, 0) / clip.length) * clip.length : 0; cycle <= now; cycle += clip.length)
            {
                foreach (var e in clip.events)
                    if (cycle + e.time > p.reached && cycle + e.time <= now) gameObject.SendMessage(e.method);
                if (!loop) break;
            }
            p.reached = now;
        }
    }

    public class Animation : ClipPlayer { }

    /// <summary>
    /// speed is stored only: clips run on Time.time whatever the speed, while Unity's
    /// Animator.speed scales playback and 0 pauses it.
    /// </summary>
    public class Animator : ClipPlayer
    {
        // No state machine: a trigger plays the clip of its name.
        public float speed { get; set; } = 1f;
        public void SetTrigger(string trigger) => Play(trigger);
    }

    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    public class AudioSource : Behaviour
    {
        float startedAt = -1, pausedAt = -1;
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float volume { get; set; } = 1f;
        public bool isPlaying => startedAt >= 0 && pausedAt < 0 && clip != null
            && (loop || Time.unscaledTime - startedAt < clip.length);
        public void Play() { startedAt = Time.unscaledTime; pausedAt = -1; }
        public void Stop() { startedAt = -1; pausedAt = -1; }
        public void Pause() { if (startedAt >= 0) pausedAt = Time.unscaledTime; }
        public void UnPause() { if (pausedAt >= 0) { startedAt += Time.unscaledTime - pausedAt; pausedAt = -1; } }
    }

    public class ParticleSystem : Component
    {
        public Color startColor { get; set; }
    }

    public class Rigidbody : Component { }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        internal virtual Vector3 Extent(Vector3 scale) => Vector3.zero;
        internal virtual Vector3 Center => Vector3.zero;
        public Rigidbody attachedRigidbody => go.GetComponentInParent<Rigidbody>();

        // World-space axis-aligned box.
        internal void Box(out Vector3 min, out Vector3 max)
        {
            // Rotation is ignored, and a sphere becomes a cube of side twice its scaled radius,
            // unlike Unity's oriented boxes and true spheres.
            Vector3 s = transform.lossyScale;
            Vector3 c = transform.TransformPoint(Center), e = Extent(new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
            min = c - e;
            max = c + e;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        internal override Vector3 Center => center;
        internal override Vector3 Extent(Vector3 s) => Vector3.Scale(size, s) / 2f;
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        internal override Vector3 Center => center;
        internal override Vector3 Extent(Vector3 s) => Vector3.one * radius * Math.Max(s.x, Math.Max(s.y, s.z));
    }

    // Trigger messages between overlapping colliders, sent once a frame.
    internal static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Reset() => touching.Clear();

        static bool Live(Collider c) => !c.destroyed && c.enabled && c.go.activeInHierarchy;

        internal static void Step()
        {
            var live = new List<Collider>();
            foreach (GameObject g in Engine.objects.ToList())
                if (g.activeInHierarchy)
                    foreach (Component c in g.components) if (c is Collider col && col.enabled) live.Add(col);
            var boxes = live.Select(c => { c.Box(out Vector3 min, out Vector3 max); return (c, min, max, body: c.attachedRigidbody != null); }).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    var a = boxes[i];
                    var b = boxes[j];
                    if (!(a.body || b.body) || !(a.c.isTrigger || b.c.isTrigger)) continue;
                    if (a.c.attachedRigidbody != null && a.c.attachedRigidbody == b.c.attachedRigidbody) continue;
                    if (a.min.x > b.max.x || b.min.x > a.max.x || a.min.y > b.max.y || b.min.y > a.max.y || a.min.z > b.max.z || b.min.z > a.max.z) continue;
                    now.Add((a.c, b.c));
                }
            // Pairs that ended because a side was deactivated or destroyed are still told
            // OnTriggerExit; Unity sends none for those.
            foreach (var pair in touching.ToList())
                if (!now.Contains(pair) && !now.Contains((pair.Item2, pair.Item1))) Tell(pair, "OnTriggerExit");
            var before = touching;
            touching = new HashSet<(Collider, Collider)>();
            foreach (var pair in now)
            {
                bool stay = before.Contains(pair) || before.Contains((pair.Item2, pair.Item1));
                touching.Add(pair);
                if (Live(pair.Item1) && Live(pair.Item2)) Tell(pair, stay ? "OnTriggerStay" : "OnTriggerEnter");
            }
        }

        // Both sides' behaviours hear of it (the rigidbody's object too, where the collider is a child of it).
        static void Tell((Collider a, Collider b) pair, string message)
        {
            Send(pair.a, pair.b, message);
            Send(pair.b, pair.a, message);
        }
        static void Send(Collider self, Collider other, string message)
        {
            foreach (MonoBehaviour mb in self.go.GetComponents<MonoBehaviour>()) mb.Send(message, other);
            Rigidbody body = self.attachedRigidbody;
            if (body != null && body.go != self.go)
                foreach (MonoBehaviour mb in body.go.GetComponents<MonoBehaviour>()) mb.Send(message, other);
        }
    }
}
