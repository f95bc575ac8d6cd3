/*
 * Plain data carriers for dialogue. DialogData is one line with its slot, sprite path and text.
 * DialogEvent wraps a list of those lines, and LogeEndEvent wraps a DialogEvent.
 */
using System.Collections.Generic;

public class DialogData
{
    /// <summary>
    /// 0->none  1->Left  2->Right
    /// </summary>
    public int PointIndex;
    public string SpriteID;
    public string LogData;

    public DialogData(int pointIndex, string spriteID, string logData)
    {
        this.PointIndex = pointIndex;
        this.SpriteID = spriteID;
        this.LogData = logData;
    }

}
public class DialogEvent
{
    public List<DialogData> DialogList ;

    public DialogEvent(List<DialogData> dialogList)
    {
        // Stores the caller's list reference, so it can be one of the shared DialogList lists.
        this.DialogList = dialogList;
    }
}

public class LogeEndEvent
{
    public DialogEvent DialogEvent;
    public LogeEndEvent(DialogEvent dialogEvent)
    {
        DialogEvent = dialogEvent;
    }
}
