/*
 * Enemy attack state deriving from the idle state type; its hooks are empty, and the stored
 * callback is invoked only from AttackComplete.
 */
using UnityEngine;

public class EnemyAttackState : UnitIdleState
{
    private System.Action callback;
    private Enemy owner;
    public EnemyAttackState(Enemy owner, System.Action callback)
    {
        this.callback = callback;
        this.owner = owner;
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

    private void AttackComplete()
    {
        callback?.Invoke();
    }
}
