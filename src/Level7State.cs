/*
 * Level 7 state. Entering calls SwitchScene with 7; then the player is created and PlayStory
 * receives the table and storyIndex. The table maps key 1 to Story1, which instantiates the
 * Log/NPCDiaLog1 prefab and stores the copy in TempDestroyGo. Story2 is public and not in the
 * table; it freezes movement, shows DialogList6 and listens for LogeEndEvent.
 */
using CommonFramework.Runtime;
using System.Collections.Generic;
using Unity.VisualScripting;
using UnityEngine;

public class Level7State : IState
{
    Dictionary<int, LevelStoryData> levelStoryDataDic;
    int storyIndex;
    public void SetData(int storyIndex)
    {
        this.storyIndex = storyIndex;
    }
    public void OnStateEnter()
    {
        levelStoryDataDic = new Dictionary<int, LevelStoryData>()
        {
            {1, new LevelStoryData(Story1) }
        };

        MonoSingleton<TheGameManager>.Instance.SwitchScene(7, LoadSceneComplete);
    }
    private void LoadSceneComplete()
    {
        MonoSingleton<UnitManager>.Instance.CreatePlayer();

        MonoSingleton<TheGameManager>.Instance.PlayStory(levelStoryDataDic, storyIndex);
    }

    void Story1()
    {
        // GameObject() is the Unity.VisualScripting extension that turns the loaded asset into a
        // GameObject.
        var logResource = Resources.Load("Log/NPCDiaLog1").GameObject();

        MonoSingleton<TheGameManager>.Instance.TempDestroyGo = GameObject.Instantiate(logResource);
    }

    public void Story2()
    {
        MonoSingleton<UnitManager>.Instance.Player.FixMoveSwitch(false);
        EventCenter.TriggerEvent(new DialogEvent(DialogList.DialogList6));
        EventCenter.StartListenToEvent<LogeEndEvent>(LogComplete);
        storyIndex = -1;
    }

    /// <summary>
    /// Only unsubscribes; unlike the other levels' handlers, it doesn't call FixMoveSwitch(true).
    /// </summary>
    void LogComplete(LogeEndEvent logeEndEvent)
    {
        EventCenter.StopListenToEvent<LogeEndEvent>(LogComplete);
    }

    public void OnStateUpdate()
    {
    }

    public void OnStateExit()
    {
    }
}
