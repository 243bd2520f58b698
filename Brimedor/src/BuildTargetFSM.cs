/*
 * On Awake, sends the serialized FSM to the release state through FSMService, unless no release
 * state is assigned or the FSM already sits in it.
 */
using Brimedor.StateMachine;
using JetBrains.Annotations;
using UnityEngine;

public class BuildTargetFSM : MonoBehaviour
{
    [SerializeField]
    private FSMDesc fsm;
    [SerializeField]
    private StateDesc test;
    [SerializeField]
    private StateDesc debug;
    [SerializeField]
    private StateDesc demo;
    [SerializeField]
    private StateDesc release;
    [SerializeField]
    private StateDesc record;

    [UsedImplicitly]
    public void Awake()
    {
        StateDesc target = null;
        target = release;
        if (target != null && fsm.CurrentState != target)
        {
            FSMService.Go(fsm, target);
        }
    }
}
