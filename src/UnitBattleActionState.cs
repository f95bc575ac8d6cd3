/*
 * Gives empty enter, update and exit hooks that battle action states override.
 */
using UnityEngine;

public class UnitBattleActionState : UnitBaseState
{
    public override void OnStateEnter()
    {
    }

    public override void OnStateUpdate()
    {
    }

    public override void OnStateExit()
    {
    }
}
