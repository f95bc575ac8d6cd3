/*
 * Death state that keeps the enemy in UnitManager's DieEnemyList only while this state is current:
 * added on enter, removed on exit.
 */
using CommonFramework.Runtime;
using UnityEngine;

public class EnemyDieState : UnitDieState
{
    private Enemy owner;
    public EnemyDieState(Enemy owner)
    {
        this.owner = owner;
    }
    public override void OnStateEnter()
    {
        Debug.Log(owner + " isDie");
        MonoSingleton<UnitManager>.Instance.DieEnemyList.Add(owner);
    }
    public override void OnStateUpdate()
    {
        
    }

    public override void OnStateExit()
    {
        MonoSingleton<UnitManager>.Instance.DieEnemyList.Remove(owner);
    }
}
