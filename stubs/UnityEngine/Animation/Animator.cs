// Stand-in for the Unity engine (UnityEngine.Animator, RuntimeAnimatorController, AnimatorOverrideController,
// AnimatorStateInfo, AnimatorControllerParameter, AnimationClip). A host builds a controller with AddParameter and AddState;
// no blend trees: a trigger named after a state (or given to AddState) enters that state at the animator's next Update,
// where it shows as the next state; time advances by deltaTime * speed; normalizedTime = time / clip length.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public partial class AnimationClip : Object
    {
        public AnimationClip() { }
        public float length { get; set; }          // host-set (Unity derives it from the curves)
        public WrapMode wrapMode { get; set; }
    }

    public enum AnimatorControllerParameterType { Float = 1, Int = 3, Bool = 4, Trigger = 9 }

    public partial class AnimatorControllerParameter
    {
        public string name { get; set; } = "";
        public int nameHash => Animator.StringToHash(name);
        public AnimatorControllerParameterType type { get; set; }
        public float defaultFloat { get; set; }
        public int defaultInt { get; set; }
        public bool defaultBool { get; set; }
    }

    public partial class RuntimeAnimatorController : Object
    {
        internal sealed partial class State { public string name, trigger; public AnimationClip clip; public float speed = 1f; }
        readonly List<State> m_States = new List<State>();
        readonly List<AnimatorControllerParameter> m_Parameters = new List<AnimatorControllerParameter>();

        public RuntimeAnimatorController() { }
        internal virtual List<State> states => m_States;
        internal virtual List<AnimatorControllerParameter> parameterList => m_Parameters;
        internal virtual AnimationClip Resolve(AnimationClip clip) => clip;

        // host API: the first state added is the default state
        public AnimatorControllerParameter AddParameter(string name, AnimatorControllerParameterType type)
        {
            var p = new AnimatorControllerParameter { name = name, type = type };
            parameterList.Add(p);
            return p;
        }
        public void AddState(string name, AnimationClip clip, string trigger = null, float speed = 1f)
            => states.Add(new State { name = name, clip = clip, trigger = trigger ?? name, speed = speed });

        public AnimationClip[] animationClips
        {
            get
            {
                var l = new List<AnimationClip>();
                foreach (var s in states) { var c = Resolve(s.clip); if (c != null && !l.Contains(c)) l.Add(c); }
                return l.ToArray();
            }
        }
    }

    public partial class AnimatorOverrideController : RuntimeAnimatorController
    {
        readonly Dictionary<AnimationClip, AnimationClip> m_Overrides = new Dictionary<AnimationClip, AnimationClip>();
        public AnimatorOverrideController() { }
        public AnimatorOverrideController(RuntimeAnimatorController controller) { runtimeAnimatorController = controller; }
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        internal override List<State> states => runtimeAnimatorController != null ? runtimeAnimatorController.states : new List<State>();
        internal override List<AnimatorControllerParameter> parameterList => runtimeAnimatorController != null ? runtimeAnimatorController.parameterList : new List<AnimatorControllerParameter>();
        internal override AnimationClip Resolve(AnimationClip clip)
        {
            if (runtimeAnimatorController != null) clip = runtimeAnimatorController.Resolve(clip);
            return clip != null && m_Overrides.TryGetValue(clip, out var o) && o != null ? o : clip;
        }

        AnimationClip Original(string name)
        {
            if (runtimeAnimatorController != null)
                foreach (var c in runtimeAnimatorController.animationClips) if (c.name == name) return c;
            return null;
        }
        public AnimationClip this[string name] { get => this[Original(name)]; set { var o = Original(name); if (o != null) this[o] = value; } }
        public AnimationClip this[AnimationClip clip]
        {
            get => clip == null ? null : m_Overrides.TryGetValue(clip, out var o) && o != null ? o : clip;
            set { if (clip != null) m_Overrides[clip] = value; }
        }
    }

    public partial struct AnimatorStateInfo
    {
        internal string m_Name;
        public int shortNameHash { get; internal set; }
        public int fullPathHash { get; internal set; }
        public float normalizedTime { get; internal set; }
        public float length { get; internal set; }
        public float speed { get; internal set; }
        public bool IsName(string name) => name != null && m_Name != null && (name == m_Name || name == "Base Layer." + m_Name);
    }

    public partial class Animator : Behaviour
    {
        [SerializeField] RuntimeAnimatorController m_Controller;
        readonly Dictionary<int, float> m_Values = new Dictionary<int, float>();
        readonly List<int> m_Triggers = new List<int>();   // set triggers, in order
        RuntimeAnimatorController.State m_Current;
        float m_Time;

        public float speed { get; set; } = 1f;
        public RuntimeAnimatorController runtimeAnimatorController
        {
            get => m_Controller;
            set { m_Controller = value; Rebind(); }
        }
        public AnimatorControllerParameter[] parameters => m_Controller != null ? m_Controller.parameterList.ToArray() : new AnimatorControllerParameter[0];
        public int parameterCount => m_Controller != null ? m_Controller.parameterList.Count : 0;

        // Unity's hash: CRC-32 of the name
        public static int StringToHash(string name)
        {
            var b = Encoding.UTF8.GetBytes(name ?? "");
            return unchecked((int)Crc32.Compute(b, 0, b.Length));
        }

        public void Rebind()
        {
            m_Values.Clear(); m_Triggers.Clear(); m_Time = 0f;
            m_Current = m_Controller != null && m_Controller.states.Count > 0 ? m_Controller.states[0] : null;
            if (m_Controller == null) return;
            foreach (var p in m_Controller.parameterList)
                m_Values[p.nameHash] = p.type == AnimatorControllerParameterType.Float ? p.defaultFloat : p.type == AnimatorControllerParameterType.Int ? p.defaultInt : p.defaultBool ? 1f : 0f;
        }

        AnimatorControllerParameter Param(int id, AnimatorControllerParameterType type)
        {
            if (m_Controller != null)
                foreach (var p in m_Controller.parameterList) if (p.nameHash == id && p.type == type) return p;
            // The warning shows the parameter's hash even when the caller passed a name, where
            // Unity's message shows the name.
            Debug.LogWarning("Parameter '" + id + "' does not exist.");
            return null;
        }
        void SetValue(int id, AnimatorControllerParameterType type, float v) { if (Param(id, type) != null) m_Values[id] = v; }

        public void SetTrigger(string name) => SetTrigger(StringToHash(name));
        public void SetTrigger(int id) { if (Param(id, AnimatorControllerParameterType.Trigger) != null && !m_Triggers.Contains(id)) m_Triggers.Add(id); }
        public void ResetTrigger(string name) => ResetTrigger(StringToHash(name));
        public void ResetTrigger(int id) { m_Triggers.Remove(id); }
        public void SetBool(string name, bool value) => SetValue(StringToHash(name), AnimatorControllerParameterType.Bool, value ? 1f : 0f);
        public bool IsTriggerSet(string name) => m_Triggers.Contains(StringToHash(name));   // host-readable

        RuntimeAnimatorController.State Find(int hash)
        {
            if (m_Controller != null)
                foreach (var s in m_Controller.states)
                    if (StringToHash(s.name) == hash || StringToHash("Base Layer." + s.name) == hash) return s;
            return null;
        }
        // the state the first set trigger leads to
        RuntimeAnimatorController.State Pending(out int trigger)
        {
            trigger = 0;
            if (m_Controller == null) return null;
            foreach (var t in m_Triggers)
                foreach (var s in m_Controller.states)
                    if (StringToHash(s.trigger) == t) { trigger = t; return s; }
            return null;
        }

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) => Play(StringToHash(stateName), layer, normalizedTime);
        /// <summary>
        /// layer is ignored, and the state switches at once, so GetCurrentAnimatorStateInfo reports
        /// it straight away; in Unity the change shows only after the animator's next update.
        /// </summary>
        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            var s = Find(stateNameHash);
            if (s == null) { Debug.LogWarning("Animator.GotoState: State could not be found"); return; }
            bool same = s == m_Current;
            m_Current = s;
            if (!float.IsNegativeInfinity(normalizedTime)) m_Time = normalizedTime * Length(s);
            else if (!same) m_Time = 0f;
        }

        float Length(RuntimeAnimatorController.State s)
        {
            var c = m_Controller != null ? m_Controller.Resolve(s.clip) : s.clip;
            return c != null ? c.length : 0f;
        }
        AnimatorStateInfo Info(RuntimeAnimatorController.State s, float time)
        {
            if (s == null) return default;
            float len = Length(s);
            return new AnimatorStateInfo
            {
                m_Name = s.name, shortNameHash = StringToHash(s.name), fullPathHash = StringToHash("Base Layer." + s.name),
                length = len, normalizedTime = len > 0f ? time / len : 0f, speed = s.speed,
            };
        }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => Info(m_Current, m_Time);
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) => Info(Pending(out _), 0f);
        public AnimationClip currentClip => m_Current != null && m_Controller != null ? m_Controller.Resolve(m_Current.clip) : null;   // host-readable

        void OnEnable() { if (m_Current == null) Rebind(); }

        void Update()
        {
            if (m_Controller == null) return;
            var next = Pending(out int trigger);
            if (next != null) { m_Triggers.Remove(trigger); m_Current = next; m_Time = 0f; }
            if (m_Current != null) m_Time += Time.deltaTime * speed * m_Current.speed;
        }
    }
}
