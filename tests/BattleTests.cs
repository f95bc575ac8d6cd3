/*
 * Plays the battle against the ant that is reached from level 5. The ant walks up to the player
 * and hits on a cooldown, J swings the player's hit box, and A/D and W move and jump. A win sends
 * the game back to scene 5 with the ant weapon, and a loss shows the die screen. Timings are
 * checked by running the host for set spans of seconds.
 */
using CommonFramework.Runtime;
using UnityEngine;
using Xunit;

public class BattleTests : GameTest
{
    /// <summary>
    /// The ant fought in the battle scene, held by the unit manager.
    /// </summary>
    private static Enemy Ant => MonoSingleton<UnitManager>.Instance.BattleEnemy;

    [Fact]
    public void AntWalksToThePlayerAndHitsItOnACooldownWhileThePlayerHitsBack()
    {
        ToBattle();
        Assert.Equal(2, Engine.SceneNumber);
        Assert.True(Playing("Battle"));
        // A w of 1 means both units start unrotated.
        Assert.Equal((1f, 1f), (Player.transform.rotation.w, Ant.transform.rotation.w));
        // Worked timing: the ant reaches the player and hits once within 1 s (health 9). There is
        // no second hit by 3 s, and the second has landed by 4.5 s, so the ant's cooldown falls
        // between those marks.
        Play("wait 1");
        Assert.InRange(Ant.transform.position.x - Player.transform.position.x, 0.4f, 0.5f);
        Assert.Equal(9, Player.UnitData.HealthPoint);
        Play("wait 2");
        Assert.Equal(9, Player.UnitData.HealthPoint);
        Play("wait 1.5");
        Assert.Equal(8, Player.UnitData.HealthPoint);

        // J shows the hit box for at most 0.3 s and takes one point from the ant. A second J
        // straight away shows nothing, so J has its own cooldown, which has run out 1 s later.
        Play("press J");
        Assert.True(Player.AttackHitBox.activeSelf);
        Play("wait 0.3");
        Assert.False(Player.AttackHitBox.activeSelf);
        Assert.Equal(9, Ant.UnitData.HealthPoint);
        Play("press J");
        Assert.False(Player.AttackHitBox.activeSelf);
        Play("wait 1", "press J", "wait 0.1");
        Assert.Equal(8, Ant.UnitData.HealthPoint);
    }

    [Fact]
    public void AntOnRaisedGroundWalksToThePlayerAtItsOwnHeightAndHitsIt()
    {
        ToBattle();
        // Ground, player and ant all go up by 1, so the ant has to follow the raised ground rather
        // than its old height.
        foreach (var t in new[] { Find("Ground").transform, Player.transform, Ant.transform })
            t.position += new Vector3(0, 1, 0);
        Play("wait 1.5");
        // 1.1 is the ant's height on the raised ground, checked to three decimals. The player has
        // still been hit once.
        Assert.Equal(1.1f, Ant.transform.position.y, 3);
        Assert.Equal(9, Player.UnitData.HealthPoint);
    }

    [Fact]
    public void PlayerMovesWithADAndJumpsOnceUntilTheGroundRayFindsGroundAgain()
    {
        ToBattle();
        var x = Player.transform.position.x;
        // Half a second of A moves the player about 0.5 to the left, checked to one decimal.
        Play("hold A 0.5");
        Assert.Equal(x - 0.5f, Player.transform.position.x, 1);
        Play("press W");
        Assert.True(Player.transform.position.y > 0.15f);
        // A second W in the air starts no new jump, so the upward speed has dropped below 2.5.
        Play("press W");
        Assert.True(Player.rigidbody.velocity.y < 2.5f);
        Play("wait 1", "press W");
        Assert.True(Player.rigidbody.velocity.y > 2.5f);
        Play("wait 1");
        // With the ground untagged, the ground ray no longer counts it, so W after landing gives
        // no upward speed.
        Find("Ground").tag = "Untagged";
        Play("press W");
        Play("wait 1", "press W");
        Assert.True(Player.rigidbody.velocity.y <= 0);
    }

    [Fact]
    public void TenHitsWinTheAntWeaponAndGoBackToLevel5WhereThePlayerStood()
    {
        ToBattle();
        var stood = MonoSingleton<UnitManager>.Instance.PlayerSavePosition[5];
        // Swings 1.3 s apart, at most 20 times, until the log reports the win.
        for (int i = 0; i < 20 && !Log.ToString().Contains("battle complete"); i++) Play("press J", "wait 1.3");
        Assert.Equal(0, Ant.UnitData.HealthPoint);
        Assert.Contains(BagWeaponType.Ant, Game.BagWeaponList);
        // 1.5 s after the win, the game is back in scene 5 with its music. The battle and the ant
        // are gone, and the player stands at the saved spot.
        Play("wait 1.5");
        Assert.Equal(5, Engine.SceneNumber);
        Assert.True(Playing("Normal"));
        Assert.Null(Find("Battle(Clone)"));
        Assert.Equal(stood.ToString(), Player.transform.position.ToString());
        Assert.Null(Find("Ant(Clone)"));
        Assert.Equal("get new weapon!", DialogText);
    }

    [Fact]
    public void TenHitsTakenEndTheGameAndTheDieButtonQuits()
    {
        ToBattle();
        // Waits in 1 s steps, at most 40 times, while the ant keeps hitting.
        for (int i = 0; i < 40 && !Log.ToString().Contains("game over!"); i++) Play("wait 1");
        Assert.Equal(0, Player.UnitData.HealthPoint);
        Assert.NotNull(Find("DieImage"));
        // Play gives false because the die button ends the example.
        Assert.False(Play("click DieButton"));
    }

    [Fact]
    public void JOnADeadAntStartsNoBattle()
    {
        ToLevel5();
        // Once marked dead, the ant starts no battle when J is pressed beside it, so the scene
        // stays 5.
        Find("Ant(Clone)").GetComponent<Enemy>().IsDead = true;
        Play("hold D 1", "press J", "wait 1.5");
        Assert.Equal(5, Engine.SceneNumber);
    }
}
