/// <summary>
/// Move-state base for units with no members of its own.
/// </summary>
public class UnitMoveState : UnitBaseState
{
}
