/*
 * Tests of the story scenes after level 1: the home dialog, the photo frame, the level 6 dialog
 * spot and the level 7 neighbour, who appears only after the home visit. Each test reaches its
 * scene through ToHome, ToLevel6 or Door, then ends dialogs with Dialog and checks the text,
 * objects found by name and whether the player may move.
 */
using UnityEngine;
using Xunit;

public class StoryTests : GameTest
{
    [Fact]
    public void HomePlaysItsDialogWithoutCameraFollowingThenSetsLevel7Story()
    {
        ToHome();
        Assert.Equal(4, Engine.SceneNumber);
        Assert.StartsWith("Guess who's home", DialogText);
        Assert.False(Player.CheckCanMove());
        Dialog();
        var camera = Camera.main.transform.position.ToString();
        // Walking down at home leaves the camera exactly where it was; the string comparison needs
        // an exact match.
        Play("hold S 0.5");
        Assert.Equal(camera, Camera.main.transform.position.ToString());
        // Two walks up, each followed by J and 1.5 seconds, take the player from home into level 7
        // with the neighbour present.
        Play("hold W 1", "press J", "wait 1.5", "hold W 0.5", "press J", "wait 1.5");
        Assert.Equal(7, Engine.SceneNumber);
        Assert.NotNull(Find("NPCDiaLog1(Clone)"));
    }

    [Fact]
    public void PhotoFrameGrowsTheBigPhotoOnJAndPutsItBackOnTheNextJ()
    {
        ToHome();
        Dialog();
        Play("hold D 0.5", "press J", "wait 0.2");
        Assert.Null(Find("Photo"));
        // Mid-growth the big photo's x scale lies between 0.1 and 1.9, and one second later it has
        // reached 2.
        Assert.InRange(Find("BigPhoto").transform.localScale.x, 0.1f, 1.9f);
        Play("wait 1");
        Assert.Equal(2, Find("BigPhoto").transform.localScale.x);
        Play("press J");
        Assert.NotNull(Find("Photo"));
        Assert.Null(Find("BigPhoto"));
    }

    [Fact]
    public void DialogSpotInLevel6PlaysItsLineAndGivesMovementBack()
    {
        ToLevel6();
        Play("hold D 0.5", "press J", "wait 0.1");
        Assert.StartsWith("What", DialogText);
        Assert.False(Player.CheckCanMove());
        var typed = DialogText.Length;
        Play("press J");
        // Pressing J while the line is being typed adds exactly two characters at once.
        Assert.Equal(typed + 2, DialogText.Length);
        Dialog();
        Assert.Null(Find("BackImage"));
        Assert.True(Player.CheckCanMove());
    }

    [Fact]
    public void NeighbourInLevel7TalksThenGoesAndThePrologueEnds()
    {
        ToLevel6();
        Door();
        Play("hold D 0.5", "press J", "wait 0.1");
        Assert.StartsWith("!HE", DialogText);
        Dialog("Since when did oxygen cost ANYTHING???");
        Play("press Space", "wait 0.5");
        Assert.Null(Find("NPCDiaLog1(Clone)"));
        Assert.Equal("End of Prologue", DialogText);
    }

    [Fact]
    public void Level7BeforeHomeHasNoNeighbour()
    {
        StartGame();
        // Going straight to level 7 without the home visit leaves the neighbour out.
        Game.GoToLevel(7);
        Play("wait 1.5");
        Assert.Equal(7, Engine.SceneNumber);
        Assert.Null(Find("NPCDiaLog1(Clone)"));
    }
}
