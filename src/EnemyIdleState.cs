/// <summary>
/// Enemy idle state with empty hooks; the callback from Enemy, which moves it to the action state,
/// is invoked only from IdleComplete.
/// </summary>
public class EnemyIdleState: UnitIdleState
{
    private System.Action callback;
    private Enemy owner;
    public EnemyIdleState(Enemy owner, System.Action callback)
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
    private void IdleComplete()
    {
        callback?.Invoke();
    }
}
