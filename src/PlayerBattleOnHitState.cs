/*
 * On entry, flashes the player's sprite red and applies the attacker's damage. It then reports to
 * the callback whether health dropped to zero or below.
 */
using UnityEngine;

public class PlayerBattleOnHitState : UnitBattleOnHitState
{
    public PlayerBattleOnHitState(Unit owner, System.Action<bool> callback)
    {
        this.owner = owner;
        this.callback = callback;
    }

    public override void OnStateEnter()
    {
        OnHitEffect();
        var isDie = TakeDamage();
        callback?.Invoke(isDie);
    }


    public override void OnStateUpdate()
    {
    }

    public override void OnStateExit()
    {
    }
}
