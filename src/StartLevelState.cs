/*
 * First level state. SetData chooses the story, entering calls SwitchScene with 1, and once
 * loading completes the player is created and PlayStory receives the table and storyIndex. Key 0
 * (Story1) freezes movement, triggers DialogList1 and subscribes LogComplete, which unsubscribes
 * and frees movement when LogeEndEvent arrives.
 */
using CommonFramework.Runtime;
using System.Collections.Generic;

public class StartLevelState : IState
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
            {0, new LevelStoryData(Story1) }
        };

        MonoSingleton<TheGameManager>.Instance.SwitchScene(1, LoadSceneComplete);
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
        MonoSingleton<UnitManager>.Instance.Player.FixMoveSwitch(false);
        EventCenter.TriggerEvent(new DialogEvent(DialogList.DialogList1));
        EventCenter.StartListenToEvent<LogeEndEvent>(LogComplete);
        // -1 matches no key in the table.
        storyIndex = -1;
    }

    public void OnStateUpdate()
    {
    }

    public void OnStateExit()
    {
    }
}
