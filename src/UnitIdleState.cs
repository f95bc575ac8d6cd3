/// <summary>
/// Idle-state base for units with no members of its own.
/// </summary>
public class UnitIdleState : UnitBaseState
{
}
