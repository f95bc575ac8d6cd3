/*
 * Holds shared hit handling: subclasses set owner and callback, and SetData supplies the attacker.
 * TakeDamage subtracts the attacker's Damage from the owner's HealthPoint and reports death at
 * zero or below. OnHitEffect tints the owner's sprite red, then a coroutine on the owner restores
 * white after 0.1 seconds.
 */
using System.Collections;
using UnityEngine;

public class UnitBattleOnHitState : UnitBaseState
{
    protected Unit attackUnit;
    protected Unit owner;
    protected System.Action<bool> callback;
    
    public void SetData(Unit attackUnit)
    {
        this.attackUnit = attackUnit;
    }

    protected virtual bool TakeDamage()
    {
        owner.UnitData.HealthPoint -= attackUnit.UnitData.Damage;
         
        // Health is not clamped. For example, 3 health hit for 5 becomes -2, which counts as
        // death.
        if (owner.UnitData.HealthPoint<=0)
        {
            //Die
            return true;
        }

        return false;
    }
    
    protected virtual void OnHitEffect()
    {
        owner.GetComponent<SpriteRenderer>().color = Color.red;
        owner.StartCoroutine(OnHitCallback());
    }

    private IEnumerator OnHitCallback()
    {
        yield return new WaitForSeconds(0.1f);
        owner.GetComponent<SpriteRenderer>().color = Color.white;
    }
}
