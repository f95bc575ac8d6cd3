/*
 * On entry, flashes the enemy red and subtracts the attacker's damage from its health. It then
 * passes true to the callback when health is at or below zero; SetData must supply the attacker
 * first.
 */
using UnityEngine;

public class EnemyBattleOnHitState : UnitBattleOnHitState
{
    public EnemyBattleOnHitState(Unit owner,System.Action<bool> callback)
    {
        this.owner = owner;
        this.callback = callback;
    }

    public override void OnStateEnter()
    {
        OnHitEffect();
        var isDie=TakeDamage();
        callback?.Invoke(isDie);
    }
    
    public override void OnStateUpdate()
    {
     
    }

    public override void OnStateExit()
    {
        
    }
}
