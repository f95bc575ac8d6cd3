/*
 * Tests of single game parts: the pickup prompt over a dead enemy, the typed event hub, the
 * addressable asset loader, two enemy AI behaviours and a frame-logging script. The AI tests share
 * two helpers: one gives an enemy held in place, the other a disabled unit that acts as the
 * attacker. Each test moves game time forward through Play, then reads positions, objects found by
 * name, or lines counted in the captured log.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommonFramework.Runtime;
using UnityEngine;
using UnityEngine.AddressableAssets;
using Xunit;

public class PartsTests : GameTest
{
    /// <summary>
    /// Counts log lines that equal the text once trimmed, so a longer line that merely contains it
    /// is not counted.
    /// </summary>
    private int LogLines(string line) => Log.ToString().Split('\n').Count(l => l.Trim() == line);

    /// <summary>An Ant from its prefab, held still, as an AI's owner.</summary>
    private static Enemy Still(Vector3 at)
    {
        var enemy = UnityEngine.Object.Instantiate(Resources.Load<Enemy>("Ant"));
        enemy.UnitData = UnitDataLibrary.EnemyData[UnitType.Ant].Clone();
        enemy.Init();
        // A kinematic body is not pushed by physics, so any change of position seen in a test
        // comes from the code under test.
        enemy.rigidbody.isKinematic = true;
        enemy.transform.position = at;
        return enemy;
    }

    private static Unit Hunter(Vector3 at)
    {
        var hunter = new GameObject("Hunter").AddComponent<Unit>();
        // A disabled component gets no Unity updates, so the hunter stays wherever the test puts
        // it and only serves as a target.
        hunter.enabled = false;
        hunter.transform.position = at;
        return hunter;
    }

    [Fact]
    public void DeadEnemyWithinReachShowsThePromptAndFRemovesIt()
    {
        StartGame();
        var units = MonoSingleton<UnitManager>.Instance;
        units.CreateEnemy(UnitType.Ant, Player.transform.position + new Vector3(0.1f, 0, 0));
        var dead = units.RuntimeEnemyList[0];
        // Adding the enemy to the die list is all that marks it dead here; nothing damages it.
        units.DieEnemyList.Add(dead);
        Play("wait 0.1");
        var prompt = Find("InputF(Clone)");
        Assert.Equal("Canvas", prompt.transform.parent.name);
        var above = Camera.main.WorldToScreenPoint(dead.transform.position + new Vector3(0, 0.1f, 0));
        // The prompt lies within one screen unit of the point 0.1 above the body, so it is placed
        // in screen space under the canvas.
        Assert.InRange(Vector3.Distance(above, prompt.transform.position), 0, 1);
        // Half a second left takes the player out of reach and the prompt goes; the same time
        // right brings it back.
        Play("hold A 0.5");
        Assert.Null(Find("InputF(Clone)"));
        Play("hold D 0.5");
        Assert.NotNull(Find("InputF(Clone)"));
        Play("press F");
        // Unity's overloaded equality makes a destroyed object compare equal to null while the
        // reference still exists.
        Assert.True(dead == null);
        Assert.Null(Find("InputF(Clone)"));
    }

    [Fact]
    public void EventCenterListenersHearTheirOwnTypeUntilStoppedOrCleared()
    {
        var heard = new List<string>();
        Action<DialogEvent> onDialog = e => heard.Add("dialog");
        Action<object> onEnd = e => heard.Add("end");
        EventCenter.StartListenToEvent(onDialog);
        // A listener of object registered under an explicit type hears only triggers passed that
        // same type.
        EventCenter.StartListenToEvent(onEnd, typeof(LogeEndEvent));
        EventCenter.TriggerEvent(new DialogEvent(null));
        EventCenter.TriggerEvent(new LogeEndEvent(null), typeof(LogeEndEvent));
        // No listener is registered for string, so this trigger adds nothing.
        EventCenter.TriggerEvent("other", typeof(string));
        Assert.Equal(new[] { "dialog", "end" }, heard);

        EventCenter.StopListenToEvent(onDialog);
        EventCenter.StopListenToEvent(onEnd, typeof(LogeEndEvent));
        EventCenter.TriggerEvent(new DialogEvent(null));
        EventCenter.TriggerEvent(new LogeEndEvent(null), typeof(LogeEndEvent));
        // Registered again and then cleared, so the last dialog trigger reaches no one and the
        // count stays at the two from before.
        EventCenter.StartListenToEvent(onDialog);
        EventCenter.ClearEvents();
        EventCenter.TriggerEvent(new DialogEvent(null));
        Assert.Equal(2, heard.Count);
    }

    [Fact]
    public void ResourcesUtilityLoadsByAddressLabelAndAllLabelsAndReportsWhatIsMissing()
    {
        Addressables.Add("hero", "Hero", "unit", "blue");
        Addressables.Add("ant", "Ant", "unit", "red");
        Assert.Equal("Hero", ResourcesUtility.LoadAssetSynchronous<string>("hero"));
        // One label returns every asset carrying it, in the order added. A list of labels returns
        // only assets carrying all of them, so unit with red gives Ant alone.
        Assert.Equal(new[] { "Hero", "Ant" }, ResourcesUtility.LoadAssetsSynchronous<string>("unit"));
        Assert.Equal(new[] { "Ant" }, ResourcesUtility.LoadAssetsSynchronous<string>(new List<string> { "unit", "red" }));
        string one = null;
        List<string> many = null, all = null;
        // The callbacks have run by the asserts below with no game time passed, so these async
        // loads finish at once.
        ResourcesUtility.LoadAssetAsync<string>("ant", a => one = a);
        ResourcesUtility.LoadAssetsAsync<string>("blue", l => many = l);
        ResourcesUtility.LoadAssetsAsync<string>(new List<string> { "unit", "blue" }, l => all = l);
        Assert.Equal("Ant", one);
        Assert.Equal(new[] { "Hero" }, many);
        Assert.Equal(new[] { "Hero" }, all);

        Assert.Null(ResourcesUtility.LoadAssetSynchronous<string>("ghost"));
        // One missing label makes the whole load give null even though unit exists.
        Assert.Null(ResourcesUtility.LoadAssetsSynchronous<string>(new List<string> { "unit", "ghost" }));
        // many already holds Hero, so its null afterwards shows that a failed load still calls
        // back, passing null.
        ResourcesUtility.LoadAssetsAsync<string>("ghost", l => many = l);
        Assert.Null(many);
        Assert.Contains("Failed to load asset: ghost", Errors.ToString());
        Assert.Contains("Failed to load assets with labels: unit, ghost", Errors.ToString());
        Assert.Contains("Failed to load assets with label: ghost", Errors.ToString());
    }

    [Fact]
    public void BearDozesWandersAndChasesItsAttackerUntilOutOfRange()
    {
        var enemy = Still(Vector3.zero);
        var bear = new BearAI(enemy);
        bear.Init();
        int done = 0;
        bear.IdleHandle(() => done++);
        // Dozing lasts between 2.9 and 6.9 seconds here: the callback has not run at 2.9 and has
        // run by 6.9 in total.
        Play("wait 2.9");
        Assert.Equal(0, done);
        Play("wait 4");
        Assert.Equal(1, done);

        // Wandering ends within five seconds and leaves the bear 3.9 to 8.1 units from its start
        // at the origin.
        bear.ActionHandle(() => done++);
        Play("wait 5");
        Assert.Equal(2, done);
        Assert.InRange(enemy.transform.position.magnitude, 3.9f, 8.1f);

        var hunter = Hunter(enemy.transform.position + new Vector3(1, 0, 0));
        // The hunter starts one unit away. Half a second later the bear has closed to within 0.25
        // to 0.3 of it and its hit box is out.
        bear.OnHitHandle(hunter, () => done++);
        Play("wait 0.5");
        Assert.InRange(Vector3.Distance(enemy.transform.position, hunter.transform.position), 0.25f, 0.3f);
        Assert.True(enemy.AttackHitBox.activeSelf);
        // The hit box is off by one second and stays off through two, then is out again by 3.1, so
        // attacks recur with a pause between them.
        Play("wait 0.5");
        Assert.False(enemy.AttackHitBox.activeSelf);
        Play("wait 1");
        Assert.False(enemy.AttackHitBox.activeSelf);
        Play("wait 1.1");
        Assert.True(enemy.AttackHitBox.activeSelf);

        // Six units away is beyond chase range, so within 0.1 seconds the callback runs and done
        // reaches 3.
        hunter.transform.position = enemy.transform.position + new Vector3(6, 0, 0);
        Play("wait 0.1");
        Assert.Equal(3, done);
    }

    [Fact]
    public void RabbitGoesOnAtOnceWhenHitAndItsStareStops()
    {
        var rabbit = new RabbitAI(Still(Vector3.zero));
        rabbit.Init();
        int done = 0;
        rabbit.IdleHandle(() => done++);
        Play("wait 1");
        // done is 1 straight after the hit with no time passed and still 1 seven seconds later, so
        // exactly one of the two callbacks ever runs.
        rabbit.OnHitHandle(Hunter(Vector3.one), () => done++);
        Assert.Equal(1, done);
        Play("wait 7");
        Assert.Equal(1, done);
    }

    [Fact]
    public void NewBehaviourScriptLogsTest1EachFrameThenTest2()
    {
        new GameObject("Script").AddComponent<NewBehaviourScript>();
        // 1495 Test1 lines at 29.9 seconds is one line a frame at 50 frames a second, and there is
        // no Test2 yet.
        Play("wait 29.9");
        Assert.Equal(1495, LogLines("Test1"));
        Assert.Equal(0, LogLines("Test2"));
        Play("wait 10");
        // Test2 appears once by 39.9 seconds in all. Test1 keeps going meanwhile and ends between
        // 1500 and 1950 lines.
        Assert.Equal(1, LogLines("Test2"));
        Assert.InRange(LogLines("Test1"), 1500, 1950);
    }

    [Fact]
    public void NewBehaviourScriptStoppedByAGivesNoTest2()
    {
        new GameObject("Script").AddComponent<NewBehaviourScript>();
        // Pressing A at one second stops the logging. That leaves about 50 lines from the first
        // second and no Test2 even forty seconds later.
        Play("wait 1", "press A", "wait 40");
        Assert.Equal(0, LogLines("Test2"));
        Assert.InRange(LogLines("Test1"), 50, 52);
    }
}
