/*
 * Enemy hit state. On entry it plays the hit effect and asks the game manager to start a battle,
 * casting the attacker with as Player, which yields null for non-player attackers.
 */
using CommonFramework.Runtime;
using UnityEngine;

public class EnemyHitState : UnitHitState
{
    private Enemy owner;
    public EnemyHitState(Enemy owner, System.Action<bool> callback)
    {
        this.owner = owner;
        this.unit = owner;
        this.callback = callback;
    }
    public override void OnStateEnter()
    {
        OnHitEffect();
        MonoSingleton<TheGameManager>.Instance.InitBattle(attackUnit as Player, owner);
    }
    public override void OnStateUpdate()
    {
        
    }

    public override void OnStateExit()
    {

    }

    private void OnHitComplete()
    {
        Debug.Log("OnHitComplete");
        callback?.Invoke(false);
    }
}
