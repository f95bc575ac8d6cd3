/*
 * Checks that the state machine calls exit on the current state before enter on the next, even
 * when the same state is set twice, and forwards updates to the current state. Each Probe records
 * its calls by name into one shared list, so the whole order can be compared at once.
 */
using System.Collections.Generic;
using Xunit;

public class StateMachineTests
{
    private class Probe : IState
    {
        private readonly string name;
        private readonly List<string> calls;

        public Probe(string name, List<string> calls)
        {
            this.name = name;
            this.calls = calls;
        }

        public void OnStateEnter() => calls.Add("enter " + name);
        public void OnStateUpdate() => calls.Add("update " + name);
        public void OnStateExit() => calls.Add("exit " + name);
    }

    [Fact]
    public void ChangeStateExitsTheOldStateBeforeEnteringTheNewOneEvenWhenTheSame()
    {
        var calls = new List<string>();
        var machine = new StateMachine();
        var a = new Probe("a", calls);
        machine.ChangeState(a);
        machine.ChangeState(a);
        machine.OnMachineUpdate();
        machine.ChangeState(new Probe("b", calls));
        Assert.Equal(new[] { "enter a", "exit a", "enter a", "update a", "exit a", "enter b" }, calls);
        Assert.False(machine.CheckState(a));
    }
}
