/*
 * Level 5 state. SetData chooses the story, entering calls SwitchScene with 5, and once loading
 * completes the player is created and PlayStory receives the table and storyIndex. Key 0 (Story1)
 * spawns an Ant enemy at (1, 0, 0) and shows DialogList2; key 1 (Story2) shows DialogList3. Both
 * freeze movement and subscribe LogComplete, which unsubscribes and frees movement when
 * LogeEndEvent arrives.
 */
using CommonFramework.Runtime;
using System.Collections.Generic;
using UnityEngine;

public class Level5State : IState
{
    Dictionary<int, LevelStoryData> levelStoryDataDic;
    int storyIndex;
    /// <summary>
    /// Must be called before loading completes, because LoadSceneComplete reads storyIndex.
    /// </summary>
    public void SetData(int storyIndex)
    {
        this.storyIndex = storyIndex;
    }

    public void OnStateEnter()
    {
        levelStoryDataDic = new Dictionary<int, LevelStoryData>()
        {
            {0, new LevelStoryData(Story1) },
            {1, new LevelStoryData(Story2) }
        };


        MonoSingleton<TheGameManager>.Instance.SwitchScene(5, LoadSceneComplete);
    }
    private void LoadSceneComplete()
    {
        MonoSingleton<UnitManager>.Instance.CreatePlayer();

        MonoSingleton<TheGameManager>.Instance.PlayStory(levelStoryDataDic, storyIndex);
    }
    void LogComplete(LogeEndEvent logeEndEvent)
    {
        EventCenter.StopListenToEvent<LogeEndEvent>(LogComplete);
        MonoSingleton<UnitManager>.Instance.Player.FixMoveSwitch(true);



    }
    void Story1()
    {
        MonoSingleton<UnitManager>.Instance.CreateEnemy(UnitType.Ant, new Vector3(1, 0, 0));
        MonoSingleton<UnitManager>.Instance.Player.FixMoveSwitch(false);
        EventCenter.TriggerEvent(new DialogEvent(DialogList.DialogList2));
        EventCenter.StartListenToEvent<LogeEndEvent>(LogComplete);
        // -1 matches neither key 0 nor key 1.
        storyIndex = -1;
    }
    void Story2()
    {
        MonoSingleton<UnitManager>.Instance.Player.FixMoveSwitch(false);
        EventCenter.TriggerEvent(new DialogEvent(DialogList.DialogList3));
        EventCenter.StartListenToEvent<LogeEndEvent>(LogComplete);
        storyIndex = -1;
    }


    public void OnStateUpdate()
    {
    }

    public void OnStateExit()
    {
    }
}
