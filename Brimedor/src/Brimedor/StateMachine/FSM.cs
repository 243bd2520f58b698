/*
 * Serializable descriptors that tie UI to a finite state machine. FSMState names one state of one
 * FSM and can switch the machine to it through FSMService. FSMStates names a set of states and
 * reports whether the machine currently sits in any of them. Both read the machine's live
 * CurrentState instead of caching it.
 */
using System;

using System.Collections.Generic;
using UnityEngine;
using JetBrains.Annotations;


////////////////////////////////////////////////////////////////////////////////////////////////////
// Brimedor

namespace Brimedor.StateMachine
{

////////////////////////////////////////////////////////////////////////////////////////////////////
// FSMState

[Serializable]
public class FSMState
{
	///////////////////////////////////////////////////////////////////////////////////////////////
	//  Fields

	[SerializeField]
	private FSMDesc fsm;

	[SerializeField]
	private StateDesc state;

	private object context;

	[NonSerialized]
	private bool isCurrentState;

	///////////////////////////////////////////////////////////////////////////////////////////////
	//  Properties & indexers

	public FSMDesc   FSM           { get { return fsm; } set { fsm = value; } }
	public StateDesc State         { get { return state; } set { state = value; } }
	/// <summary>
	/// Computed from the machine on each read, so it stays correct after transitions made
	/// elsewhere.
	/// </summary>
	public bool      IsCurrentState { get { return FSM != null && FSM.CurrentState == State; } }
	public object    Context       { get { return context; } set { context = value; } }

	///////////////////////////////////////////////////////////////////////////////////////////////
	//  Methods

	public void OnClick(Component compo) { Go(compo); }

	/// <summary>
	/// The component argument is not used; the transition depends only on FSM and State.
	/// </summary>
	private void Go(Component compo)
	{
		FSMService.Go(FSM, State);
	}

	public bool Is(FSMDesc fsmDescriptor, StateDesc stateDesc)
	{
		return FSM == fsmDescriptor && State == stateDesc;
	}

	public override string ToString()
	{
		// Missing parts print as (null); for example, an FSM named Grid with no state gives
		// Grid.(null).
		return (FSM != null ? FSM.Name : "(null)") + "." + (State != null ? State.Name : "(null)");
	}

	///////////////////////////////////////////////////////////////////////////////////////////////
}

////////////////////////////////////////////////////////////////////////////////////////////////////
// FSMStates

[Serializable]
public class FSMStates
{
	[SerializeField]
	private FSMDesc fsm;

	[SerializeField]
	private List<StateDesc> states;

	public FSMDesc FSM
	{
		get { return fsm; }
		set { fsm = value; }
	}

	public List<StateDesc> States
	{
		get { return states; }
		set { states = value; }
	}

	public bool Is(FSMDesc fsmDescriptor, StateDesc stateDesc)
	{
		// Both the machine and membership must match, so a listed state asked about for a
		// different FSM is rejected.
		return fsm == fsmDescriptor && States.Contains( stateDesc );
	}

	public bool IsCurrent
	{
		get { return States.Contains(FSM.CurrentState); }
	}

	public override string ToString()
	{
		var sb = new System.Text.StringBuilder();
		sb.Append(FSM.Name);
		sb.Append("->");
		// Each name is followed by a comma, including the last one, as in Grid->Idle,Drag,.
		foreach (StateDesc state in States)
		{
			sb.Append(state.Name);
			sb.Append(",");
		}
		return sb.ToString();
	}
}


} // namespace Brimedor.StateMachine
