/*
 * Player unit that builds its states and runs them on the inherited machine. Init starts in idle.
 * StartBattle disables the CameraServices on the same object and initialises the battle state
 * before entering it. Outside battle a hit goes to the hit state, which returns to idle or, if
 * fatal, goes to die.
 */
using Unity.VisualScripting;
using UnityEngine;

public class Player : Unit
{
    public override void Init()
    {
        base.Init();
        unitIdleState = new PlayerIdleState(this, AttackHitBox, PlayerIdleStateExit);
        unitHitState = new PlayerHitState(this, PlayerHitStateExit);
        unitDieState = new PlayerDieState(this);
        unitBattleState = new PlayerBattleState(this, PlayerBattleStateExit);
        InteractType = InteractType.None;
        stateMachine.ChangeState(unitIdleState);
    }

    public void StartBattle()
    {
        base.Init();
        GetComponent<CameraServices>().enabled = false;
        unitIdleState = new PlayerIdleState(this, AttackHitBox, PlayerIdleStateExit);
        unitHitState = new PlayerHitState(this, PlayerHitStateExit);
        unitDieState = new PlayerDieState(this);
        unitBattleState = new PlayerBattleState(this, PlayerBattleStateExit);
        InteractType = InteractType.None;
        // The battle state builds its nested states in Init, so it must run before ChangeState
        // enters it.
        unitBattleState.Init();
        stateMachine.ChangeState(unitBattleState);
    }
    private void PlayerIdleStateExit()
    {

    }

    private void PlayerBattleStateExit()
    {

    }

    private void PlayerHitStateExit(bool isDie)
    {
        if (isDie) stateMachine.ChangeState(unitDieState);
        else stateMachine.ChangeState(unitIdleState);
    }

    public override void OnHit(Unit attackUnit)
    {
        base.OnHit(attackUnit);
        // In battle the hit goes to the battle state's nested handling, so the battle state
        // remains current.
        if (stateMachine.CheckState(unitBattleState))
        {
            unitBattleState.SetData(attackUnit);
            unitBattleState.OnHit();
            return;
        }
        unitHitState.SetData(attackUnit);
        stateMachine.ChangeState(unitHitState);
    }
}
