// Stand-in for UnityEngine (Unity engine): Animator over the plain .controller format (bool
// parameters, states with a length, transitions on a bool or at a state's end), AnimatorStateInfo,
// StateMachineBehaviour, RuntimeAnimatorController. Nothing is animated; only the state machine runs.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public partial class RuntimeAnimatorController : Object
    {
        internal sealed class State { public string name; public float length; public List<Type> behaviours = new List<Type>(); }
        internal sealed class Transition { public string from, to, param; public bool value, atEnd; }
        [NonSerialized] internal readonly List<string> m_Params = new List<string>();
        [NonSerialized] internal readonly List<State> m_States = new List<State>();
        [NonSerialized] internal readonly List<Transition> m_Transitions = new List<Transition>();

        // param NAME | state NAME LENGTH [Behaviour...] | trans FROM|Any -> TO when [!]PARAM | trans FROM -> TO end
        internal static RuntimeAnimatorController Load(string file, string name)
        {
            var c = new RuntimeAnimatorController { m_Name = name };
            foreach (string line in File.ReadAllLines(file))
            {
                List<string> t = PrefabLoader.Tokenize(line);
                if (t.Count == 0) continue;
                if (t[0] == "param") c.m_Params.Add(t[1]);
                else if (t[0] == "state")
                {
                    var s = new State { name = t[1], length = float.Parse(t[2], System.Globalization.CultureInfo.InvariantCulture) };
                    for (int i = 3; i < t.Count; i++)
                    {
                        Type bt = PrefabLoader.FindType(t[i]);
                        if (bt == null || !typeof(StateMachineBehaviour).IsAssignableFrom(bt)) Debug.LogError("Controller " + name + ": unknown behaviour " + t[i]);
                        else s.behaviours.Add(bt);
                    }
                    c.m_States.Add(s);
                }
                else if (t[0] == "trans" && t.Count >= 5 && t[2] == "->")
                {
                    var tr = new Transition { from = t[1], to = t[3], atEnd = t[4] == "end" };
                    if (!tr.atEnd)
                    {
                        tr.value = !t[5].StartsWith("!");
                        tr.param = t[5].TrimStart('!');
                    }
                    c.m_Transitions.Add(tr);
                }
                else Debug.LogError("Controller " + name + ": cannot read " + line);
            }
            return c;
        }
    }

    public partial struct AnimatorStateInfo { }

    public abstract partial class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    // Each frame while active and enabled: enters the first state if none, then fires the first
    // matching transition (OnStateExit of the old state's behaviours, OnStateEnter of the new).
    // Disabling (or deactivating) it resets the state machine and its parameters, as Unity does.
    public partial class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        [NonSerialized] RuntimeAnimatorController m_For;
        [NonSerialized] Dictionary<string, bool> m_Bools;
        [NonSerialized] Dictionary<string, StateMachineBehaviour[]> m_Behaviours;
        [NonSerialized] RuntimeAnimatorController.State m_State;
        [NonSerialized] float m_Time;

        bool Ready()
        {
            RuntimeAnimatorController c = runtimeAnimatorController;
            if (c == null) return false;
            if (m_For != c || m_Bools == null)
            {
                m_For = c;
                m_State = null;
                m_Bools = new Dictionary<string, bool>();
                foreach (string p in c.m_Params) m_Bools[p] = false;
                m_Behaviours = new Dictionary<string, StateMachineBehaviour[]>();
                foreach (var s in c.m_States)
                {
                    m_Behaviours[s.name] = s.behaviours.ConvertAll(t => (StateMachineBehaviour)Activator.CreateInstance(t, true)).ToArray();
                }
            }
            return true;
        }

        public void SetBool(string name, bool value)
        {
            if (!Ready()) return;
            if (m_Bools.ContainsKey(name)) m_Bools[name] = value;
            else Debug.LogWarning("Parameter '" + name + "' does not exist.");
        }

        /// <summary>
        /// Here the switch happens at once, and OnStateExit and OnStateEnter run inside this call;
        /// Unity applies Play on the animator's next update.
        /// </summary>
        public void Play(string stateName)
        {
            if (!Ready()) return;
            RuntimeAnimatorController.State s = m_For.m_States.Find(x => x.name == stateName);
            if (s == null) Debug.LogWarning("Animator.GotoState: State could not be found");
            else Switch(s);
        }

        void Update()
        {
            if (!Ready() || m_For.m_States.Count == 0) return;
            if (m_State == null) Switch(m_For.m_States[0]);
            else m_Time += Time.deltaTime;
            if (m_State == null) return;
            foreach (var tr in m_For.m_Transitions)
            {
                if (tr.from == "Any" ? tr.to == m_State.name : tr.from != m_State.name) continue;
                bool fire = tr.atEnd ? m_State.length > 0 && m_Time >= m_State.length : m_Bools.TryGetValue(tr.param, out bool v) && v == tr.value;
                if (!fire) continue;
                RuntimeAnimatorController.State to = m_For.m_States.Find(x => x.name == tr.to);
                if (to != null) Switch(to);
                break;
            }
        }

        void OnDisable() { m_Bools = null; m_State = null; }

        void Switch(RuntimeAnimatorController.State to)
        {
            if (m_State != null) Callbacks(m_State, false);
            m_State = to;
            m_Time = 0;
            Callbacks(to, true);
        }

        void Callbacks(RuntimeAnimatorController.State s, bool enter)
        {
            // Behaviours always receive an empty AnimatorStateInfo and layer 0 here, unlike Unity,
            // which passes the info of the state being entered or left.
            var info = new AnimatorStateInfo();
            foreach (StateMachineBehaviour b in m_Behaviours[s.name])
            {
                try
                {
                    if (enter) b.OnStateEnter(this, info, 0);
                    else b.OnStateExit(this, info, 0);
                }
                catch (Exception e) { Debug.LogException(e); }
            }
        }
    }
}
