/*
 * On entry, stops the enemy AI's tracked coroutine, marks the enemy dead and reports a won battle
 * with this enemy to TheGameManager. This class does not invoke its stored callback.
 */
using CommonFramework.Runtime;
using UnityEngine;

public class EnemyBattleOnDieState : UnitBattleOnDieState
{
    private Enemy owner;
    
    public EnemyBattleOnDieState(Enemy owner,System.Action callback)
    {
        this.callback = callback;
        this.owner = owner;
    }

    public override void OnStateEnter()
    {
        owner.EnemyBattleAI.OnDieHandle();
        owner.IsDead = true;
        
        MonoSingleton<TheGameManager>.Instance.EndBattle(true,owner);
    }

    public override void OnStateUpdate()
    {
        
    }

    public override void OnStateExit()
    {
    }
}
