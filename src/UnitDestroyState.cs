/// <summary>
/// Base state holding a Unit owner for subclasses to use.
/// </summary>
public class UnitDestroyState : UnitBaseState
{
	protected Unit owner;
}
