/*
 * Hit-state base. It holds the attacker set through SetData, the unit that was hit, and a bool
 * callback. OnHitEffect tints the unit's SpriteRenderer red, and a coroutine on the unit turns it
 * white after 0.1 seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UnitHitState : UnitBaseState
{
    protected Unit attackUnit;

    protected Unit unit;
    protected Action<bool> callback;
    public void SetData(Unit attackUnit)
    {
        this.attackUnit = attackUnit;
    }

    protected virtual void OnHitEffect()
    {
        unit.GetComponent<SpriteRenderer>().color = Color.red;
        unit.StartCoroutine(OnHitCallback());
    }

    IEnumerator OnHitCallback()
    {
        yield return new WaitForSeconds(0.1f);
        unit.GetComponent<SpriteRenderer>().color = Color.white;
    }
}
