/*
 * Battle game state: entering switches to scene 2 and plays audio 1, and exiting plays audio 0.
 * SetData must run before entry, because the scene callback reads both stored units.
 */
using CommonFramework.Runtime;

public class BattleState : IState
{
    private Player player;
    private Enemy enemy;

    public void SetData(Player player, Enemy enemy){
        this.player = player;
        this.enemy = enemy;
    }

    public void OnStateEnter()
    {
        MonoSingleton<TheGameManager>.Instance.SwitchScene(2, Complete);
        MonoSingleton<AudioManager>.Instance.Play(1);
    }

    /// <summary>
    /// Handed to SwitchScene as its callback; it creates the battle player and enemy from their
    /// UnitData.
    /// </summary>
    private void Complete(){
        MonoSingleton<UnitManager>.Instance.CreateBattlePlayer(player.UnitData);
        MonoSingleton<UnitManager>.Instance.CreateBattleEnemy(enemy.UnitData);
    }
    public void OnStateUpdate()
    {

    }

    public void OnStateExit()
    {
        MonoSingleton<AudioManager>.Instance.Play(0);
    }

}
