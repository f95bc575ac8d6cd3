/*
 * Singleton that owns the F-key prompt. ShowInputF shows the prompt above a unit and fires the
 * callback if F went down this frame, so the caller must call it each frame; CloseInputF hides it.
 */
using CommonFramework.Runtime;
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoSingleton<UIManager>
{
    public GameObject Canvas;
    public GameObject InputF;
    void Start()
    {
        // Replaces the prefab reference with its instance, so every later call works on the
        // instance.
        InputF = GameObject.Instantiate(InputF);
        InputF.SetActive(false);
    }

    void Update()
    {

    }

    public void ShowInputF(Unit followUnit, Action<Unit> inputComplete)
    {
        InputF.SetActive(true);
        InputF.transform.SetParent(Canvas.transform);
        // Places the prompt 0.1 world units above the unit, converted to screen pixels.
        Vector3 screenPosition = Camera.main.WorldToScreenPoint(followUnit.transform.position + new Vector3(0, 0.1f, 0));
        InputF.transform.position = screenPosition;
        if (Input.GetKeyDown(KeyCode.F))
        {
            inputComplete?.Invoke(followUnit);
        }
    }

    public void CloseInputF()
    { 
        InputF.SetActive(false);
    }
}
