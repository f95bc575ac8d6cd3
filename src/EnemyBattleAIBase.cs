/*
 * Drives an enemy's battle behaviour from a plain class that uses its owner Enemy for coroutines,
 * animator, hit box and Rigidbody. Callers enter through ActionHandle, OnHitHandle or OnDieHandle,
 * and subclasses loop per-frame work with ContinuousAction using Move, Attack, Idle and TurnBack.
 * The coroutine field tracks one coroutine, and StartCoroutine stops it before starting the next;
 * the attack timers run on the owner without being tracked.
 */
using System.Collections;
using UnityEngine;

public class EnemyBattleAIBase
{
    #region 連續動作相關參數

    protected System.Action completeAction;
    /// <summary>
    /// Handle of the single coroutine started through StartCoroutine below. Stopping it does not
    /// clear the handle.
    /// </summary>
    protected Coroutine coroutine;
    #endregion

    #region 常用字段/属性

    protected Enemy owner; //AI載體

    protected Vector2 moveDirection;
    protected bool attackSwitch;
    /// <summary>
    /// Loop condition of the flag-driven ContinuousAction, which runs every frame while this stays
    /// true.
    /// </summary>
    protected bool actionComplete;
    #endregion

    #region 參數

    //待機範圍
    protected int stareBlanklyMinTime = 3;
    protected int stareBlanklyMaxTime = 7;

    //怪物活動範圍(距離)
    protected int moveMinTime = 2;
    protected int moveMaxTime = 5;

    //怪物追蹤範圍(距離)
    protected int followMinTime = 20;
    protected int followMaxTime = 30;

    //怪物攻擊冷卻
    protected int attackMinTime = 2; //2
    protected int attackMaxTime = 3; //3

    /// <summary>
    /// AntBattleAI compares this with the horizontal gap to the player. Above 0.5 the enemy moves;
    /// at or below 0.5 it attacks.
    /// </summary>
    protected float attackDistance = 0.5f;
    protected float outCombatDistance = 5f;
    #endregion

    public EnemyBattleAIBase(Enemy owner)
    {
        this.owner = owner;
    }

    public void SetOwner(Enemy enemy)
    {
        owner = enemy;
    }

    #region 回調方法

    /// <summary>
    /// Re-enables attacking and stops the tracked coroutine. Attack timers already started on the
    /// owner keep running.
    /// </summary>
    public void Init()
    {
        //待機狀態
        attackSwitch = true;
        StopCoroutine();
    }

    public virtual void ActionHandle(System.Action nextAction)
    {
        StopCoroutine();
        // Kept so that subclasses can pass completeAction on when their own loop ends.
        completeAction = nextAction;
    }

    public virtual void OnHitHandle(Unit attackUnit, System.Action nextAction)
    {
        StopCoroutine();
    }

    public virtual void OnDieHandle()
    {
        StopCoroutine();
    }

    #endregion

    #region AI共用方法

    #region 協程方法

    protected IEnumerator WaitAction(int minTime, int maxTime, System.Action action)
    {
        // Random.Range with ints excludes the maximum, so the wait is whole seconds from minTime
        // up to maxTime - 1.
        var t = Random.Range(minTime, maxTime);
        yield return new WaitForSeconds(t);
        action?.Invoke();
    }

    protected IEnumerator ContinuousAction(int minTime, int maxTime, System.Action continuousAction,
        System.Action completeAction)
    {
        // Example: moveMinTime 2 and moveMaxTime 5 give 2, 3 or 4 seconds, with continuousAction
        // run once per frame for that time.
        int t = Random.Range(minTime, maxTime);
        float time = 0;
        while (time < t)
        {
            continuousAction?.Invoke();
            time += Time.deltaTime;
            yield return null;
        }

        StopCoroutine();
        Debug.Log("ContinuousAction completeAction");
        completeAction?.Invoke();
    }

