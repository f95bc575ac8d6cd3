/*
 * Shared timed-behaviour core for enemy AI. Subclasses run one tracked coroutine at a time on the
 * owning Enemy, usually a ContinuousAction that repeats a per-frame step for a random whole number
 * of seconds and then calls a completion callback. Attacks are gated by attackSwitch, which
 * AttackCallback reopens after a cooldown.
 */
using System.Collections;
using System.Collections.Generic;
using Unity.VisualScripting;
using UnityEngine;

public class EnemyAIBase
{
	protected Enemy owner;
	protected Unit attackUnit;

	/// <summary>
	/// Only routines started through StartCoroutine are tracked; AttackCallback and WaitAction run
	/// on the owner untracked, so StopCoroutine does not cancel them.
	/// </summary>
	protected Coroutine coroutine;

	protected Vector3 moveDirection;

	protected bool attackSwitch;

	protected System.Action nextAction;
	protected int stareBlanklyMinTime = 3;
	protected int stareBlanklyMaxTime = 7;

	protected int moveMinTime = 2;
	protected int moveMaxTime = 5;

	protected int followMinTime = 20;
	protected int followMaxTime = 30;

	protected int attackMinTime = 2;
	protected int attackMaxTime = 3;

	protected float attackDistance = 0.3f;
	protected float outCombatDistance = 5;

	public EnemyAIBase(Enemy owner)
	{
		this.owner = owner;
	}

	public virtual void Init()
	{
		attackSwitch = true;
		StopCoroutine();
	}

	public virtual void StopAI()
	{
		StopCoroutine();
	}
	public virtual void IdleHandle(System.Action nextAction)
	{
		StopCoroutine();
	}

	public virtual void ActionHandle(System.Action nextAction)
	{
		StopCoroutine();
	}

	public virtual void OnHitHandle(Unit attackUnit, System.Action nextAction)
	{
		this.attackUnit = attackUnit;
		StopCoroutine();
	}

	public virtual void OnDieHandle()
	{
		StopCoroutine();
	}

    protected IEnumerator WaitAction(int minTime, int maxTime, System.Action action)
    {
        // Random.Range with ints excludes the max: (2, 3) always gives 2 s.
        var time = Random.Range(minTime, maxTime);
        yield return new WaitForSeconds(time);
        action?.Invoke();
    }
    protected IEnumerator ContinuousAction(int minTime, int maxTime, System.Action continuousAction, System.Action completeAction)
	{
		// Whole seconds with the max excluded, e.g. (3, 7) gives 3 to 6; the step runs before each
		// time add.
		var duration = Random.Range(minTime, maxTime);
		var time = 0f;
		while (time < duration)
		{
			continuousAction?.Invoke();
			time += Time.deltaTime;
			yield return null;
		}
		StopCoroutine();
        Debug.Log("ContinuousAction completeAction");
        completeAction?.Invoke();
	}

	protected void StartCoroutine(IEnumerator routine)
	{
		// The previous tracked routine is stopped first, so one AI behaviour runs at a time.
		StopCoroutine();
		coroutine = owner.StartCoroutine(routine);
	}

	protected void StopCoroutine()
	{
		if (coroutine != null)
		{
			owner.StopCoroutine(coroutine);
		}
	}

	protected void Move()
	{
		Vector3 move = moveDirection.normalized * Time.deltaTime * owner.UnitData.MoveSpeed;
		TurnBack(owner.transform, move);
		owner.rigidbody.MovePosition(owner.transform.position + move);
	}

	protected IEnumerator AttackCallback()
	{
		yield return new WaitForSeconds(0.5f);
		owner.AttackHitBox.SetActive(false);
		owner.StartCoroutine(WaitAction(attackMinTime, attackMaxTime, () =>
		{
			attackSwitch = true;
		}));
	}

	protected Vector3 GetRandomDirection()
	{
		float x = Random.Range(-1f, 1f);
		// |x| + |z| = 1, so the direction isn't unit length, and Move normalizes it; x = 0.4 gives
		// z = ±0.6.
		float z = 1f - Mathf.Abs(x);
		int zNumber = Random.Range(0, 2);
		if (zNumber != 0) z = -z;
		return new Vector3(x, 0, z);
	}

	/// <summary>
	/// Flips the unit by the sign of its scale x: moving right forces it positive, moving left
	/// forces it negative, and zero x leaves it unchanged.
	/// </summary>
	protected void TurnBack(Transform unit, Vector3 direction)
	{
		float Minus(float num)
		{
			if (Mathf.Sign(num) >= 0)
			{
				num = -num;
			}
			return num;
		}

		if (direction.x > 0)
		{
			unit.localScale = new Vector3(Mathf.Abs(unit.localScale.x), unit.localScale.y, unit.localScale.z);
		}
		else if (direction.x < 0)
		{
			unit.localScale = new Vector3(Minus(unit.localScale.x), unit.localScale.y, unit.localScale.z);
		}
	}
}
