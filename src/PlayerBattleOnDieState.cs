using CommonFramework.Runtime;
using UnityEngine;

public class PlayerBattleOnDieState : UnitBattleOnDieState
{
    /// <summary>
    /// owner is not stored; this state only reports the loss, then fires its callback.
    /// </summary>
    public PlayerBattleOnDieState(Unit owner, System.Action callback)
    {
        this.callback = callback;
    }

    public override void OnStateEnter()
    {
        // A loss passes no enemy, so EndBattle takes the game-over branch.
        MonoSingleton<TheGameManager>.Instance.EndBattle(false);
        callback?.Invoke();
    }

    public override void OnStateUpdate()
    {
    }

    public override void OnStateExit()
    {
    }
}
