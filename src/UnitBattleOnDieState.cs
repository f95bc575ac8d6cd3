/*
 * Adds only a callback field, which die states set and may call.
 */
using UnityEngine;

public class UnitBattleOnDieState : UnitBaseState
{
    protected System.Action callback;
}
