/// <summary>
/// Final enemy state: entering it calls the owner's OnDie.
/// </summary>
public class EnemyDestroyState : UnitDestroyState
{
    public EnemyDestroyState(Unit owner)
    {
        this.owner = owner;
    }
    public override void OnStateEnter()
    {
        owner.OnDie();
    }
}
