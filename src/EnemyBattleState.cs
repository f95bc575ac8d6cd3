/*
 * Enemy's battle-mode state, which runs its own nested state machine. Init builds action, hit and
 * die sub-states and starts in action. A non-fatal hit returns to action and a fatal one goes to
 * die, whose callback forwards to the callback given by the Enemy.
 */
using UnityEngine;

public class EnemyBattleState : UnitBattleState
{
    protected Enemy owner;
    public EnemyBattleState(Enemy owner, System.Action callback)
           : base()
    {
        this.owner = owner;
        this.callback = callback;
    }

    public override void Init()
    {
        base.Init();
        unitActionState = new EnemyBattleActionState(owner);
        unitOnHitState = new EnemyBattleOnHitState(owner, EnemyHitStateExit);
        unitOnDieState = new EnemyBattleOnDieState(owner, EnemyOnDieStateExit);
        stateMachine.ChangeState(unitActionState);
    }

    private void EnemyOnDieStateExit()
    {
        callback?.Invoke();
    }
    private void EnemyHitStateExit(bool isDie)
    {
        if (isDie) stateMachine.ChangeState(unitOnDieState);
        else stateMachine.ChangeState(unitActionState);
    }

    public override void OnStateEnter()
    {

    }
    public override void OnStateUpdate()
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
