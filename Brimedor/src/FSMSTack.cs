/*
 * Keeps a stack of machine states, each paired with an optional object, where only the top entry
 * counts as active. Push and Replace refuse a state that is already present and store the caller's
 * context on the state. They tell the old top it lost its place and the new object it gained it,
 * then raise StackChanged. Pop, PopSelf and PopToRoot remove entries, reset each removed state's
 * machine to its initial state, and tell the new top it is on top again. Listeners subscribe once
 * and are called straight away when they subscribe.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JetBrains.Annotations;
using Brimedor;
using Brimedor.StateMachine;
using UnityEngine;

public class FSMSTack<T> where T : IStackedObject
{
    public event Action StackChanged;
    
    public class StackEntry
    {
        public readonly FSMState State;
        public readonly T Object;

        public StackEntry(FSMState state, T obj)
        {
            this.State = state;
            this.Object = obj;
        }
    }
        
    /// <summary>
    /// The list is public, so writing to it directly skips the position callbacks and StackChanged.
    /// </summary>
    public readonly List<StackEntry> Stack = new List<StackEntry>();

    public int Count
    {
        get { return this.Stack.Count; }
    }

    /// <summary>
    /// Removing first keeps a listener from being added twice, and the immediate call lets it sync
    /// with the current stack.
    /// </summary>
    public void AddStackChangedListener(Action listener)
    {
        this.StackChanged -= listener;
        this.StackChanged += listener;
        
        listener();
    }

    public void Push( [NotNull] FSMState state, T stackedObject, object context )
    {
        if (state == null)
        {
            throw new ArgumentNullException("state");
        }
        // A duplicate push does nothing: the context is not updated and no listener fires.
        if (this.Stack.Any( entry => entry.State == state ))
        {
            return;
        }
        
        state.Context = context;
        
        // The old top is told it lost its place before the new entry goes on.
        if (this.Stack.Count > 0)
        {
            var lastEntry = this.Stack.Last();
            if (lastEntry.Object != null)
            {
                lastEntry.Object.OnStackPositionChanged( false );
            }
        }
        
        this.Stack.Add(new StackEntry(state, stackedObject));
        
        if (stackedObject != null)
        {
            stackedObject.OnStackPositionChanged( true );
        }
        this.NotifyStackChanged();
    }

    /// <summary>
    /// Swaps the top entry. The old top is told it lost its place and is removed without resetting
    /// its machine, unlike in Pop. On an empty stack this behaves like Push.
    /// </summary>
    public void Replace([NotNull] FSMState state, T stackedObject, object context)
    {
        if (state == null)
        {
            throw new ArgumentNullException("state");
        }
        if ( this.Stack.Any(entry => entry.State == state) )
        {
            return;
        }
        state.Context = context;
        if (this.Stack.Count > 0)
        {
            var lastEntry = this.Stack.Last();
            if ( lastEntry.Object != null )
            {
                lastEntry.Object.OnStackPositionChanged( false );
            }
            this.Stack.RemoveAt(this.Stack.Count - 1);
        }
        this.Stack.Add(new StackEntry(state, stackedObject));
        
        if (stackedObject != null)
        {
            stackedObject.OnStackPositionChanged( true );
        }
        this.NotifyStackChanged();
    }

    private void NotifyStackChanged()
    {
        if (this.StackChanged != null)
        {
            this.StackChanged();
        }
    }
    
    /// <summary>
    /// Removes the top entry and resets its machine through ResetState, which may fire
    /// StateChanged. The new top is then told it is on top, while the removed object gets no
    /// callback.
    /// </summary>
    public void Pop()
    {
        if (this.Stack.Count == 0)
        {
            return;
        }
        var state = this.Stack.Last().State;
        this.Stack.RemoveAt(this.Stack.Count - 1);
        state.FSM.ResetState();
        
        if (this.Stack.Count > 0)
        {
            var last = this.Stack.Last();
            if (last.Object != null)
            {
                last.Object.OnStackPositionChanged( true );
            }
        }
        
        this.NotifyStackChanged();
    }
    
    /// <summary>
    /// Pops only when the top entry belongs to myFSM, so a panel can close itself without popping
    /// another machine's entry.
    /// </summary>
    public void PopSelf(FSMDesc myFSM)
    {
        if (this.Stack.Count == 0)
        {
            return;
        }
        var state = this.Stack.Last().State;
        if (myFSM != state.FSM)
        {
            return;
        }
        this.Stack.RemoveAt(this.Stack.Count - 1);
        state.FSM.ResetState();
        
        if (this.Stack.Count > 0)
        {
            var last = this.Stack.Last();
            if (last.Object != null)
            {
                last.Object.OnStackPositionChanged( true );
            }
        }
        
        this.NotifyStackChanged();
    }

    public object GetContext(FSMState state)
    {
        return state.Context;
    }

    /// <summary>
    /// Returns null on an empty stack instead of throwing.
    /// </summary>
    public FSMState Peek()
    {
        if (this.Stack.Count == 0)
        {
            return null;
        }
        return this.Stack.Last().State;
    }

    public bool Contains(FSMState fsmState)
    {
        return this.Stack.FindAny(stackEntry => stackEntry.State == fsmState);
    }

    /// <summary>
    /// Lists the entries from bottom to top, one line per entry in the form Machine.State.
    /// </summary>
    public string PrintStack()
    {
        var sb = new StringBuilder();
        foreach (var entry in this.Stack)
        {
            var state = entry.State;
            sb.AppendLine(state.FSM.Name + "." + state.State.Name);
        }
        return sb.ToString();
    }
    
    /// <summary>
    /// Pops from the top until statesToLeaveOnStack entries remain, resetting each removed machine.
    /// For example, four entries with the default of 1 leave the bottom entry and reset three
    /// machines. A value of 0 clears the stack, and a value at or above Count pops nothing but
    /// still notifies. preNotifyAction runs after the removals and before the new top and the
    /// listeners are told.
    /// </summary>
    public void PopToRoot(Action preNotifyAction = null, int statesToLeaveOnStack = 1)
    {
        if (this.Stack.Count == 0)
        {
            return;
        }

        Debug.Log("Before - Stack.Count = " + this.Stack.Count);

        while (this.Stack.Count > statesToLeaveOnStack)
        {
            var state = this.Stack[this.Stack.Count - 1].State;
            this.Stack.RemoveAt(this.Stack.Count - 1);
            state.FSM.ResetState();
        }

        Debug.Log("After - Stack.Count = " + this.Stack.Count);

        if (preNotifyAction != null)
        {
            preNotifyAction();
        }

        if (this.Stack.Count > 0)
        {
            var last = this.Stack.Last();
            if (last.Object != null)
            {
                last.Object.OnStackPositionChanged( true );
            }
        }
        
        this.NotifyStackChanged();
    }
}
