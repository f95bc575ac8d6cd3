/// <summary>
/// Enemy move state with empty enter, update and exit hooks; the callback from Enemy is invoked
/// only from MoveComplete.
/// </summary>
public class EnemyActionState : UnitMoveState
{
    private System.Action callback;
    private Enemy owner;
    public EnemyActionState(Enemy owner, System.Action callback)
    {
        this.callback = callback;
        this.owner = owner;
    }
    public override void OnStateEnter()
    {

    }
    public override void OnStateUpdate()
    {
        
    }

    public override void OnStateExit()
    {

    }
    private void MoveComplete()
    {
        callback?.Invoke();
    }
}
