using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's assets: the prefabs and placeholder art that the scripts load by name, and for each
/// scene number the objects that the scripts find by name or are handed.
/// </summary>
public static class GameAssets
{
    public static void Register()
    {
        Resources.Add("KnifePlayer", Fighter("KnifePlayer", AddPlayer, 0.3f));
        Resources.Add("AntPlayer", Fighter("AntPlayer", AddPlayer, 0.3f));
        Resources.Add("Ant", Fighter("Ant", AddEnemy, -0.3f));
        Resources.Add("KnifeWeapon", Weapon("KnifeWeapon", BagWeaponType.Knife));
        Resources.Add("AntWeapon", Weapon("AntWeapon", BagWeaponType.Ant));
        var neighbour = Spot("NPCDiaLog1", "DiaLog", new Vector3(0.49f, 0.1f, -1.68f));
        neighbour.AddComponent<DiaLogHandle>().DiaLogHandleNumber = 5;
        neighbour.AddComponent<SpriteRenderer>();
        Resources.Add("Log/NPCDiaLog1", neighbour);
        foreach (var music in new[] { "Normal", "Battle" })
        {
            var go = new GameObject(music);
            go.AddComponent<AudioSource>();
            Resources.Add("Audio/" + music, go);
        }
        foreach (var art in new[] { "UI/W2", "UI/W3", "UI/A0", "KnifePlayerUI", "AntPlayerUI", "Log/tonyLog", "Log/AntWeapon", "Log/GirlDieLog", "Log/gilesLog" })
        {
            var sprite = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
            sprite.name = art;
            Resources.Add(art, sprite);
        }

        Engine.RegisterScene(0, StartScreen);
        Engine.RegisterScene(1, () => Level(() => Door(5, new Vector3(-0.4f, 0.1f, 0.5f))));
        Engine.RegisterScene(2, () => Level(
            () => Make("PlayerRoot", null, new Vector3(-0.75f, 0.1f, 0)),
            () => Make("EnemyRoot", null, new Vector3(0.75f, 0.1f, 0))));
        Engine.RegisterScene(3, () => Make("TransferImage").AddComponent<Image>());
        Engine.RegisterScene(4, () => Level(() => Door(6, new Vector3(0.08f, 0.1f, 0.51f)), () => PhotoFrame()));
        Engine.RegisterScene(5, () => Level(() => Door(4, new Vector3(-0.4f, 0.1f, 0.5f))));
        Engine.RegisterScene(6, () => Level(
            () => Door(7, new Vector3(-0.84f, 0.1f, 0.06f)),
            () => Spot("DiaLogSpot", "DiaLog", new Vector3(-0.34f, 0.1f, -0.44f)).AddComponent<DiaLogHandle>().DiaLogHandleNumber = 7));
        Engine.RegisterScene(7, () => Level());
    }

