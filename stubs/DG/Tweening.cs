// Stand-in for DOTween (DG.Tweening, outside code): tweens advance on the engine's frame loop
// (Engine.onTick) and really interpolate. To, DOScale, DOFade, DORotate, DOShakePosition, Sequence (Append,
// AppendInterval, Play), SetLoops (-1 forever, Yoyo), SetEase, OnComplete, Kill, IsPlaying.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public enum LoopType { Restart, Yoyo, Incremental }
    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }
    public enum Ease { Linear, InQuad, OutQuad, InOutQuad }

    public abstract class Tween
    {
        internal float duration, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal AnimationCurve easeCurve;
        internal TweenCallback onComplete;
        internal bool active = true, playing = true, started, nested;

        public bool IsPlaying() { return active && playing; }
        public bool IsActive() { return active; }
        public void Kill(bool complete = false)
        {
            if (!active) return;
            if (complete) Goto(duration * (loops < 0 ? 1 : loops));
            active = false;
            if (complete && onComplete != null) onComplete();
        }

        // Sets the tween to time t from its start.
        internal void Goto(float t)
        {
            if (!started) { started = true; Startup(); }
            elapsed = t;
            float pos = 1;
            bool back = false;
            if (duration > 0)
            {
                int loop = Mathf.FloorToInt(t / duration);
                bool finished = loops >= 0 && loop >= loops;
                pos = finished ? 1 : (t - loop * duration) / duration;
                if (finished) loop = loops - 1;
                back = loopType == LoopType.Yoyo && loop % 2 == 1;
            }
            if (back) pos = 1 - pos;
            Apply(Eased(pos));
        }

        float Eased(float p)
        {
            if (easeCurve != null) return easeCurve.Evaluate(p);
            switch (ease)
            {
                case Ease.Linear: return p;
                case Ease.InQuad: return p * p;
                case Ease.InOutQuad: return p < 0.5f ? 2 * p * p : 1 - 2 * (1 - p) * (1 - p);
                default: return 1 - (1 - p) * (1 - p);
            }
        }

        internal bool Complete { get { return loops >= 0 && elapsed >= duration * loops; } }

        internal virtual void Startup() { }
        internal abstract void Apply(float t);

        internal static void Update(float dt)
        {
            foreach (Tween t in TweenManager.tweens.ToArray())
            {
                if (!t.active) { TweenManager.tweens.Remove(t); continue; }
                if (t.nested || !t.playing) continue;
                t.Goto(t.elapsed + dt);
                if (t.Complete)
                {
                    t.active = false;
                    TweenManager.tweens.Remove(t);
                    if (t.onComplete != null) t.onComplete();
                }
            }
        }
    }

    public class Tweener : Tween
    {
        readonly System.Action m_Startup;
        readonly System.Action<float> m_Apply;

        internal Tweener(float duration, System.Action startup, System.Action<float> apply)
        {
            this.duration = duration;
            m_Startup = startup;
            m_Apply = apply;
            TweenManager.tweens.Add(this);
        }

        internal override void Startup() { if (m_Startup != null) m_Startup(); }
        internal override void Apply(float t) { m_Apply(t); }
    }

    public sealed class Sequence : Tween
    {
        readonly List<KeyValuePair<float, Tween>> m_Items = new List<KeyValuePair<float, Tween>>();

        internal Sequence() { ease = Ease.Linear; TweenManager.tweens.Add(this); }

        public Sequence Append(Tween t)
        {
            t.nested = true;
            m_Items.Add(new KeyValuePair<float, Tween>(duration, t));
            duration += t.duration * (t.loops < 0 ? 1 : t.loops);
            return this;
        }
        public Sequence AppendInterval(float interval) { duration += interval; return this; }

        internal override void Apply(float t)
        {
            float now = t * duration;
            foreach (var item in m_Items)
            {
                Tween child = item.Value;
                if (!child.active || now < item.Key) continue;
                float total = child.duration * (child.loops < 0 ? 1 : child.loops);
                child.Goto(Mathf.Min(now - item.Key, total));
                if (child.Complete)
                {
                    child.active = false;
                    if (child.onComplete != null) child.onComplete();
                }
            }
        }
    }

    static class TweenManager
    {
        internal static readonly List<Tween> tweens = new List<Tween>();
        static TweenManager()
        {
            Engine.onTick += Tween.Update;
            Engine.onReset += tweens.Clear;
        }
    }

    public static class DOTween
    {
        public static Sequence Sequence() { return new Sequence(); }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            float start = 0;
            return new Tweener(duration, () => start = getter(), t => setter(start + (endValue - start) * t));
        }
        public static Tweener To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
        {
            Vector2 start = Vector2.zero;
            return new Tweener(duration, () => start = getter(), t => setter(start + (endValue - start) * t));
        }
        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            Vector3 start = Vector3.zero;
            return new Tweener(duration, () => start = getter(), t => setter(start + (endValue - start) * t));
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        }
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(() => target.localScale, x => target.localScale = x, endValue, duration);
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return DOTween.To(() => target.color.a, a => { Color c = target.color; c.a = a; target.color = c; }, endValue, duration);
        }

        /// <summary>
        /// Fast and FastBeyond360 both lerp each Euler angle straight from its start to endValue
        /// here. So Fast can turn the long way round: from 350° to 10° it passes through 180°.
        /// DOTween's Fast takes the shortest way and never turns more than 360°.
        /// </summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Quaternion start = Quaternion.identity;
            Vector3 startEuler = Vector3.zero;
            return new Tweener(duration, () => { start = target.localRotation; startEuler = target.eulerAngles; }, t =>
            {
                if (mode == RotateMode.LocalAxisAdd) target.localRotation = start * Quaternion.Euler(endValue * t);
                else if (mode == RotateMode.WorldAxisAdd) target.rotation = Quaternion.Euler(endValue * t) * target.parent.rotation * start;
                else target.eulerAngles = Vector3.Lerp(startEuler, endValue, t);
            });
        }

        // vibrato shakes a second, each a random offset of up to strength (less as it ends when fadeOut);
        // it ends where it began.
        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true)
        {
            // The randomness argument is ignored here. Each offset's direction is a uniformly
            // random angle in the XY plane, whereas DOTween uses randomness to limit how far each
            // shake's direction strays.
            Vector3 start = Vector3.zero;
            int shakes = Mathf.Max(1, Mathf.RoundToInt(vibrato * duration));
            Vector3[] offsets = new Vector3[shakes];
            Tweener tw = null;
            tw = new Tweener(duration, () =>
            {
                start = target.localPosition;
                for (int i = 0; i < shakes - 1; i++)
                {
                    float s = fadeOut ? strength * (shakes - i) / shakes : strength;
                    float a = Random.Range(0f, 360f) * Mathf.Deg2Rad;
                    offsets[i] = new Vector3(Mathf.Cos(a), Mathf.Sin(a), 0) * s;
                }
            }, t =>
            {
                float f = tw.elapsed >= duration ? shakes : Mathf.Clamp(tw.elapsed / duration, 0, 1) * shakes;
                int i = Mathf.FloorToInt(f);
                Vector3 p = start;
                if (i < shakes) p += Vector3.Lerp(i == 0 ? Vector3.zero : offsets[i - 1], offsets[i], f - i);
                if (snapping) p = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), Mathf.Round(p.z));
                target.localPosition = p;
            });
            tw.ease = Ease.Linear;
            return tw;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; t.easeCurve = null; return t; }
        public static T SetEase<T>(this T t, AnimationCurve curve) where T : Tween { t.easeCurve = curve; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T Play<T>(this T t) where T : Tween { t.playing = true; return t; }
        public static T Pause<T>(this T t) where T : Tween { t.playing = false; return t; }
    }
}
