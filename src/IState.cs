/*
 * Declares enter, update and exit hooks for a state, and the unit states.
 */
using UnityEngine;

public interface IState
{
    void OnStateEnter();
    void OnStateUpdate();
    void OnStateExit();
}

public enum UnitState
{
    Idle,
    OnHit,
    Move,
    Attack,
}
