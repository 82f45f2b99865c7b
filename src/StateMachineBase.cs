/*
 * Finite state machine over states keyed by Y, all sharing one reference of type T. Init stores
 * the dictionary, gives every state the reference and enters the default state. ChangeState exits
 * the current state before entering the new one, and does nothing if the target is already active.
 * Breathe ticks the current state, and Release exits it and leaves no state active.
 */
using System.Collections.Generic;
//T是引用数据
//Y是FSM类型
public abstract class StateMachineBase<T, Y> {
    
    private Dictionary<Y, BaseCharacterControState<T>> stateDic;
    private BaseCharacterControState<T>currentState;
    public void Init(T reference, Dictionary<Y, BaseCharacterControState<T>> stateDic, Y defaultState)
    {
        this.stateDic = stateDic;
        foreach (var state in this.stateDic.Values)
        {
            state.StateReference = reference;
        }

        ChangeState(defaultState);
    }
    
    public void ChangeState(Y stateEnum)
    {
        if (stateDic == null)
        {
            return;
        }
        // An enum value that is missing from the dictionary throws KeyNotFoundException here.
        var state = stateDic[stateEnum];
        if (currentState == state)
        {
            return;
        }
        if (currentState != null)
        {
            currentState.OnStateExit();
        }
        currentState = state;
        currentState.OnStateEnter();
    }
 
    public void Breathe()
    {
        currentState?.OnStateBreathe();

    }

    public void Release() {
        if (currentState != null) {
            currentState.OnStateExit();
        }
        currentState = null;
    }
}