    private static GameObject Make(string name, Transform parent = null, Vector3 position = default)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent);
        go.transform.position = position;
        return go;
    }

    private static T Ui<T>(string name, Transform parent, float x = 0, float y = 0, bool shown = true) where T : Component
    {
        var go = Make(name, parent, new Vector3(x, y, 0));
        go.AddComponent<RectTransform>();
        go.SetActive(shown);
        return go.AddComponent<T>();
    }

    private static GameObject Box(GameObject go, Vector3 size, bool trigger, string tag)
    {
        var box = go.AddComponent<Collider>();
        box.size = size;
        box.isTrigger = trigger;
        go.tag = tag;
        return go;
    }

    private static GameObject Spot(string name, string tag, Vector3 position) =>
        Box(Make(name, null, position), new Vector3(0.3f, 0.3f, 0.3f), true, tag);

    private static GameObject Door(int number, Vector3 position)
    {
        var door = Spot("Door" + number, "Door", position);
        door.AddComponent<DoorHandle>().DoorNumber = number;
        return door;
    }

    private static GameObject PhotoFrame()
    {
        var frame = Spot("PhotoFrame", "PhotoFrame", new Vector3(0.58f, 0.1f, 0.01f));
        var handle = frame.AddComponent<PhotoFrameHandle>();
        handle.Photo = Make("Photo", frame.transform, frame.transform.position).AddComponent<SpriteRenderer>();
        handle.BigPhoto = Make("BigPhoto", frame.transform, frame.transform.position).AddComponent<SpriteRenderer>();
        handle.BigPhoto.transform.localScale = new Vector3(2, 2, 1);
        handle.BigPhoto.gameObject.SetActive(false);
        return frame;
    }

    /// <summary>A unit: body, move parts and a hit box in front (+x) or behind (-x).</summary>
    private static GameObject Fighter(string name, Func<GameObject, Unit> script, float front)
    {
        var go = Box(Make(name), new Vector3(0.2f, 0.2f, 0.2f), false, "Untagged");
        go.AddComponent<Rigidbody>();
        var unit = script(go);
        unit.UnitAnimator = go.AddComponent<Animator>();
        go.AddComponent<SpriteRenderer>();
        unit.AttackHitBox = Box(Make("AttackHitBox", go.transform, new Vector3(front, 0, 0)), new Vector3(0.5f, 0.2f, 0.4f), true, "HitBox");
        return go;
    }

    private static Unit AddPlayer(GameObject go)
    {
        go.AddComponent<CameraServices>();
        return go.AddComponent<Player>();
    }

    private static Unit AddEnemy(GameObject go)
    {
        go.tag = "Enemy";
        return go.AddComponent<Enemy>();
    }

    private static GameObject Weapon(string name, BagWeaponType type)
    {
        var weapon = Ui<BagWeapon>(name, null);
        weapon.BagWeaponType = type;
        weapon.IsActive = true;
        weapon.gameObject.AddComponent<Image>();
        return weapon.gameObject;
    }

    private static void StartScreen()
    {
        Camera();
        var panel = Make("StartGamePanel").AddComponent<StartGamePanel>();
        panel.StartButton = Ui<Button>("StartButton", panel.transform, 0, 50);
        panel.SettingButton = Ui<Button>("SettingButton", panel.transform, 0, 0);
        panel.ExitButton = Ui<Button>("ExitButton", panel.transform, 0, -50);
    }

    private static void Camera()
    {
        var camera = Make("Main Camera", null, new Vector3(0, 0, -5));
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
    }

    /// <summary>What every level and the battle scene hold: camera, ground and the level UI.</summary>
    private static void Level(params Action[] extras)
    {
        Camera();
        Box(Make("Ground"), new Vector3(20, 1, 20), false, "Ground").GetComponent<Collider>().center = new Vector3(0, -0.5f, 0);

        var canvas = Make("Canvas");
        canvas.AddComponent<RectTransform>();
        var hud = Ui<PlayerUIPanel>("PlayerUIPanel", canvas.transform, -300, -250);
        hud.WeaponImage = Ui<Image>("WeaponImage", hud.transform, -300, -250);
        hud.WeaponValueImage = Ui<Image>("WeaponValueImage", hud.transform, -300, -250);
        hud.AirImage = Ui<Image>("AirImage", hud.transform, -250, -250);
        hud.AirValueImage = Ui<Image>("AirValueImage", hud.transform, -250, -250);
        hud.DieImage = Ui<Image>("DieImage", hud.transform, 0, 0, false);
        hud.button = Ui<Button>("DieButton", hud.DieImage.transform, 0, -50);

        var bag = Ui<BagSystem>("BagPanel", canvas.transform);
        var root = Ui<Image>("RootImage", bag.transform, 0, 0, false).transform;
        bag.RootImage = root.gameObject;
        bag.MaterialsImage = Ui<Image>("MaterialsImage", root, 0, -200).gameObject;
        bag.WeaponsImage = Ui<Image>("WeaponsImage", root, 0, -100).gameObject;
        bag.CurrentWeaponImage = Ui<Image>("CurrentWeaponImage", root, 200, 100).GetComponent<RectTransform>();
        bag.PlayerImage = Ui<Image>("PlayerImage", root, -200, 100);
        bag.Button = Ui<Button>("BagButton", root, 300, 250);

        var dialog = Ui<DialogSystem>("DialogSystem", canvas.transform, 0, -200);
        dialog.BackImage = Ui<Image>("BackImage", dialog.transform, 0, -200, false);
        dialog.Text = Ui<TMP_Text>("Text", dialog.transform, 0, -200, false);
        dialog.LopPoint1 = Ui<Image>("LopPoint1", dialog.transform, -300, -150, false);
        dialog.LopPoint2 = Ui<Image>("LopPoint2", dialog.transform, 300, -150, false);
        dialog.LopPoint3 = Ui<Image>("LopPoint3", dialog.transform, 0, -150, false);

        var ui = Make("UIManager").AddComponent<UIManager>();
        ui.Canvas = canvas;
        ui.InputF = Ui<Image>("InputF", canvas.transform, 0, 0, false).gameObject;
        foreach (var extra in extras) extra();
    }
}
