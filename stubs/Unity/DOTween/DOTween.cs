// Stand-in for the DOTween plug-in (DG.Tweening): tweens and sequences, played by a hidden "[DOTween]" object whose
// Update moves every live tween on by Time.deltaTime. A tween plays from the frame after it is made, takes its start
// value when it starts, eases out (quadratic) over its duration and stops when its target is destroyed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        public static Sequence Sequence() { return new Sequence(); }
    }

    public abstract class Tween
    {
        internal readonly int m_Frame = Time.frameCount;
        internal float m_Duration;
        internal float m_Elapsed;
        internal float m_At;
        internal bool m_Started;
        internal bool m_Done;

        internal Tween() { DOTweenComponent.Play(this); }

        internal abstract bool TargetGone { get; }
        internal abstract void Begin();
        internal abstract void Apply(float elapsed);

        /// <summary>Moves the tween to elapsed seconds from its start (starting it first); true once it has reached its end.</summary>
        internal bool GoTo(float elapsed)
        {
            if (!m_Started)
            {
                m_Started = true;
                Begin();
            }
            Apply(Mathf.Min(elapsed, m_Duration));
            m_Done = elapsed >= m_Duration;
            return m_Done;
        }
    }

    /// <summary>A tween of one value of one target: begin reads the start value and gives the setter for a 0..1 progress.</summary>
    public sealed class Tweener : Tween
    {
        readonly UnityEngine.Object m_Target;
        readonly Func<Action<float>> m_Begin;
        readonly bool m_Eased;
        Action<float> m_Set;

        internal Tweener(UnityEngine.Object target, float duration, bool eased, Func<Action<float>> begin)
        {
            m_Target = target;
            m_Duration = duration;
            m_Eased = eased;
            m_Begin = begin;
        }

        internal override bool TargetGone { get { return m_Target == null; } }
        internal override void Begin() { m_Set = m_Begin(); }

        internal override void Apply(float elapsed)
        {
            float t = m_Duration > 0f ? elapsed / m_Duration : 1f;
            m_Set(m_Eased ? t * (2f - t) : t);
        }
    }

    /// <summary>Tweens on one timeline: Append puts one after the end, Join beside the last appended, AppendInterval waits.</summary>
    public sealed class Sequence : Tween
    {
        readonly List<Tween> m_Parts = new List<Tween>();
        float m_LastAt;

        internal Sequence() { }

        public Sequence Append(Tween t) { Add(t, m_Duration); return this; }
        public Sequence Join(Tween t) { Add(t, m_LastAt); return this; }
        public Sequence AppendInterval(float interval) { m_Duration += interval; return this; }

        void Add(Tween t, float at)
        {
            DOTweenComponent.Nest(t);
            t.m_At = at;
            m_LastAt = at;
            m_Parts.Add(t);
            m_Duration = Mathf.Max(m_Duration, at + t.m_Duration);
        }

        internal override bool TargetGone { get { return false; } }
        internal override void Begin() { }

        internal override void Apply(float elapsed)
        {
            foreach (Tween part in m_Parts)
            {
                if (part.m_Done || elapsed < part.m_At)
                    continue;
                if (part.TargetGone)
                    part.m_Done = true;
                else
                    part.GoTo(elapsed - part.m_At);
            }
        }
    }

    public enum RotateMode { FastBeyond360 = 1 }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return new Tweener(target, duration, true, () =>
            {
                Vector3 from = target.position;
                return t =>
                {
                    Vector3 v = Vector3.LerpUnclamped(from, endValue, t);
                    target.position = snapping ? new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z)) : v;
                };
            });
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            return new Tweener(target, duration, true, () =>
            {
                float from = target.position.x;
                return t =>
                {
                    Vector3 p = target.position;
                    p.x = from + (endValue - from) * t;
                    target.position = p;
                };
            });
        }

        /// <summary>Moves to endValue in a straight line while hopping numJumps times, each jumpPower high.</summary>
        public static Tweener DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration)
        {
            return new Tweener(target, duration, false, () =>
            {
                Vector3 from = target.position;
                return t =>
                {
                    float hop = t * Mathf.Max(1, numJumps);
                    float f = t >= 1f ? 0f : hop - Mathf.Floor(hop);
                    target.position = Vector3.LerpUnclamped(from, endValue, t) + Vector3.up * (jumpPower * 4f * f * (1f - f));
                };
            });
        }

        /// <summary>FastBeyond360: the Euler angles run from the start's to endValue, whole turns included.</summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            return new Tweener(target, duration, true, () =>
            {
                Vector3 from = target.eulerAngles;
                return t => target.rotation = Quaternion.Euler(Vector3.LerpUnclamped(from, endValue, t));
            });
        }

        public static Tweener DOFade(this UnityEngine.UI.Image target, float endValue, float duration) { return Fade(target, endValue, duration); }
        public static Tweener DOFade(this UnityEngine.UI.Text target, float endValue, float duration) { return Fade(target, endValue, duration); }

        public static Tweener DOColor(this UnityEngine.UI.Text target, Color endValue, float duration)
        {
            return new Tweener(target, duration, true, () =>
            {
                Color from = target.color;
                return t => target.color = Color.Lerp(from, endValue, t);
            });
        }

        static Tweener Fade(UnityEngine.UI.Graphic target, float endValue, float duration)
        {
            return new Tweener(target, duration, true, () =>
            {
                float from = target.color.a;
                return t =>
                {
                    Color c = target.color;
                    c.a = from + (endValue - from) * t;
                    target.color = c;
                };
            });
        }
    }

    /// <summary>The hidden object that plays the live tweens each frame, made when the first tween is.</summary>
    sealed class DOTweenComponent : MonoBehaviour
    {
        static readonly List<Tween> s_Live = new List<Tween>();
        static DOTweenComponent s_Instance;

        internal static void Play(Tween t)
        {
            s_Live.Add(t);
            if (s_Instance != null)
                return;
            GameObject go = new GameObject("[DOTween]");
            go.hideFlags = HideFlags.HideAndDontSave;
            DontDestroyOnLoad(go);
            s_Instance = go.AddComponent<DOTweenComponent>();
        }

        /// <summary>A tween put in a sequence is played by the sequence.</summary>
        internal static void Nest(Tween t) { s_Live.Remove(t); }

        void Update()
        {
            foreach (Tween t in s_Live.ToArray())
            {
                if (t.m_Frame == Time.frameCount)
                    continue;
                t.m_Elapsed += Time.deltaTime;
                if (t.TargetGone || t.GoTo(t.m_Elapsed))
                    s_Live.Remove(t);
            }
        }
    }
}
