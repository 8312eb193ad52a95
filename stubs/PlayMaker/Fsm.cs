// Stand-in for PlayMaker (Hutong Games): Fsm, FsmState and FsmTransition, written for this project.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker
{
    // A state machine: named states, each with actions and transitions (event name -> state name). It starts in the
    // first state; entering a state runs OnEnter of its actions, and once all of them have finished the event
    // "FINISHED" is sent.
    [Serializable]
    public class Fsm
    {
        public List<FsmState> States = new List<FsmState>();

        [NonSerialized] private GameObject owner;
        [NonSerialized] private FsmState activeState;

        // The owner's GameObject, or the one the FsmOwnerDefault names.
        public GameObject GetOwnerDefaultTarget(FsmOwnerDefault ownerDefault)
        {
            return ownerDefault.OwnerOption == OwnerDefaultOption.UseOwner ? owner : ownerDefault.GameObject;
        }

        internal void Start(GameObject fsmOwner)
        {
            owner = fsmOwner;
            EnterState(States[0]);
        }

        // Takes the active state's transition for the event; an event it has none for is ignored.
        internal void Event(string eventName)
        {
            FsmTransition transition = activeState == null ? null : activeState.Transitions.Find(t => t.EventName == eventName);
            if (transition != null)
            {
                EnterState(States.Find(s => s.Name == transition.ToState));
            }
        }

        private void EnterState(FsmState state)
        {
            activeState = state;
            Debug.Log("PlayMakerFSM " + owner.name + ": state " + state.Name);
            foreach (FsmStateAction action in state.Actions)
            {
                action.Enter(this);
            }
            if (state.Actions.TrueForAll(a => a.Finished))
            {
                Event("FINISHED");
            }
        }
    }

    // One state of an Fsm.
    [Serializable]
    public class FsmState
    {
        public string Name;
        public List<FsmStateAction> Actions = new List<FsmStateAction>();
        public List<FsmTransition> Transitions = new List<FsmTransition>();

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

        public FsmTransition(string eventName, string toState)
        {
            EventName = eventName;
            ToState = toState;
        }
    }
}
