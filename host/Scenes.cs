using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part that its scene and prefab files would: the layer names, the Splash,
/// Menu and Main scenes and the prefabs in Resources, built from the game's classes with the
/// field values an inspector would hold. Art and sound are blank placeholders.
/// </summary>
public static class Scenes
{
    /// <summary>A fresh start of the game: everything registered anew, then Splash loaded.</summary>
    public static void Start()
    {
        if (System.Environment.GetEnvironmentVariable("DANMU_SERVER") == null)
        {
            System.Environment.SetEnvironmentVariable("DANMU_SERVER", "http://127.0.0.1:8642/");
        }
        Engine.Reset();
        LayerMask.names[0] = "Default";
        LayerMask.names[5] = "UI";
        LayerMask.names[8] = "Player";
        LayerMask.names[9] = "Ground";
        LayerMask.names[10] = "Danger";
        RegisterPrefabs();
        Engine.RegisterScene("Splash", SplashScene);
        Engine.RegisterScene("Menu", MenuScene);
        Engine.RegisterScene("Main", MainScene);
        UnityEngine.SceneManagement.SceneManager.LoadScene("Splash");
        Engine.Frame();
    }

    static void RegisterPrefabs()
    {
        Engine.RegisterPrefab("Player", () =>
        {
            var player = Make("Player", null, 0, 0, LayerMask.NameToLayer("Player"));
            player.AddComponent<Player>();
            player.AddComponent<Controller2D>().collisionMask = 1 << LayerMask.NameToLayer("Ground");
            player.AddComponent<BoxCollider2D>().size = new Vector2(.8f, .8f);
            Make("Sprite", player.transform).AddComponent<SpriteRenderer>();
            Make("Particles", player.transform).AddComponent<ParticleSystem>();
            return player;
        });
        Engine.RegisterPrefab("Rip", () =>
        {
            var rip = Make("Rip");
            rip.AddComponent<Rigidbody2D>();
            rip.AddComponent<SpriteRenderer>();
            return rip;
        });
        Engine.RegisterPrefab("Bricks/Bricks", () =>
        {
            // One row of 1 x 1 bricks across the screen's width (about 5.6 units).
            var bricks = Make("Bricks");
            bricks.AddComponent<Bricks>();
            for (int i = 0; i < 6; i++)
            {
                var brick = Make("Brick" + i, bricks.transform, i - 2.5f, 0, LayerMask.NameToLayer("Ground"));
                brick.AddComponent<SpriteRenderer>();
                brick.AddComponent<BoxCollider2D>();
            }
            return bricks;
        });
        Engine.RegisterPrefab("MoveText/MoveText", () =>
        {
            var text = Make("MoveText", null, 0, 0, LayerMask.NameToLayer("Danger"));
            text.AddComponent<TextMesh>();
            text.AddComponent<MoveText>();
            text.AddComponent<BoxCollider2D>();
            return text;
        });
        foreach (var clip in new[] { "SoundFX/Coin2", "SoundFX/Jump", "SoundFX/Die3", "SoundFX/UIScore", "SoundFX/Respown", "Piano/Do", "Piano/Re", "Piano/Mi" })
        {
            Engine.RegisterResource(clip, new AudioClip(clip.Substring(clip.IndexOf('/') + 1)));
        }
    }

    static void SplashScene()
    {
        Make("Splash").AddComponent<Splash>();
        Make("AdManager").AddComponent<AdManager>();
    }

