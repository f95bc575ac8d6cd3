/*
 * Runs the game flow as a singleton. Init resets the bag and AriValue, initializes UnitManager,
 * builds a StateMachine with one instance of each level and battle state, and enters
 * startLevelState. GoToLevel maps numeric ids to those states, and InteractHandle routes the
 * player's interaction type to doors, photo frames or dialogue. EndBattle returns to the player's
 * last level on a win or shows the death image on a loss. SwitchScene takes a screenshot,
 * activates build index 3, and only activates the target scene after FadeToColor sets
 * initSceneComplete.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CommonFramework.Runtime;
using Unity.VisualScripting;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TheGameManager : MonoSingleton<TheGameManager>
{
    #region 狀態機
    /// <summary>
    /// Created in Init, so GoToLevel and InitBattle need Init to have run first.
    /// </summary>
    private StateMachine stateMachine;
    

    private HomeState homeState;
    private StartLevelState startLevelState;
    private Level5State level5State;
    private Level6State level6State;
    private Level7State level7State;
    private BattleState battleState;
    
    #endregion
    
    
    #region 場景
    private Texture2D texture2D;
    /// <summary>
    /// Gate used by LoadScene. SwitchScene clears it, FadeToColor sets it after its one-second
    /// fade, and Init sets it too.
    /// </summary>
    private bool initSceneComplete;

    

    #endregion

    #region BAG

    public List<BagMaterialType> BagMaterialList;
    public List<BagWeaponType> BagWeaponList;
    public BagWeaponType CurrentWeapon;
    public BagSystem BagSystem;

    #endregion

    /// <summary>
    /// UpdateUI sends this value to PlayerUIPanel together with the weapon index; Init resets it to
    /// 0.
    /// </summary>
    public int AriValue;
    public GameObject TempDestroyGo;
    private void Start()
    {
       
    }
    #region 方法

    private void Update()
    {
      
        // Each release of B toggles the bag open or closed.
        if (Input.GetKeyUp(KeyCode.B))
        {
            
            OpenBag();
        }
    }
    public void Init()
    {
        BagMaterialList = new List<BagMaterialType>();
        BagWeaponList = new List<BagWeaponType>();
        CurrentWeapon = BagWeaponType.Knife;
        AriValue = 0;
        // Runs before UnitManager is initialized, and it only reaches a PlayerUIPanel that exists
        // in the current scene.
        UpdateUI();
        MonoSingleton<UnitManager>.Instance.Init();
       
       

        initSceneComplete = true;
        
        stateMachine = new StateMachine();
        

        homeState = new HomeState();
        startLevelState = new StartLevelState();
        battleState = new BattleState();
        level6State = new Level6State();
        level5State = new Level5State();
        level7State = new Level7State();

        // This is the first state change. Every later one goes through GoToLevel or InitBattle.
        stateMachine.ChangeState(startLevelState);
    }

    public void GoToLevel(int goToNumber,Enemy kilEnemy =null)
    {
        // The ids are 1 start level, 2 battle, 4 home, and 5 to 7 for the matching level states; 3
        // and any other value change nothing. Id 2 reuses the player and enemy from the last
        // InitBattle call.
        switch (goToNumber)
        {
            case 1:
                stateMachine.ChangeState(startLevelState);
                break;
            case 2:
                stateMachine.ChangeState(battleState);
                break;
            case 3:
                break;
            case 4:
                stateMachine.ChangeState(homeState);

                break;
            case 5:
                // level5State gets SetData(1) only when the killed enemy was an Ant; otherwise it
                // keeps any earlier data.
                if (kilEnemy != null)
                {
                    if (kilEnemy.UnitData.UnitType == UnitType.Ant)
                    {
                        level5State.SetData(1);
                    }
                }
                stateMachine.ChangeState(level5State);
                
                break;
            case 6:
                stateMachine.ChangeState(level6State);
                break;
            case 7:
                stateMachine.ChangeState(level7State);

                break;
            default:
                break;
        }
    }

    public void InteractHandle(Player owner)
    {
        // None puts back a photo still being held. OpenDoor uses TriggerNumber as a GoToLevel id
        // and clears the type. LookPhotoFrame clears the type but keeps the handle, so the next
        // None interaction puts the photo back. DiaLog keeps its type, so each press shows the
        // dialogue again.
        switch (owner.InteractType)
        {
            case InteractType.None:
                if (owner.PhotoFrameHandle != null)
                {
                    owner.PhotoFrameHandle.TakeBackPhoto();
                    owner.PhotoFrameHandle = null;
                }
                break;
            case InteractType.OpenDoor:
                GoToLevel(owner.TriggerNumber);
                owner.InteractType = InteractType.None;
               break;
            case InteractType.LookPhotoFrame:
                owner.PhotoFrameHandle.LookPhoto();

                owner.InteractType = InteractType.None;
                break;
            case InteractType.DiaLog:
                owner.DiaLogHandle.ShowDiaLog();
            
                break;
        }
    }

    public void InitBattle(Player player,Enemy enemy)
    {
        battleState.SetData(player, enemy);
        stateMachine.ChangeState(battleState);
    }

    public void InitLevel7(int storyIndex)
    {
        // Only stores the index; the state itself changes when GoToLevel(7) runs.
        level7State.SetData(storyIndex);


    }

    public void TriggerInitLevel7()
    {
        level7State.Story2();
    }

    public void SwitchScene(int sceneID,System.Action complete)
    {
        if (MonoSingleton<UnitManager>.Instance.Player != null)
        {
            
            // OpenBag makes this same call when closing, so the scene change leaves movement
            // enabled.
            MonoSingleton<UnitManager>.Instance.Player.FixMoveSwitch(true);
        }

        initSceneComplete = false;
        // Reset so that the next B press after the switch opens the bag.
        bagOpened = false;
        MonoSingleton<UnitManager>.Instance.SaveScenePos(sceneID);
        StartCoroutine(LoadTransferScene(sceneID,complete));
    }

    #region 場景管理 --協程
    private IEnumerator LoadTransferScene(int sceneID,System.Action complete)
    {
        //Load transferScene
       
        yield return new WaitForEndOfFrame();
        
        // Taken after WaitForEndOfFrame because CaptureScreenshotAsTexture needs a fully rendered
        // frame. FadeToColor later uses it as a sprite.
        texture2D = ScreenCapture.CaptureScreenshotAsTexture();

        // Build index 3 is loaded and activated before the target scene is loaded.
        AsyncOperation transferSceneAsync = SceneManager.LoadSceneAsync(3);
        // While activation is held back, progress stops at 0.9, which is the value the loop waits
        // for.
        transferSceneAsync.allowSceneActivation = false;

        while (transferSceneAsync.progress < 0.9f)
        {
            yield return new WaitForEndOfFrame();
        }
        yield return new WaitForEndOfFrame();
        // Activating it lets FadeToColor find TransferImage. LoadScene and FadeToColor then run
        // side by side on this object.
        transferSceneAsync.allowSceneActivation = true;


        //Load Tagert scenes
        StartCoroutine(LoadScene(sceneID,complete));
       
        
        //Fade magic
        StartCoroutine(FadeToColor());
        
        
        
    }
    
    private IEnumerator LoadScene(int number,System.Action complete)
    {
       
        AsyncOperation targetSceneAsync = SceneManager.LoadSceneAsync(number);

        targetSceneAsync.allowSceneActivation = false;
        
        // Waits for both the target load and the fade, so the target scene appears only after
        // about a second of fading.
        while (targetSceneAsync.progress < 0.9f || initSceneComplete == false)
        {
            yield return new WaitForEndOfFrame();
        }
        
        yield return new WaitForEndOfFrame();
        targetSceneAsync.allowSceneActivation = true;
        
        yield return new WaitForEndOfFrame();

        // Runs after activation, so the PlayerUIPanel lookup searches the newly loaded scene.
        UpdateUI();

        complete?.Invoke();
  
    }
    private IEnumerator FadeToColor()
    {
        yield return new WaitForEndOfFrame();
        // Needs an object named TransferImage with an Image component; the screenshot becomes its
        // sprite.
        Image image = GameObject.Find("TransferImage").GetComponent<Image>();
        image.sprite = Sprite.Create(texture2D, new Rect(0, 0, texture2D.width, texture2D.height), Vector2.zero);
        Color color = image.color;
        float timer = 0;
        float duration = 1;


        while (timer < duration)
        {
            timer += Time.deltaTime;
            var lerpFacter = Mathf.Clamp01(timer / duration);
            // The image color tints the sprite, so the screenshot darkens to black. At timer 0.5
            // the factor is 0.5 and the tint is mid grey.
            color = Color.Lerp(Color.white, Color.black, lerpFacter);
            image.color = color;
            yield return null;
        }
        image.color = Color.black;

        // Releases the wait in LoadScene.
        initSceneComplete = true;
    }



    
    #endregion

    public void StartBattle()
    {
        MonoSingleton<UnitManager>.Instance.CreateBattlePlayer();
    }

    public void EndBattle(bool isWin,Enemy dieEnemy=null)
    {
        if (isWin)
        {
            Debug.Log("battle complete");
            // A win dereferences dieEnemy, so it must be the killed enemy. An Ant adds the Ant
            // weapon to the bag.
            if (dieEnemy.UnitData.UnitType == UnitType.Ant)
            {
                AddObjectToBag(BagWeaponType.Ant, BagMaterialType.None);
            }
            // Goes back to UnitManager.playerLastLevel and passes the enemy along, so that level 5
            // can record an Ant kill.
            GoToLevel(MonoSingleton<UnitManager>.Instance.playerLastLevel,dieEnemy);
        }
        else
        {
            Debug.Log("game over!");
            //gameover
            //exchange UI
            PlayerUIPanel playerUIPanel = GameObject.Find("PlayerUIPanel")?.GetComponent<PlayerUIPanel>();
            // Without a PlayerUIPanel, a loss only logs.
            if (playerUIPanel != null)
            {
                
                playerUIPanel.ShowDieImage();
            }
            
           
        }
    }

    public void PlayStory(Dictionary<int,LevelStoryData> levelStoryDataDic,int storyIndex)
    {
        // A missing index or a null Story does nothing.
        if (levelStoryDataDic.ContainsKey(storyIndex))
        {
            levelStoryDataDic[storyIndex].Story?.Invoke();
        }
    }

    public void UpdateUI()
    {
        //Bag
        int bagIndex = 0;
        // Knife maps to 2, Ant to 3, and any other weapon to 0.
        switch (CurrentWeapon)
        {
            case BagWeaponType.Knife:
                bagIndex = 2;
                break;
            case BagWeaponType.Ant:
                bagIndex = 3;
                break;
        }
        
        
        PlayerUIPanel playerUIPanel = GameObject.Find("PlayerUIPanel")?.GetComponent<PlayerUIPanel>();
        if (playerUIPanel != null)
        {


            playerUIPanel.UpdateImage(bagIndex,AriValue);
        }
        
    }

    /// <summary>
    /// True only after a successful open; SwitchScene resets it.
    /// </summary>
    private bool bagOpened = false;
    /// <summary>
    /// Toggles the bag. Opening locks movement (of a player, once there is one) and needs an object
    /// named BagPanel, else the bag stays closed; closing uses the BagSystem found when it was opened.
    /// </summary>
    public void OpenBag()
    {
        if (bagOpened == false)
        {
            MonoSingleton<UnitManager>.Instance.Player?.FixMoveSwitch(false);
            BagSystem = GameObject.Find("BagPanel")?.GetComponent<BagSystem>();
            // The flag becomes true only if a BagPanel with a BagSystem is found.
            if (BagSystem != null)
            {
                BagSystem.OpenBag();
                bagOpened = true;
            }
            
        }
        else
        {
            MonoSingleton<UnitManager>.Instance.Player.FixMoveSwitch(true);
            bagOpened = false;
            BagSystem.CloseBag();
        }
    }

    public void CheckBag(Vector2 vector2,BagWeapon bagWeapon)
    {
        // Uses the BagSystem found by an earlier successful OpenBag.
        BagSystem.CheckBag(vector2,bagWeapon);
    }

    public void AddObjectToBag(BagWeaponType bagWeaponType, BagMaterialType bagMaterialType)
    {
        // None values are skipped. Each call appends, so the lists can hold duplicates.
        if (bagWeaponType != BagWeaponType.None)
        {
            BagWeaponList.Add(bagWeaponType);
        }

        if (bagMaterialType != BagMaterialType.None)
        {
            BagMaterialList.Add(bagMaterialType);
        }
    }
    #endregion
}
