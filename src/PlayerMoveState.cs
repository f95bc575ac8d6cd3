/*
 * Player move state whose lifecycle hooks do nothing; it keeps the owner and callback it is given.
 */
using System;
using UnityEngine;

public class PlayerMoveState : UnitMoveState
{

    
    private Unit owner;
    private Action callback;
    public PlayerMoveState( Unit owner, GameObject attackHitBox, Action callback)
    {
		this.owner = owner;
        this.callback = callback;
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


    /// <summary>
    /// Uses the Down variants, so it returns true only on the frame a mouse button 0 or 1, or W, A,
    /// S or D, goes down, not while it is held.
    /// </summary>
    bool CheckInput()
    {
        if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1))
        {
            return true;
        }

        if (Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.S))
        {
            return true;
        }

        return false;
    }

}