    static void MenuScene()
    {
        Camera();
        var canvas = Make("Canvas").transform;
        var msg = Label("Msg", canvas, "体力不足");
        msg.gameObject.SetActive(false);
        Make("UI_Manager").AddComponent<UI_Manager>().Msg = msg;
        Button("StartButton", canvas, "开始游戏");
        Make("Energy", canvas, -2, 4);
        Make("StartEnergy", canvas, 0, -1);
        Label("EnergyText", canvas, "");
        Label("LifeText", canvas, "");
        Button("GetEnergyAds", canvas, "").AddComponent<UI_GetEnergyAds>().dataName = UI_GetEnergyAds.DataName.Energy;
        Button("GetLifeAds", canvas, "").AddComponent<UI_GetEnergyAds>().dataName = UI_GetEnergyAds.DataName.Life;
        Label("HighestScore", canvas, "").gameObject.AddComponent<HighestScore>();
        Button("UpdateDanmu", canvas, "").AddComponent<UpdateDanmu>();
        Make("Danmu").AddComponent<Danmu>();
        var panel = Make("DanmuPanel", canvas).AddComponent<DanmuPanel>();
        panel.Arrows = new GameObject[3];
        panel.Buttons = new Button[3];
        for (int i = 0; i < 3; i++)
        {
            var choice = (DanmuChoose)i;
            var button = Button(choice.ToString(), panel.transform, new[] { "默认弹幕", "公共弹幕", "自定义弹幕" }[i]);
            button.AddComponent<DanmuButton>().danmuChoose = choice;
            panel.Buttons[i] = button.GetComponent<Button>();
            panel.Arrows[i] = Label("Arrow" + (i + 1), panel.transform, "◀").gameObject;
        }
        Make("PlayBanner").AddComponent<PlayBanner>();
    }

    static void MainScene()
    {
        var camera = Camera();
        var follow = camera.AddComponent<CameraFollow>();
        follow.B1 = Make("B1", camera.transform, 0, -1).transform;
        follow.B2 = Make("B2", camera.transform, 0, 2).transform;
        Make("Palette").AddComponent<Palette>().UseRandomBGColor = true;
        Make("SoundManager").AddComponent<SoundManager>();
        var canvas = Make("Canvas").transform;
        var manager = Make("Manager").AddComponent<Manager>();
        manager.Buttons = Make("Buttons", canvas);
        foreach (var (name, arrow) in new[] { ("ButtonLeft", "←"), ("ButtonRight", "→"), ("ButtonUp", "↑") })
        {
            Button(name, manager.Buttons.transform, arrow).AddComponent<PlayerTouchInput>();
        }
        manager.ContinueUI = Make("ContinueUI", canvas);
        manager.ReliveByCoinUI = Make("ReliveByCoinUI", manager.ContinueUI.transform);
        Button("ReliveByCoin", manager.ReliveByCoinUI.transform, "复活币复活").AddComponent<ContinueUI_ReliveByCoin>();
        manager.NoLifeCoinUI = Make("NoLifeCoinUI", manager.ContinueUI.transform);
        Button("ReliveByAds", manager.NoLifeCoinUI.transform, "看广告复活").AddComponent<ContinueUI_ReliveByAds>();
        Button("GiveUp", manager.ContinueUI.transform, "放弃").AddComponent<ContinueUI_GiveUp>();
        manager.ContinueUI.SetActive(false);
        manager.ScoreUI = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            manager.ScoreUI[i] = Make("ScoreUI" + (i + 1), canvas);
            Label("ScoreUI" + (i + 1) + "Text", manager.ScoreUI[i].transform, "");
            manager.ScoreUI[i].SetActive(false);
        }
        manager.RestartButton = Button("RestartButton", manager.ScoreUI[2].transform, "重新开始");
        manager.RestartButton.AddComponent<RestartButton>();
        Label("ScoreText", canvas, "0");
        Make("MapGenerator").AddComponent<MapGenerator>();
        Make("TextGenerator").AddComponent<TextGenerator>();
        Object.Instantiate(Resources.Load<GameObject>("Player")).name = "Player";
        for (int y = 3; y <= 27; y += 3)
        {
            var bricks = Object.Instantiate(Resources.Load<Bricks>("Bricks/Bricks"));
            bricks.autoGenBricks = true;
            bricks.transform.position = Vector3.down * y;
        }
    }

    static GameObject Camera()
    {
        var camera = Make("Main Camera");
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        return camera;
    }

    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, int layer = 0)
    {
        var g = new GameObject(name) { layer = layer };
        g.transform.SetParent(parent);
        g.transform.localPosition = new Vector3(x, y, 0);
        return g;
    }

    static Text Label(string name, Transform parent, string text)
    {
        var label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>A button with its label in a child Text named after it.</summary>
    static GameObject Button(string name, Transform parent, string label)
    {
        var button = Make(name, parent);
        button.AddComponent<Button>();
        Label(name + "Text", button.transform, label);
        return button;
    }
}
