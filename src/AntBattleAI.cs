using CommonFramework.Runtime;
using UnityEngine;

/// <summary>
/// Ant enemy loop: walk toward the player until in range, attack, idle 3 seconds, then repeat.
/// </summary>
public class AntBattleAI : EnemyBattleAIBase
{
    public AntBattleAI(Enemy owner) : base(owner)
    {
    }

    /// <summary>
    /// actionComplete must be set true before the coroutine starts, because ContinuousAction only
    /// loops while it is true.
    /// </summary>
    public override void ActionHandle(System.Action nextAction)
    {
        base.ActionHandle(nextAction);

        actionComplete = true;
        Debug.Log("ActionHandle");
        StartCoroutine(ContinuousAction(StartAction, nextAction));
    }


    private void StartAction()
    {
        Debug.Log("StartAction");
        // Aims along x only. The y component is dropped, so the distance check is the horizontal
        // gap and the move stays at the owner's height.
        moveDirection= (MonoSingleton<UnitManager>.Instance.Player.transform.position- owner.transform.position);
        moveDirection=
            new Vector2(moveDirection.x, 0);
        if (moveDirection.magnitude > attackDistance)
        {
            MoveAnimationHandle(true);
            Move();
        }
        else
        {
            MoveAnimationHandle(false);
            AttackHandle();
        }
    }

    private void AttackHandle()
    {
        Debug.Log("AttackHandle");
        Attack();


        // After the idle the loop restarts itself with the stored completeAction, so the chain
        // runs until another handler stops the coroutine.
        StartCoroutine(Idle(3, () =>
        {
            StartCoroutine(ContinuousAction(StartAction, completeAction));
        }));
    }
}
