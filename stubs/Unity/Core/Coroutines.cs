// Stand-in for Unity's coroutine types: what a coroutine may yield, and AsyncOperation.
using System;
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal object m_Waiting;
        internal float m_WaitUntil;
        internal bool m_Done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    /// <summary>
    /// An operation that finishes over frames; scene and bundle loads here finish on the frame after they start.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        internal int m_StartFrame = Time.frameCount;
        internal Action m_OnFinish;
        bool m_Finished;

        public AsyncOperation() { EngineLoop.Track(this); }

        public bool allowSceneActivation { get; set; } = true;

        public bool isDone
        {
            get
            {
                // Completion, with m_OnFinish and completed, happens only when isDone is read on a
                // later frame (EngineLoop polls it), not on the engine's own load schedule as in
                // Unity.
                if (!m_Finished && allowSceneActivation && Time.frameCount > m_StartFrame)
                {
                    m_Finished = true;
                    if (m_OnFinish != null)
                        m_OnFinish();
                    if (completed != null)
                        completed(this);
                }
                return m_Finished;
            }
        }

        public float progress { get { return isDone ? 1f : (Time.frameCount > m_StartFrame ? 0.9f : 0f); } }

        public event Action<AsyncOperation> completed;
    }
}
