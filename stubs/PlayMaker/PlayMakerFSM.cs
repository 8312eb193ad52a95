// Stand-in for PlayMaker (Hutong Games): PlayMakerFSM, written for this project.
using System.Collections.Generic;
using HutongGames.PlayMaker;
using UnityEngine;

// The component that runs one state machine on its GameObject. Every enabled one is listed in FsmList.
public class PlayMakerFSM : MonoBehaviour
{
    private static readonly List<PlayMakerFSM> fsmList = new List<PlayMakerFSM>();

    [SerializeField]
    private Fsm fsm = new Fsm();

    public static List<PlayMakerFSM> FsmList
    {
        get { return fsmList; }
    }

    public Fsm Fsm
    {
        get { return fsm; }
    }

    // Sends an event to the state machine: the active state's transition for it is taken.
    public void SendEvent(string eventName)
    {
        fsm.Event(eventName);
    }

    private void OnEnable()
    {
        fsmList.Add(this);
    }

    private void OnDisable()
    {
        fsmList.Remove(this);
    }

    private void Start()
    {
        fsm.Start(gameObject);
    }
}
