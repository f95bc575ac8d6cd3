/*
 * Wraps a parameterless story callback so it can be passed as one object.
 */
using UnityEngine;

public class LevelStoryData
{
    public System.Action Story;
    public LevelStoryData(System.Action story)
    {
        Story = story;
    }
    
}
