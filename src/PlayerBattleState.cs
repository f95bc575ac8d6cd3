/*
 * Player battle state that runs a nested state machine of action, hit and die states. When the hit
 * state exits, its isDie flag picks either the die state or the action state; when the die state
 * exits, it fires the constructor's callback.
 */
using System;
using UnityEngine;

public class PlayerBattleState : UnitBattleState
{


    protected Player owner;
    public PlayerBattleState(Player owner, Action callback)
    {
        this.owner = owner;
        this.callback = callback;
    }

    public override void Init()
    {
        base.Init();
        unitActionState = new PlayerBattleActionState(owner, owner.AttackHitBox, owner.rigidbody);
        unitOnHitState = new PlayerBattleOnHitState(owner, PlayerHitStateExit);
        unitOnDieState = new PlayerBattleOnDieState(owner, PlayerOnDieStateExit);

        stateMachine.ChangeState(unitActionState);
    }

    void PlayerOnDieStateExit()
    {
        callback?.Invoke();
    }
    void PlayerHitStateExit(bool isDie)
    {
        if (isDie)
        {
            stateMachine.ChangeState(unitOnDieState);
        }
        else
        {
            stateMachine.ChangeState(unitActionState);
        }

    }

    /// <summary>
    /// Overrides the base without calling it, so Init, which creates stateMachine, doesn't run on
    /// enter and must be called before any update or OnHit.
    /// </summary>
    public override void OnStateEnter()
    {
    }

    public override void OnStateExit()
    {
    }

    public override void OnHit()
    {
        base.OnHit();
    }
}
