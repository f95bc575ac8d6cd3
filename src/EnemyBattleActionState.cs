/*
 * On entry, hands control to the owner's battle AI and passes MoveComplete as the callback for
 * when the AI loop ends. MoveComplete does nothing.
 */
using UnityEngine;

public class EnemyBattleActionState : UnitBattleActionState
{
    private Enemy owner;
    public EnemyBattleActionState(Enemy owner)
    {
        this.owner = owner;
    }

    public override void OnStateEnter()
    {
        owner.EnemyBattleAI.ActionHandle(MoveComplete);
    }
    

    public override void OnStateExit()
    {
        
    }

    private void MoveComplete()
    {
    }
}