    protected IEnumerator ContinuousAction(System.Action continuousAction, System.Action completeAction)
    {
        // This loop has no time limit and ends only when actionComplete turns false. If the flag
        // is already false, completeAction runs at once.
        while (actionComplete)
        {
            continuousAction?.Invoke();
            yield return null;
        }

        StopCoroutine();
        Debug.Log("ContinuousAction completeAction");
        completeAction?.Invoke();
    }

    protected void StartCoroutine(IEnumerator routine)
    {
        // Stopping first keeps at most one tracked routine for each AI.
        StopCoroutine();
        coroutine = owner.StartCoroutine(routine);
    }

    protected void StopCoroutine()
    {
        if (coroutine != null)
        {
            Debug.Log("StopCoroutine");
            owner.StopCoroutine(coroutine);
        }
    }

    #endregion
    #region AI移動行為

    protected void Move()
    {
        Debug.Log("Move");
        // Speed is MoveSpeed units per second. With MoveSpeed 2 and a 0.02 s frame, the owner
        // moves 0.04 units along moveDirection.
        Vector3 dp = moveDirection.normalized *
                     Time.deltaTime * owner.UnitData.MoveSpeed;

        //Turn over
        TurnBack(owner.transform, dp);

        //movement
        owner.GetComponent<Rigidbody>().MovePosition(owner.transform.position + dp);
    }

    protected IEnumerator Idle(float time, System.Action callback)
    {
        Debug.Log("Idle");
        yield return new WaitForSeconds(time);
        Debug.Log("IdleComplete");
        callback?.Invoke();
    }

    #endregion

    #region 戰鬥

    /// <summary>
    /// 物理攻擊
    /// </summary>
    protected void Attack()
    {
        // attackSwitch is the cooldown gate, and calls made while it is false do nothing.
        if (!attackSwitch) return;
        attackSwitch = false;
        //動畫播放
        owner.AttackHitBox.SetActive(true);
        owner.UnitAnimator.SetBool("AttackBool", true);

        //AI移動
        Vector3 dp = moveDirection.normalized *
                     Time.deltaTime * owner.UnitData.MoveSpeed;

        //Turn over
        TurnBack(owner.transform, dp);

        // Started on the owner instead of through StartCoroutine, so neither StopCoroutine nor
        // Init cancels it.
        owner.StartCoroutine(AttackCallback());
    }


    protected void MoveAnimationHandle(bool isActive)
    {
        owner.UnitAnimator.SetBool("MoveBool", isActive);
    }

    #endregion

    #region 動畫回調

    protected IEnumerator AttackCallback()
    {
        yield return new WaitForSeconds(0.5f);

        owner.AttackHitBox.SetActive(false);
        owner.UnitAnimator.SetBool("AttackBool", false);
        // Example: attackMinTime 2 and attackMaxTime 3 give Random.Range(2, 3), which is always 2.
        // The next attack therefore opens about 2.5 seconds after this one began.
        owner.StartCoroutine(WaitAction(attackMinTime, attackMaxTime, () => { attackSwitch = true; }));
    }
    #endregion

    #region AI轉身

    /// <summary>
    /// Moving left makes localScale.x positive and moving right makes it negative. Minus turns any
    /// value non-positive, and a zero x leaves the scale unchanged.
    /// </summary>
    protected void TurnBack(Transform unit, Vector3 direction)
    {
        Debug.Log("TurnBack");
        float Minus(float num)
        {
            if (Mathf.Sign(num) >= 0)
            {
                num = -num;
            }

            return num;
        }

        //Turn over
        if (direction.x < 0)
        {
            unit.localScale = new Vector3(Mathf.Abs(unit.localScale.x), unit.localScale.y, unit.localScale.z);
        }
        else if (direction.x > 0)
        {
            unit.localScale = new Vector3(Minus(unit.localScale.x), unit.localScale.y, unit.localScale.z);
        }
    }

    #endregion

    #endregion
}
