/*
 * Battle state base that runs a nested StateMachine. Entering calls Init to create the machine,
 * each update forwards to it, and OnHit switches it to the hit state. SetData stores the attacker
 * and passes it to the hit state.
 */
using System;
using UnityEngine;

public class UnitBattleState : UnitBaseState
{
    public virtual void Init()
    {
        stateMachine = new StateMachine();
    }

    protected Action callback;

    protected Unit attackUnit;
    public virtual void SetData(Unit attackUnit)
    {
        this.attackUnit = attackUnit;
        // unitOnHitState is built by a subclass's Init, so SetData works only after Init.
        unitOnHitState.SetData(attackUnit);
    }

    protected StateMachine stateMachine;

    protected UnitBattleActionState unitActionState;
    protected UnitBattleOnHitState unitOnHitState;
    protected UnitBattleOnDieState unitOnDieState;

    public override void OnStateEnter()
    {
        Init();
    }
    public override void OnStateUpdate()
    {
        stateMachine.OnMachineUpdate();
    }
    public override void OnStateExit()
    {
    }

    public virtual void OnHit()
    {
        stateMachine.ChangeState(unitOnHitState);
    }
}
