/*
 * Declares no members, so it behaves exactly like UnitBattleIdleState.
 */
using UnityEngine;

public class PlayerBattleIdleState : UnitBattleIdleState
{
}
