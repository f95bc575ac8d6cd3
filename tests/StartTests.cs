/*
 * Tests of the start menu and the early flow: starting and quitting, player movement and attack,
 * doors between levels, the first dialogs and the display. Most tests begin from StartGame and
 * reach later levels through Door or ToLevel6. They then check scene numbers, positions, dialog
 * text and whether the player may move.
 */
using System.Linq;
using CommonFramework.Runtime;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void StartButtonPlaysMusicLoadsLevel1AndTheFirstDialogLocksMovementUntilItEnds()
    {
        // The scene number is 3 just after the click and 1 by 1.5 seconds, so the start passes
        // through scene 3 on its way to level 1.
        Play("click StartButton", "wait 0.1");
        Assert.True(Playing("Normal"));
        Assert.Equal(3, Engine.SceneNumber);
        Play("wait 1.4");
        Assert.Equal(1, Engine.SceneNumber);
        Assert.StartsWith("what another", DialogText);
        Assert.Equal((-0.4f, 0f), (Player.transform.position.x, Player.transform.position.z));
        // Holding D while the dialog is up leaves x at -0.4 to three places, so movement is locked
        // until the dialog ends.
        Play("hold D 0.5");
        Assert.Equal(-0.4f, Player.transform.position.x, 3);
        Dialog();
        Assert.Null(Find("BackImage"));
        Assert.True(Player.CheckCanMove());
    }

    [Fact]
    public void ExitButtonEndsTheExample()
    {
        // The click makes Play return false and sets QuitRequested.
        Assert.False(Play("click ExitButton"));
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void PlayerWalksTurnsAttacksAndTheCameraFollows()
    {
        StartGame();
        var camera = Camera.main.transform.position;
        var start = Player.transform.position;
        Play("hold D 1");
        Assert.Equal(start.x + 1, Player.transform.position.x, 2);
        Assert.True(Player.transform.localScale.x > 0);
        // Holding the key through the engine directly lets the state be read mid-hold. After half
        // a second of A, the right-move flag is still set and the scale has turned negative.
        Engine.KeysDown.Add(KeyCode.A);
        Engine.Run(0.5f);
        Assert.True(Player.UnitAnimator.GetBool("RightMoveBool"));
        Assert.True(Player.transform.localScale.x < 0);
        Engine.KeysDown.Clear();
        Play("hold W 0.5");
        Assert.Equal(start.z + 0.5f, Player.transform.position.z, 2);
        // Walking up does not set the up-move flag, but the camera has moved from where it began.
        Assert.False(Player.UnitAnimator.GetBool("UpMoveBool"));
        Assert.NotEqual(camera.ToString(), Camera.main.transform.position.ToString());
        Play("press J");
        Assert.True(Player.AttackHitBox.activeSelf);
        Play("wait 0.1");
        Assert.False(Player.AttackHitBox.activeSelf);
    }

    [Fact]
    public void DoorLoadsItsLevelAndKeepsThePositionLeft()
    {
        StartGame();
        Door();
        Assert.Equal(5, Engine.SceneNumber);
        var units = MonoSingleton<UnitManager>.Instance;
        // After the door, save slot 1 keeps z at 0.5 and the last level is recorded as 1.
        Assert.Equal(0.5f, units.PlayerSavePosition[1].z, 2);
        Assert.Equal(1, units.playerLastLevel);
    }

    [Fact]
    public void Level5FirstEntryHasAnAntAndItsDialog()
    {
        StartGame();
        Door();
        Assert.Equal(new Vector3(1, 0, 0).ToString(), Find("Ant(Clone)").transform.position.ToString());
        Assert.Equal("Oh hey, dinner!", DialogText);
        Assert.False(Player.CheckCanMove());
    }

    [Fact]
    public void Level6HasThePlayerAndNoStory()
    {
        ToLevel6();
        Assert.Equal(6, Engine.SceneNumber);
        Assert.Null(Find("BackImage"));
        Assert.Equal(-0.84f, Player.transform.position.x, 2);
    }

    [Fact]
    public void TKeyPlaysTheFirstDialogOneAtATimeAlsoAfterTheDialogBoxComesBack()
    {
        StartGame();
        Play("press T", "wait 0.2");
        Assert.StartsWith("what", DialogText);
        var typed = DialogText;
        // A second T press a tenth of a second later continues from the text already typed rather
        // than starting over.
        Play("press T", "wait 0.1");
        Assert.StartsWith(typed, DialogText);
        Dialog();

        var dialog = Find("DialogSystem");
        // Switching the dialog object off and on again must still let T start the dialog afresh.
        dialog.SetActive(false);
        dialog.SetActive(true);
        Play("press T", "wait 0.2");
        Assert.StartsWith("what", DialogText);
    }

    [Fact]
    public void HudShowsTheKnifeAndTheAirAfterALoad()
    {
        StartGame();
        // Right after loading, the weapon and air images show sprites W2 and A0.
        Assert.Equal("UI/W2", Sprite("WeaponValueImage"));
        Assert.Equal("UI/A0", Sprite("AirValueImage"));
    }
}
