/*
 * Creates and tracks the player and enemy units for exploration and battle, and remembers where
 * the player stood in each scene. Init must run before CreatePlayer, CreateBattlePlayer or
 * CreateEnemy, because it loads the player template for the current weapon and fills the enemy
 * template table. SaveScenePos handles scene changes: it stores the player's position under the
 * level being left and switches the current level id, which GetCurrentScenePos then uses to place
 * a new player. Each created unit gets a clone of its data, so units do not share one UnitData
 * instance.
 */
using System.Collections.Generic;
using Unity.VisualScripting;
using UnityEngine;

public class UnitManager : CommonFramework.Runtime.MonoSingleton<UnitManager>
{
    private Dictionary<UnitType, Enemy> enemyDic;
    private Player playerTemplate;
    public Player Player;
    public List<Unit> DieEnemyList;
    public List<Unit> RuntimeEnemyList;
    public Enemy BattleEnemy;
    private UnitData BattlePlayerData;
    private UnitData BattleEnemyData;

    private GameObject enemyGo;
    public Dictionary<int, Vector3> PlayerSavePosition;
    public int playerCurrentLevel;
    public int playerLastLevel;

    void Start()
    {
    }

    void Update()
    {
    }

    public void Init()
    {
        LoadPlayer();

        enemyDic = new Dictionary<UnitType, Enemy>();
        var enemyAnt = Resources.Load("Ant").GetComponent<Enemy>();
        enemyDic[UnitType.Ant] = enemyAnt;

        RuntimeEnemyList = new List<Unit>();
        DieEnemyList = new List<Unit>();
    }

    /// <summary>
    /// Seeds spawn positions for scene ids 0 to 7; GetCurrentScenePos and GetLastScenePos throw
    /// KeyNotFoundException for any id without an entry unless SaveScenePos has added one.
    /// </summary>
    public UnitManager()
    {
        var dic = new Dictionary<int, Vector3>();
        dic.Add(0, new Vector3(0, 0, 0));
        dic.Add(1, new Vector3(-0.4f, 1, 0));
        dic.Add(2, new Vector3(0, 0, 0));
        dic.Add(3, new Vector3(0, 0, 0));
        dic.Add(4, new Vector3(0.08f, 0.1f, 0.01f));
        dic.Add(5, new Vector3(-0.4f, 1, 0));
        dic.Add(6, new Vector3(-0.8391584f, 0.05f, -0.4435601f));
        dic.Add(7, new Vector3(-0.01231841f, 0.05f, -1.683287f));
        PlayerSavePosition = dic;
    }

    /// <summary>
    /// Example: with current level 1 and the player at (2,0,3), SaveScenePos(4) stores (2,0,3)
    /// under 1, sets the last level to 1 and the current level to 4, so GetCurrentScenePos returns
    /// (0.08,0.1,0.01). With no player, only the current level changes.
    /// </summary>
    public void SaveScenePos(int sceneID)
    {
        if (Player != null)
        {
            PlayerSavePosition[playerCurrentLevel] = Player.transform.position;
            playerLastLevel = playerCurrentLevel;
        }
        playerCurrentLevel = sceneID;
    }

    public Vector3 GetCurrentScenePos()
    {
        return PlayerSavePosition[playerCurrentLevel];
    }

    public Vector3 GetLastScenePos()
    {
        return PlayerSavePosition[playerLastLevel];
    }

    private void LoadPlayer()
    {
        // With weapon None no case matches, and playerTemplate keeps its earlier value.
        switch (TheGameManager.Instance.CurrentWeapon)
        {
            case BagWeaponType.Knife:
                playerTemplate = Resources.Load("KnifePlayer").GetComponent<Player>();
                break;
            case BagWeaponType.Ant:
                playerTemplate = Resources.Load("AntPlayer").GetComponent<Player>();
                break;
        }
    }

    public void CreateEnemy(UnitType unitType, Vector3 position)
    {
        switch (unitType)
        {
            case UnitType.Ant:
                var enemyTemplate = enemyDic[UnitType.Ant];
                var go = GameObject.Instantiate(enemyTemplate.gameObject);
                go.transform.position = position;
                // Made kinematic, so physics does not move the spawned ant.
                go.GetComponent<Rigidbody>().isKinematic = true;
                var enemy = go.GetComponent<Enemy>();
                enemy.UnitData = UnitDataLibrary.EnemyData[unitType].Clone();
                enemy.EnemyBattleAI = new AntBattleAI(enemy);
                enemy.EnemyBattleAI.Init();
                RuntimeEnemyList.Add(enemy);
                enemy.Init();
                break;
        }
    }

    public void ReInitPlayer()
    {
        // The position is read before Destroy so the new player spawns where the old one stood.
        var position = Player.transform.position;
        Destroy(Player.gameObject);

        switch (TheGameManager.Instance.CurrentWeapon)
        {
            case BagWeaponType.Knife:
                playerTemplate = Resources.Load("KnifePlayer").GetComponent<Player>();
                break;
            case BagWeaponType.Ant:
                playerTemplate = Resources.Load("AntPlayer").GetComponent<Player>();
                break;
        }
        var go = GameObject.Instantiate(playerTemplate.gameObject);
        go.transform.position = position;
        var player = go.GetComponent<Player>();
        player.UnitData = UnitDataLibrary.PlayerData.Clone();
        Player = player;
        player.Init();
    }

    public void CreatePlayer()
    {
        var go = GameObject.Instantiate(playerTemplate.gameObject);
        go.transform.position = GetCurrentScenePos();
        var player = go.GetComponent<Player>();
        player.UnitData = UnitDataLibrary.PlayerData.Clone();
        Player = player;
        player.Init();
    }

    public void CreateBattlePlayer(UnitData unitData = null)
    {
        // The library data is the default and a passed unitData replaces it; the player then gets
        // a further clone, so BattlePlayerData stays a separate copy.
        BattlePlayerData = UnitDataLibrary.PlayerData.Clone();
        if (unitData != null)
        {
            BattlePlayerData = unitData.Clone();
        }

        // Requires a scene object named PlayerRoot, which sets the battle spawn point.
        var transform = GameObject.Find("PlayerRoot").transform;
        var go = GameObject.Instantiate(playerTemplate.gameObject);
        go.transform.position = transform.position;
        go.transform.rotation = Quaternion.identity;
        var player = go.GetComponent<Player>();
        player.UnitData = BattlePlayerData.Clone();
        Player = player;
        Player.StartBattle();
    }

    public void CreateBattleEnemy(UnitData unitData)
    {
        var transform = GameObject.Find("EnemyRoot").transform;
        // Only Ant builds a new enemy; StartBattle below runs on whatever BattleEnemy holds, so
        // for other types that is the enemy from an earlier call.
        if (unitData.UnitType == UnitType.Ant)
        {
            enemyGo = Resources.Load("Ant").GameObject();
            var go = GameObject.Instantiate(enemyGo);
            go.transform.position = transform.position;
            go.transform.rotation = Quaternion.identity;
            var enemy = go.GetComponent<Enemy>();
            enemy.UnitData = unitData.Clone();
            enemy.EnemyBattleAI = new AntBattleAI(enemy);
            enemy.EnemyBattleAI.SetOwner(enemy);
            enemy.EnemyBattleAI.Init();
            BattleEnemy = enemy;
        }

        BattleEnemy.StartBattle();
    }
}
