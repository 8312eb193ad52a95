// Stand-in for PlayMaker (Hutong Games): FsmStateAction, written for this project.
using System;
using UnityEngine;

namespace HutongGames.PlayMaker
{
    // One action of a state. The machine calls OnEnter when the state is entered, OnUpdate each frame until the
    // action calls Finish(), and OnExit when the state is left. Reset() sets the action's default values.
    [Serializable]
    public class FsmStateAction
    {
        public bool Enabled = true;

        [NonSerialized] private Fsm fsm;
        [NonSerialized] private FsmState state;
        [NonSerialized] private bool finished;

        public Fsm Fsm
        {
            get { return fsm; }
            set { fsm = value; }
        }

        public FsmState State
        {
            get { return state; }
        }

        public GameObject Owner
        {
            get { return fsm != null ? fsm.GameObject : null; }
        }

        public bool Finished
        {
            get { return finished; }
        }

        internal void Init(Fsm owningFsm, FsmState owningState)
        {
            fsm = owningFsm;
            state = owningState;
            finished = false;
        }

        public virtual void Reset()
        {
        }

        public virtual void OnEnter()
        {
        }

        public virtual void OnUpdate()
        {
        }

        public virtual void OnExit()
        {
        }

        public void Finish()
        {
            finished = true;
        }
    }
}
