/*
 * Base IState with empty virtual enter, update and exit hooks.
 */
using UnityEngine;



public class UnitBaseState : IState
{
    public virtual void OnStateEnter()
    {
    }

    public virtual void OnStateUpdate()
    {
    }

    public virtual void OnStateExit()
    {
    }
}
