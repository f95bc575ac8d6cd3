/*
 * Bear enemy behaviour built on EnemyAIBase's single owner-run coroutine. Idle sleeps in place for
 * 3 to 6 whole seconds, action walks a random direction for 2 to 4, and a hit starts a chase of 20
 * to 29 (Random.Range excludes the int max). Each handler lets the base stop the running routine,
 * then starts a ContinuousAction that repeats its step each frame and finally calls nextAction.
 */
using UnityEngine;

public class BearAI : EnemyAIBase
{
    public BearAI(Enemy owner)
           : base(owner)
    {
        stareBlanklyMinTime = 3;
        stareBlanklyMaxTime = 7;
        moveMinTime = 2;
        moveMaxTime = 5;
        followMinTime = 20;
        followMaxTime = 30;
        attackMaxTime = 3;
        attackMinTime = 2;
    }

    public override void OnHitHandle(Unit attackUnit, System.Action nextAction)
    {
        base.OnHitHandle(attackUnit, nextAction);
        // Kept so FollowTarget can hand control back when the target escapes before the chase
        // timer runs out.
        this.nextAction = nextAction;
        StartCoroutine(ContinuousAction(followMinTime, followMaxTime, FollowTarget, nextAction));
    }

    public override void IdleHandle(System.Action nextAction)
    {
        base.IdleHandle(nextAction);
        StartCoroutine(ContinuousAction(stareBlanklyMinTime, stareBlanklyMaxTime, BearSleep, nextAction));
    }

    public override void ActionHandle(System.Action nextAction)
    {
        base.ActionHandle(nextAction);
        moveDirection = GetRandomDirection();
        StartCoroutine(ContinuousAction(moveMinTime, moveMaxTime, Move, nextAction));
    }

    public override void OnDieHandle()
    {
        base.OnDieHandle();
    }

    /// <summary>
    /// Runs every frame of the chase. Farther than outCombatDistance (5) it ends the chase, between
    /// 0.3 and 5 it steps toward the target, and within 0.3 it tries to attack; a target 2 units
    /// away gives Move.
    /// </summary>
    private void FollowTarget()
    {
        Debug.Log("FollowTarget");
        moveDirection = attackUnit.transform.position - owner.transform.position;
        var distance = moveDirection.magnitude;
        if (distance > outCombatDistance)
        {
            Debug.Log("FollowTarget nextAction");
            // Stopping the chase routine here keeps its timer from calling nextAction a second
            // time.
            StopCoroutine();
            nextAction?.Invoke();
        }
        else if (distance > attackDistance)
        {
            Debug.Log("FollowTarget Move");
            Move();
        }
        else
        {
            Debug.Log("FollowTarget Attack");
            Attack();
        }
    }

    private void BearSleep()
    {

    }
    private void Attack()
    {
        // attackSwitch is the cooldown gate: cleared here, reopened by AttackCallback after 0.5 s
        // of hit box plus WaitAction(2, 3), which always waits 2 s.
        if (!attackSwitch) return;
        attackSwitch = false;

        owner.AttackHitBox.SetActive(true);
        // This vector is used only to face the target; the bear does not move during an attack.
        Vector3 move = moveDirection.normalized * Time.deltaTime * owner.UnitData.MoveSpeed;
        TurnBack(owner.transform, move);

        owner.StartCoroutine(AttackCallback());
    }
}
