// Stand-in for PlayMaker (Hutong Games): PlayMakerFSM, written for this project.
using System.Collections.Generic;
using HutongGames.PlayMaker;
using UnityEngine;

// The component that runs one state machine on its GameObject. Every live one is listed in FsmList.
public class PlayMakerFSM : MonoBehaviour
{
    private static readonly List<PlayMakerFSM> fsmList = new List<PlayMakerFSM>();

    [SerializeField]
    private Fsm fsm = new Fsm();

    // The live state machines (a copy, so that a loop over it may send events that add or remove one).
    public static List<PlayMakerFSM> FsmList
    {
        get
        {
            fsmList.RemoveAll(f => f == null);
            return new List<PlayMakerFSM>(fsmList);
        }
    }

    public Fsm Fsm
    {
        get
        {
            fsm.Init(this);
            return fsm;
        }
    }

    public string FsmName
    {
        get { return fsm.Name; }
    }

    public string ActiveStateName
    {
        get { return fsm.ActiveStateName; }
    }

    // Sends an event to the state machine: the transition for it (global, or from the active state) is taken.
    public void SendEvent(string eventName)
    {
        if (!isActiveAndEnabled)
        {
            return;
        }
        Fsm.Event(eventName);
    }

    private void Awake()
    {
        if (!fsmList.Contains(this))
        {
            fsmList.Add(this);
        }
        fsm.Init(this);
    }

    private void Start()
    {
        Fsm.Start();
    }

    private void Update()
    {
        Fsm.Update();
    }

    private void OnDestroy()
    {
        fsmList.Remove(this);
    }
}
