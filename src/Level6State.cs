/*
 * Level 6 state. Entering builds an empty story table and calls SwitchScene with 6; when loading
 * completes it only creates the player.
 */
using CommonFramework.Runtime;
using System.Collections.Generic;
using UnityEngine;

public class Level6State : IState
{
    Dictionary<int, LevelStoryData> levelStoryDataDic;
    int storyIndex;
    public void SetData(int storyIndex)
    {
        this.storyIndex = storyIndex;
    }

    public void OnStateEnter()
    {
        levelStoryDataDic = new Dictionary<int, LevelStoryData>();


        MonoSingleton<TheGameManager>.Instance.SwitchScene(6, LoadSceneComplete);
    }
    private void LoadSceneComplete()
    {
        MonoSingleton<UnitManager>.Instance.CreatePlayer();
    }

    public void OnStateUpdate()
    {
    }

    public void OnStateExit()
    {
    }
}
