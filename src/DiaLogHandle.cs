/*
 * Interaction hook that plays a scripted dialog chosen by DiaLogHandleNumber. For 5 or 7 it
 * freezes player movement, fires the dialog and waits for LogeEndEvent, whose handler unsubscribes
 * itself, unfreezes the player and clears its interaction. Dialog 5 also destroys TempDestroyGo
 * and triggers level 7 init. Other numbers, including the default -1, do nothing.
 */
using CommonFramework.Runtime;
using UnityEngine;

public class DiaLogHandle : MonoBehaviour
{
    public int DiaLogHandleNumber = -1;
    public void ShowDiaLog(){
        switch(DiaLogHandleNumber){
            case 5:
                MonoSingleton<UnitManager>.Instance.Player.FixMoveSwitch(false);
                EventCenter.TriggerEvent(new DialogEvent(DialogList.DialogList5));
                EventCenter.StartListenToEvent<LogeEndEvent>(Log5Complete);
                break;
            case 7:
                MonoSingleton<UnitManager>.Instance.Player.FixMoveSwitch(false);
                EventCenter.TriggerEvent(new DialogEvent(DialogList.DialogList7));
                EventCenter.StartListenToEvent<LogeEndEvent>(LogComplete);
                break;
        }
    }

    private void LogComplete(LogeEndEvent logeEndEvent){
        // Unsubscribing first makes the handler one-shot, so later dialog ends don't run it again.
        EventCenter.StopListenToEvent<LogeEndEvent>(LogComplete);
        MonoSingleton<UnitManager>.Instance.Player.FixMoveSwitch(true);
        MonoSingleton<UnitManager>.Instance.Player.InteractType = InteractType.None;
    }

    private void Log5Complete(LogeEndEvent logeEndEvent){
        Destroy(MonoSingleton<TheGameManager>.Instance.TempDestroyGo);
        EventCenter.StopListenToEvent<LogeEndEvent>(Log5Complete);
        MonoSingleton<UnitManager>.Instance.Player.FixMoveSwitch(true);
        MonoSingleton<UnitManager>.Instance.Player.InteractType = InteractType.None;
        MonoSingleton<TheGameManager>.Instance.TriggerInitLevel7();
    }
}
