/*
 * Enemy unit that builds its own state objects and runs them on the inherited state machine.
 * Outside battle it cycles idle, action, idle through the completion callbacks. A hit switches to
 * the hit state, which returns to action or, if fatal, goes to die. StartBattle rebuilds the same
 * states but enters the battle state instead.
 */
using UnityEngine;

public class Enemy : Unit
{
    public EnemyBattleAIBase EnemyBattleAI;
    public Rigidbody rigidbody;
    /// <summary>
    /// Set from the hit result; once true, OnHit ignores every further hit.
    /// </summary>
    private bool isDied;
    public override void Init()
    {
        base.Init();
        rigidbody = GetComponent<Rigidbody>();
        isDied = false;
        unitIdleState = new EnemyIdleState(this, IdleComplete);
        unitActionState = new EnemyActionState(this, ActionComplete);
        unitHitState = new EnemyHitState(this, OnHitComplete);
        unitDieState = new EnemyDieState(this);
        unitDestroyState = new EnemyDestroyState(this);
        unitBattleState = new EnemyBattleState(this, EnemyBattleStateExit);
        stateMachine.ChangeState(unitIdleState);
    }

    public void StartBattle()
    {
        base.Init();
        rigidbody = GetComponent<Rigidbody>();
        isDied = false;
        unitIdleState = new EnemyIdleState(this, IdleComplete);
        unitActionState = new EnemyActionState(this, ActionComplete);
        unitHitState = new EnemyHitState(this, OnHitComplete);
        unitDieState = new EnemyDieState(this);
        unitDestroyState = new EnemyDestroyState(this);
        unitBattleState = new EnemyBattleState(this, EnemyBattleStateExit);
        // The battle state builds its sub-states in Init, which must run before ChangeState enters
        // it.
        unitBattleState.Init();
        stateMachine.ChangeState(unitBattleState);
    }

    private void IdleComplete()
    {
        stateMachine.ChangeState(unitActionState);
    }

    private void EnemyBattleStateExit()
    {

    }

    private void ActionComplete()
    {
        stateMachine.ChangeState(unitIdleState);
    }

    private void OnHitComplete(bool isDie)
    {
        isDied = isDie;
        if (isDie) stateMachine.ChangeState(unitDieState);
        else stateMachine.ChangeState(unitActionState);
    }
    public override void OnHit(Unit attackUnit)
    {
        if (isDied) return;
        base.OnHit(attackUnit);
        // During battle the hit is routed into the battle state's own handling, so the battle
        // state stays current instead of being replaced.
        if (stateMachine.CheckState(unitBattleState))
        {
            unitBattleState.SetData(attackUnit);
            unitBattleState.OnHit();
            return;
        }
        unitHitState.SetData(attackUnit);
        stateMachine.ChangeState(unitHitState);
    }

    public override void AfterDeathHandle()
    {
        base.AfterDeathHandle();
        stateMachine.ChangeState(unitDestroyState);
    }
}
