// Stand-in for PlayMaker (Hutong Games): FsmStateAction, written for this project.
using System;

namespace HutongGames.PlayMaker
{
    // One action of a state: the machine calls OnEnter when the state is entered; the action calls Finish() when its
    // work is done. Reset() sets the action's default values.
    [Serializable]
    public class FsmStateAction
    {
        [NonSerialized] private Fsm fsm;
        [NonSerialized] private bool finished;

        public Fsm Fsm
        {
            get { return fsm; }
        }

        internal bool Finished
        {
            get { return finished; }
        }

        internal void Enter(Fsm owningFsm)
        {
            fsm = owningFsm;
            finished = false;
            OnEnter();
        }

        public virtual void Reset()
        {
        }

        public virtual void OnEnter()
        {
        }

        public void Finish()
        {
            finished = true;
        }
    }
}
