// Stand-in for PlayMaker (Hutong Games): Fsm, FsmState and FsmTransition, written for this project.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker
{
    // A state machine: named states, each with actions and transitions (event name -> state name), plus global
    // transitions taken from any state. Entering a state runs OnEnter of its actions; when every action of the
    // active state has finished, the event "FINISHED" is sent.
    [Serializable]
    public class Fsm
    {
        public const string FinishedEvent = "FINISHED";
        private const int MaxTransitionsInOneEvent = 100;

        public string Name = "FSM";
        public string StartState;
        public List<FsmState> States = new List<FsmState>();
        public List<FsmTransition> GlobalTransitions = new List<FsmTransition>();

        [NonSerialized] private MonoBehaviour owner;
        [NonSerialized] private FsmState activeState;
        [NonSerialized] private bool started;
        [NonSerialized] private int transitionDepth;

        // The PlayMakerFSM that runs this machine.
        public MonoBehaviour Owner
        {
            get { return owner; }
        }

        public GameObject GameObject
        {
            get { return owner != null ? owner.gameObject : null; }
        }

        public FsmState ActiveState
        {
            get { return activeState; }
        }

        public string ActiveStateName
        {
            get { return activeState != null ? activeState.Name : null; }
        }

        public bool Started
        {
            get { return started; }
        }

        // The owner's GameObject, or the one the FsmOwnerDefault names.
        public GameObject GetOwnerDefaultTarget(FsmOwnerDefault ownerDefault)
        {
            if (ownerDefault == null)
            {
                return null;
            }
            if (ownerDefault.OwnerOption == OwnerDefaultOption.UseOwner)
            {
                return GameObject;
            }
            return ownerDefault.GameObject;
        }

        public FsmState GetState(string stateName)
        {
            foreach (FsmState state in States)
            {
                if (state != null && state.Name == stateName)
                {
                    return state;
                }
            }
            return null;
        }

        internal void Init(MonoBehaviour fsmOwner)
        {
            owner = fsmOwner;
        }

        // Enters the start state (or the first state), once.
        public void Start()
        {
            if (started)
            {
                return;
            }
            started = true;
            FsmState first = string.IsNullOrEmpty(StartState) ? (States.Count > 0 ? States[0] : null) : GetState(StartState);
            if (first != null)
            {
                transitionDepth = 0;
                EnterState(first);
            }
        }

        // Takes the transition for the event: a global one, else one from the active state. Unknown events are ignored.
        public void Event(string eventName)
        {
            if (string.IsNullOrEmpty(eventName))
            {
                return;
            }
            Start();
            transitionDepth = 0;
            TakeTransition(eventName);
        }

        // Runs OnUpdate of the active state's unfinished actions.
        internal void Update()
        {
            if (activeState == null)
            {
                return;
            }
            FsmState state = activeState;
            foreach (FsmStateAction action in state.Actions.ToArray())
            {
                if (activeState != state)
                {
                    return;
                }
                if (action != null && action.Enabled && !action.Finished)
                {
                    action.OnUpdate();
                }
            }
            transitionDepth = 0;
            CheckFinished(state);
        }

        private bool TakeTransition(string eventName)
        {
            string target = FindTarget(GlobalTransitions, eventName);
            if (target == null && activeState != null)
            {
                target = FindTarget(activeState.Transitions, eventName);
            }
            if (target == null)
            {
                return false;
            }
            FsmState next = GetState(target);
            if (next == null)
            {
                Debug.LogError("Fsm " + Name + ": no state " + target + " for event " + eventName);
                return false;
            }
            if (++transitionDepth > MaxTransitionsInOneEvent)
            {
                Debug.LogError("Fsm " + Name + ": too many transitions in one event (a loop?) at state " + next.Name);
                return false;
            }
            ExitState();
            EnterState(next);
            return true;
        }

        private static string FindTarget(List<FsmTransition> transitions, string eventName)
        {
            if (transitions == null)
            {
                return null;
            }
            foreach (FsmTransition transition in transitions)
            {
                if (transition != null && transition.EventName == eventName)
                {
                    return transition.ToState;
                }
            }
            return null;
        }

        private void ExitState()
        {
            FsmState state = activeState;
            if (state == null)
            {
                return;
            }
            foreach (FsmStateAction action in state.Actions.ToArray())
            {
                if (action != null && action.Enabled)
                {
                    action.OnExit();
                }
            }
            activeState = null;
        }

        private void EnterState(FsmState state)
        {
            activeState = state;
            foreach (FsmStateAction action in state.Actions)
            {
                if (action != null)
                {
                    action.Init(this, state);
                }
            }
            foreach (FsmStateAction action in state.Actions.ToArray())
            {
                if (activeState != state)
                {
                    return;
                }
                if (action != null && action.Enabled)
                {
                    action.OnEnter();
                }
            }
            CheckFinished(state);
        }

        private void CheckFinished(FsmState state)
        {
            if (activeState != state)
            {
                return;
            }
            foreach (FsmStateAction action in state.Actions)
            {
                if (action != null && action.Enabled && !action.Finished)
                {
                    return;
                }
            }
            TakeTransition(FinishedEvent);
        }
    }

    // One state of an Fsm.
    [Serializable]
    public class FsmState
    {
        public string Name;
        public List<FsmStateAction> Actions = new List<FsmStateAction>();
        public List<FsmTransition> Transitions = new List<FsmTransition>();

        public FsmState()
        {
        }

        public FsmState(string name)
        {
            Name = name;
        }
    }

    // On the event, go to the state.
    [Serializable]
    public class FsmTransition
    {
        public string EventName;
        public string ToState;

        public FsmTransition()
        {
        }

        public FsmTransition(string eventName, string toState)
        {
            EventName = eventName;
            ToState = toState;
        }
    }
}
