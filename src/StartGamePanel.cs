/*
 * Title menu: creates the AudioManager singleton on start, starts the game through TheGameManager,
 * and quits on exit.
 */
using CommonFramework.Runtime;
using UnityEngine;
using UnityEngine.UI;

public class StartGamePanel : MonoBehaviour
{
    public Button StartButton;
    public Button SettingButton;
    public Button ExitButton;

    void Start()
    {
        StartButton.onClick.AddListener(StartButtonOnclick);
        ExitButton.onClick.AddListener(ExitButtonOnclick);

        MonoSingleton<AudioManager>.CreateInstance();
    }

    void Update()
    {
        
    }


    private void ExitButtonOnclick()
    {
        Application.Quit();
    }

    private void StartButtonOnclick()
    {
        // Both singletons exist before Init runs on the game manager.
        MonoSingleton<UnitManager>.CreateInstance();
        MonoSingleton<TheGameManager>.CreateInstance();
        MonoSingleton<TheGameManager>.Instance.Init();
    }

}
