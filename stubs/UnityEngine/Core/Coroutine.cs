// Stand-in for the Unity engine (UnityEngine.Coroutine and the yield instructions): a coroutine runs as a stack of enumerators.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class YieldInstruction { }

    public sealed partial class Coroutine : YieldInstruction
    {
        enum Wait { Frame, Seconds, EndOfFrame, Routine }
        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Routine;
        readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        readonly List<Coroutine> m_Waiters = new List<Coroutine>();
        Wait m_Wait;
        int m_WaitFrame;
        float m_WaitUntil;
        bool m_Done, m_Running;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner; m_Routine = routine;
            m_Stack.Push(routine);
        }

        // yield null and WaitForSeconds resume after Update of a later frame, WaitForEndOfFrame at the frame's end
        internal bool Ready(bool endOfFrame)
        {
            if (m_Done || m_Running) return false;
            if (Object.IsNull(m_Owner)) { Stop(); return false; }
            switch (m_Wait)
            {
                case Wait.EndOfFrame: return endOfFrame;
                case Wait.Frame: return !endOfFrame && m_WaitFrame < Time.frameCount;
                case Wait.Seconds: return !endOfFrame && m_WaitFrame < Time.frameCount && Time.time >= m_WaitUntil;
                default: return false;
            }
        }

        internal void Resume()
        {
            if (m_Done) return;
            m_Running = true;
            try
            {
                while (true)
                {
                    if (Object.IsNull(m_Owner)) { Stop(); return; }
                    var top = m_Stack.Peek();
                    bool moved;
                    try { moved = top.MoveNext(); }
                    catch (Exception e) { Debug.LogException(e); Stop(); return; }
                    if (m_Done) return;
                    if (!moved)
                    {
                        m_Stack.Pop();
                        if (m_Stack.Count == 0) { Stop(); return; }
                        continue;
                    }
                    object cur = top.Current;
                    if (cur is IEnumerator nested) { m_Stack.Push(nested); continue; }
                    if (cur is Coroutine co)
                    {
                        if (co.m_Done || co == this) continue;
                        m_Wait = Wait.Routine;
                        co.m_Waiters.Add(this);
                        return;
                    }
                    m_WaitFrame = Time.frameCount;
                    m_Wait = cur is WaitForEndOfFrame ? Wait.EndOfFrame : cur is WaitForSeconds ? Wait.Seconds : Wait.Frame;
                    if (cur is WaitForSeconds ws) m_WaitUntil = Time.time + ws.m_Seconds;
                    return;
                }
            }
            finally { m_Running = false; }
        }

        internal void Stop()
        {
            if (m_Done) return;
            m_Done = true;
            m_Running = false;
            EngineHost.s_Coroutines.Remove(this);
            var waiters = m_Waiters.ToArray();
            m_Waiters.Clear();
            foreach (var w in waiters) w.Resume();
        }
    }

    public sealed partial class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed partial class WaitForEndOfFrame : YieldInstruction { }
}
