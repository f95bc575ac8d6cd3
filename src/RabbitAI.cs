/*
 * Rabbit enemy behaviour: idle stares for 3 to 6 whole seconds with an empty per-frame step, and
 * action walks a random direction for 2 to 4. A hit only stops the current routine and calls
 * nextAction at once, so it never chases.
 */
using UnityEngine;

public class RabbitAI : EnemyAIBase
{
	public RabbitAI(Enemy owner)
		   : base (owner)
	{
		stareBlanklyMinTime = 3;
		stareBlanklyMaxTime = 7;
		moveMinTime = 2;
		moveMaxTime = 5;
	}

	public override void OnHitHandle(Unit attackUnit, System.Action nextAction)
	{
		base.OnHitHandle(attackUnit, nextAction);
		nextAction?.Invoke();
	}

	public override void IdleHandle(System.Action nextAction)
	{
		base.IdleHandle(nextAction);
		StartCoroutine(ContinuousAction(stareBlanklyMinTime, stareBlanklyMaxTime, StareBlankly, nextAction));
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

	private void StareBlankly()
	{

	}
	private void GuardAgainst()
	{

	}
}
