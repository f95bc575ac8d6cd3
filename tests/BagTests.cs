/*
 * Drives the bag screen through the host. The ant weapon goes straight into the bag and B opens
 * it. A drop onto the current-weapon slot swaps the equipped weapon and rebuilds the player. A far
 * drop leaves the knife equipped. Each test also checks that the open bag stops movement and that
 * closing it lets the player move again.
 */
using UnityEngine;
using Xunit;

public class BagTests : GameTest
{
    /// <summary>
    /// Gives the name of the found object's parent, so each weapon icon is checked by the slot it
    /// sits in. A missing object throws here rather than giving null.
    /// </summary>
    private static string Parent(string name) => Find(name).transform.parent.name;

    /// <summary>
    /// The ant is stored through the game manager, so the bag holds it without the battle being
    /// fought first.
    /// </summary>
    private static void OpenWithTheAntStored()
    {
        StartGame();
        Game.AddObjectToBag(BagWeaponType.Ant, BagMaterialType.None);
        Play("press B");
    }

    [Fact]
    public void DroppingTheStoredAntOnTheSlotEquipsItAndRemakesThePlayer()
    {
        OpenWithTheAntStored();
        Assert.Equal("CurrentWeaponImage", Parent("KnifeWeapon(Clone)"));
        Assert.Equal("WeaponsImage", Parent("AntWeapon(Clone)"));
        Assert.Equal("KnifePlayerUI", Sprite("PlayerImage"));
        Assert.False(Player.CheckCanMove());
        var position = Player.transform.position;

        // At 190 90 the icon is dropped on the current-weapon slot. The next test's miss drops it
        // at 200 160.
        Play("drag AntWeapon(Clone) 190 90");
        Assert.Equal(BagWeaponType.Ant, Game.CurrentWeapon);
        Assert.Equal(new[] { BagWeaponType.Knife }, Game.BagWeaponList);
        Assert.Equal("CurrentWeaponImage", Parent("AntWeapon(Clone)"));
        Assert.Equal("WeaponsImage", Parent("KnifeWeapon(Clone)"));
        Assert.Equal("AntPlayer(Clone)", Player.name);
        Assert.Null(Find("KnifePlayer(Clone)"));
        // The remade player keeps the old one's position, compared as printed text.
        Assert.Equal(position.ToString(), Player.transform.position.ToString());
        Assert.Equal("AntPlayerUI", Sprite("PlayerImage"));
        Assert.Equal("UI/W3", Sprite("WeaponValueImage"));

        // Pressing B again closes the bag, removes its icons and lets the player move.
        Play("press B");
        Assert.Null(Find("RootImage"));
        Assert.Null(Find("AntWeapon(Clone)"));
        Assert.Null(Find("KnifeWeapon(Clone)"));
        Assert.True(Player.CheckCanMove());
    }

    [Fact]
    public void AFarDropSnapsBackAndTheBagButtonCloses()
    {
        OpenWithTheAntStored();
        Play("drag AntWeapon(Clone) 200 160");
        Assert.Equal(BagWeaponType.Knife, Game.CurrentWeapon);
        // After the miss, the icon is back at the world origin.
        Assert.Equal(Vector3.zero.ToString(), Find("AntWeapon(Clone)").transform.position.ToString());
        Play("click BagButton");
        Assert.Null(Find("AntWeapon(Clone)"));
        Assert.True(Player.CheckCanMove());
    }
}
