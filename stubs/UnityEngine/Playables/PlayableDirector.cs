// Stand-in for the Unity engine (Playables: PlayableDirector, DirectorUpdateMode): builds its asset's
// graph when it plays and advances it each frame (not in Manual mode); time holds at the end (wrap mode Hold).
using System;
using System.Collections.Generic;

namespace UnityEngine.Playables
{
    public enum DirectorUpdateMode
    {
        DSPClock,
        GameTime,
        UnscaledGameTime,
        Manual
    }

    public partial class PlayableDirector : Behaviour
    {
        [Serializable]
        partial class Binding
        {
            public Object key;
            public Object value;
        }

        [SerializeField] PlayableAsset m_PlayableAsset;
        [SerializeField] bool m_PlayOnAwake = true;
        [SerializeField] DirectorUpdateMode m_UpdateMode = DirectorUpdateMode.GameTime;
        [SerializeField] List<Binding> m_SceneBindings = new List<Binding>();
        PlayableGraphData m_Graph;
        double m_Time;

        public PlayableAsset playableAsset
        {
            get { return m_PlayableAsset; }
            set { m_PlayableAsset = value; }
        }

        public DirectorUpdateMode timeUpdateMode
        {
            get { return m_UpdateMode; }
            set { m_UpdateMode = value; }
        }

        public double time
        {
            get { return m_Graph != null ? m_Graph.time : m_Time; }
            set
            {
                if (m_Graph != null)
                    m_Graph.time = value;
                else
                    m_Time = value;
            }
        }

        public PlayableGraph playableGraph
        {
            get { return new PlayableGraph(m_Graph); }
        }

        public void Play()
        {
            if (m_PlayableAsset == null)
                return;
            if (m_Graph == null)
                BuildGraph();
            m_Graph.playing = true;
        }

        // Pauses the active clips, destroys the graph, time back to 0.
        public void Stop()
        {
            if (m_Graph == null)
                return;
            m_Graph.Pause();
            m_Graph.valid = false;
            m_Graph = null;
            m_Time = 0;
        }

        public Object GetGenericBinding(Object key)
        {
            foreach (var b in m_SceneBindings)
                if ((object)b.key == key)
                    return b.value;
            return null;
        }

        public void SetGenericBinding(Object key, Object value)
        {
            foreach (var b in m_SceneBindings)
                if ((object)b.key == key)
                {
                    b.value = value;
                    return;
                }
            m_SceneBindings.Add(new Binding { key = key, value = value });
        }

        void BuildGraph()
        {
            m_Graph = new PlayableGraphData { director = this, time = m_Time };
            m_Graph.root = m_PlayableAsset.CreatePlayable(new PlayableGraph(m_Graph), gameObject).m_Node;
        }

        void Start()
        {
            if (m_PlayOnAwake && m_Graph == null)
                Play();
        }

        void Update()
        {
            if (m_Graph == null || !m_Graph.playing || m_UpdateMode == DirectorUpdateMode.Manual)
                return;
            // DSPClock advances by Time.deltaTime here, just as GameTime does, unlike Unity, which
            // follows the audio clock.
            m_Graph.Evaluate(m_UpdateMode == DirectorUpdateMode.UnscaledGameTime ? Time.unscaledDeltaTime : Time.deltaTime);
        }

        // The graph goes with the director, no callbacks.
        void OnDestroy()
        {
            if (m_Graph != null)
                m_Graph.valid = false;
            m_Graph = null;
        }
    }
}
