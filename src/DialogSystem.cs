/*
 * Dialog box driven by DialogEvent. Each entry's portrait is loaded from Resources into one of
 * three slots, and its text is typed out one character per 0.01 s; the player then clicks or
 * presses Space to advance. SetData and ContinueHandle chain through completion callbacks until
 * the list runs out, when LogEnd hides the box and raises LogeEndEvent.
 */
using System.Collections;
using CommonFramework.Runtime;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class DialogSystem : MonoBehaviour{
    public Image BackImage;
    public Image LopPoint1;
    public Image LopPoint2;
    public Image LopPoint3;
    public TMP_Text Text;
    private void OnEnable() {
        // Subscribed on enable and released in OnDisable, so re-enabling the object subscribes the
        // handler again.
        EventCenter.StartListenToEvent<DialogEvent>(DialogHandle);
    }

    private void Update() {
        // While a dialog is on screen T is ignored, so two dialogs never share the text box.
        if(Input.GetKeyUp(KeyCode.T) && !BackImage.gameObject.activeSelf){
            EventCenter.TriggerEvent(new DialogEvent(DialogList.DialogList1));
        }
    }

    private void OnDisable() {
        EventCenter.StopListenToEvent<DialogEvent>(DialogHandle);
    }

    private void DialogHandle(DialogEvent dialogEvent){
        BackImage.gameObject.SetActive(true);
        Text.gameObject.SetActive(true);
        // An empty list closes the box at once but still raises LogeEndEvent, so waiting listeners
        // are released.
        if(dialogEvent.DialogList.Count == 0){
            LogEnd(dialogEvent);
            return;
        }
        StartCoroutine(SetData(dialogEvent, 0, ()=>{
            StartCoroutine(ContinueHandle(0, dialogEvent));
        }));
    }
    /// <summary>
    /// logNumber is the entry already on screen; input is read once per frame, after a yield, and a
    /// left-click or Space moves on. With two entries: entry 0 typed, click gives 1, typed, click
    /// gives 2, which equals Count and closes the dialog.
    /// </summary>
    private IEnumerator ContinueHandle(int logNumber, DialogEvent dialogEvent){
        if(logNumber >= dialogEvent.DialogList.Count){
            LogEnd(dialogEvent);
            yield return null;
        }
        else{
            var isContinue = true;
            while(isContinue){
                yield return null;
                if(Input.GetMouseButtonUp(0) || Input.GetKeyUp(KeyCode.Space)){
                    logNumber++;
                    isContinue = false;
                }
            }
            if(logNumber >= dialogEvent.DialogList.Count){
                LogEnd(dialogEvent);
                yield return null;
            }
            else{
                // Waits for the nested typing to finish; its callback then starts a new
                // ContinueHandle for the entry just shown.
                yield return SetData(dialogEvent, logNumber, ()=>{
                    StartCoroutine(ContinueHandle(logNumber, dialogEvent));
                });
            }
        }
        
    }

    private IEnumerator SetData(DialogEvent dialogEvent, int number, System.Action complete){
        var sprite = Resources.Load<Sprite>(dialogEvent.DialogList[number].SpriteID);
        SetSprite(sprite, dialogEvent.DialogList[number]);
        // i runs from 1 to Length, so the last Substring is the whole line: a 3-character line
        // shows 1, 2, then 3 characters. An empty line goes straight to complete.
        for (int i = 1; i <= dialogEvent.DialogList[number].LogData.Length; i++)
        {
            Text.text = dialogEvent.DialogList[number].LogData.Substring(0, i);
            yield return new WaitForSeconds(0.01f); 
        }
        complete?.Invoke();
    }
    private void LogEnd(DialogEvent dialogEvent){
        LopPoint1.gameObject.SetActive(false);
        LopPoint2.gameObject.SetActive(false);
        LopPoint3.gameObject.SetActive(false);
        BackImage.gameObject.SetActive(false);
        Text.gameObject.SetActive(false);
        EventCenter.TriggerEvent(new LogeEndEvent(dialogEvent));
    }

    /// <summary>
    /// Hiding all three slots first means only the slot for PointIndex 1, 2 or 3 shows; any other
    /// index leaves all of them hidden.
    /// </summary>
    private void SetSprite(Sprite sprite, DialogData dialogData){
        LopPoint1.gameObject.SetActive(false);
        LopPoint2.gameObject.SetActive(false);
        LopPoint3.gameObject.SetActive(false);
        switch(dialogData.PointIndex){
            case 1:
                LopPoint1.gameObject.SetActive(true);
                LopPoint1.sprite = sprite;
                break;
            case 2:
                LopPoint2.gameObject.SetActive(true);
                LopPoint2.sprite = sprite;
                break;
            case 3:
                LopPoint3.gameObject.SetActive(true);
                LopPoint3.sprite = sprite;
                break;
        }
    }
}
