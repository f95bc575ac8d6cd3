/*
 * Single-state machine: ChangeState exits the old state before entering the new one, CheckState
 * compares by reference, and OnMachineUpdate forwards to the current state.
 */
using UnityEngine;

public class StateMachine
{
  private IState currentState;
    public void ChangeState(IState newState)
    {
        if (currentState != null)
        {
            currentState.OnStateExit();
        }
        currentState = newState;
        currentState.OnStateEnter();
    }

    public bool CheckState(IState state)
    {
        if (currentState != null && currentState == state)
        {
            return true;
        }
        return false;
    }

    public void OnMachineUpdate()
    {
        if (currentState != null)
        {
            currentState.OnStateUpdate();
        }
    }
}
