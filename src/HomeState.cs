/*
 * Home-level state. Entering calls SwitchScene with 4; when loading completes it creates the
 * player, disables its CameraServices and passes the story table and storyIndex to PlayStory. The
 * table's only entry, key 0, is Story1, which freezes movement, triggers DialogList4 and waits for
 * LogeEndEvent. LogComplete then unsubscribes, frees movement and calls InitLevel7(1).
 */
using CommonFramework.Runtime;
using System.Collections.Generic;
using Unity.VisualScripting;
using UnityEngine;

public class HomeState : IState
{

    Dictionary<int, LevelStoryData> levelStoryDataDic;
    int storyIndex;
    public void OnStateEnter()
    {
        levelStoryDataDic = new Dictionary<int, LevelStoryData>()
        {
            {0, new LevelStoryData(Story1) }
        };


        MonoSingleton<TheGameManager>.Instance.SwitchScene(4, LoadSceneComplete);
    }
    private void LoadSceneComplete()
    {
        MonoSingleton<UnitManager>.Instance.CreatePlayer();

        MonoSingleton<UnitManager>.Instance.Player.GetComponent<CameraServices>().enabled = false;
        MonoSingleton<TheGameManager>.Instance.PlayStory(levelStoryDataDic, storyIndex);
    }
    void LogComplete(LogeEndEvent logeEndEvent)
    {
        EventCenter.StopListenToEvent<LogeEndEvent>(LogComplete);
        MonoSingleton<UnitManager>.Instance.Player.FixMoveSwitch(true);
        MonoSingleton<TheGameManager>.Instance.InitLevel7(1);
    }
    public void OnStateUpdate()
    {
    }

    public void OnStateExit()
    {
    }

    void Story1()
    {
        MonoSingleton<UnitManager>.Instance.Player.FixMoveSwitch(false);
        EventCenter.TriggerEvent(new DialogEvent(DialogList.DialogList4));
        EventCenter.StartListenToEvent<LogeEndEvent>(LogComplete);
        // storyIndex starts at 0, which matches Story1's key; -1 matches no key in the table.
        storyIndex = -1;
    }
}
