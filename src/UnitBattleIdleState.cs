/*
 * Adds no members, so its behaviour is whatever UnitBaseState defines.
 */
using UnityEngine;

public class UnitBattleIdleState : UnitBaseState
{
}
