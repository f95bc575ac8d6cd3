/*
 * On enter, logs the player and destroys the player's GameObject; update and exit do nothing.
 */
using UnityEngine;

public class PlayerDieState : UnitDieState
{
    private Player owner;
    public PlayerDieState(Player owner)
    {
        this.owner = owner;
    }

    public override void OnStateEnter()
    {
        Debug.Log(owner?.ToString()+ " isDie");
        Object.Destroy(owner.gameObject);
    }

    public override void OnStateUpdate()
    {
    }

    public override void OnStateExit()
    {
    }
}
