/*
 * Player hit state: on enter it flashes the player red and starts a battle between the player and
 * the attacker.
 */
using CommonFramework.Runtime;
using System;
using UnityEngine;

public class PlayerHitState : UnitHitState
{
    protected Player owner;
    public PlayerHitState(Player owner, Action<bool> callback)
    {
        this.owner = owner;
        // Also setting the base unit makes OnHitEffect tint the player.
        this.unit = owner;
        this.callback = callback;
    }

    public override void OnStateEnter()
    {
        OnHitEffect();
        // attackUnit comes from SetData; if it isn't an Enemy, as yields null.
        MonoSingleton<TheGameManager>.Instance.InitBattle(owner, attackUnit as Enemy);
    }

    public override void OnStateUpdate()
    {
    }

    public override void OnStateExit()
    {
    }

}
