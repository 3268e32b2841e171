// The game's scenes, built in code as the engine would load them: build index 0 is home, 1-15 are
// mode 1's levels (every fifth a bonus level) and 16 is mode 2's. Icons and textures are blank placeholders.
using System;
using System.Linq;
using System.Reflection;
using Assets.Scripts.Commom;
using Cinemachine;
using PathCreation;
using PathCreation.Examples;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

/// <summary>
/// Each builder creates fresh objects through Node and Add. Public fields are set directly, private
/// serialized ones through Set, and buttons are made through Click. Only the mixer and the skins
/// are shared between builds.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// One mixer serves every SoundManager that Sounds builds, at home and in every level.
    /// </summary>
    static readonly AudioMixer mixer = new AudioMixer();

    /// <summary>
    /// Each tuple gives a name, a colour and isPreUnlocked, so Red and Blue start unlocked, and the
    /// colour goes to the material's "_ColorHigh". Levels reuse these same objects: skins[0] (Red)
    /// for the player and skins[2] (Green) for the enemy.
    /// </summary>
    static readonly CharacterInfo[] skins = new[] {
        ("Red", new Color(1, 0, 0), true), ("Blue", new Color(0, 0, 1), true), ("Green", new Color(0, 1, 0), false), ("Gold", new Color(1, .8f, 0), false)
    }.Select(s => {
        Material material = new Material();
        material.SetColor("_ColorHigh", s.Item2);
        return new CharacterInfo { name = s.Item1, icon = new Sprite { name = s.Item1 + " icon" }, skinMaterial = material, isPreUnlocked = s.Item3 };
    }).ToArray();

    /// <summary>
    /// Clears the list first, so a second call replaces it instead of growing it. Home lands at
    /// index 0, and the loop adds 16 builders for indices 1 to 16.
    /// </summary>
    public static void Register()
    {
        EngineHost.scenes.Clear();
        EngineHost.scenes.Add(Home);
        for (int i = 1; i <= 16; i++) {
            // Each pass gets its own copy, so each lambda keeps its own number; capturing i would
            // give every level 17, its value after the loop.
            int index = i;
            EngineHost.scenes.Add(() => Level(index));
        }
        // Stored under "Skins", the name that CharacterSkin.Init passes to Resources.LoadAll.
        EngineHost.resources["Skins"] = skins;
    }

    static void Home()
    {
        // With a null parent the sound manager is a root object.
        Sounds("home music", null);
        Add<AndroidUtil>("androidReceiverObj");
        Add<LevelLoader>("LevelLoader");
        Transform canvas = Node("Canvas");
        Text coins = Add<Text>("Coins", canvas);
        coins.gameObject.AddComponent<UICoinsDisplay>().coinsText = coins;
        Click<Menu>("BuyGold", canvas, menu => menu.BuyGold());
        Click<Menu>("BuyNoAds", canvas, menu => menu.BuyNoAds());

        UIProgressBar bar = Add<UIProgressBar>("ProgressBar", canvas);
        bar.fillImage = Add<Image>("ProgressFill", canvas);
        bar.currentLevelText = Add<Text>("Level", canvas);
        bar.nextLevelText = Add<Text>("NextLevel", canvas);

        Transform settings = Node("Settings", canvas);
        Click<MusicState>("Music", settings, toggle => toggle.ClickBgm());
        Click<SoundState>("Sound", settings, toggle => toggle.ClickSounds());
        Click<VibrateState>("Vibrate", settings, toggle => toggle.ClickVibrate());

        CharacterSkin character = Add<CharacterSkin>("Character");
        // skinRenderer is a private serialized field, so it is filled through Set instead of plain
        // assignment.
        Set(character, "skinRenderer", character.gameObject.AddComponent<Renderer>());
        SkinShopManager shop = Add<SkinShopManager>("SkinShop", canvas);
        shop.gameObject.AddComponent<Animator>();
        shop.gameObject.AddComponent<AudioSource>();
        shop.swipe = Clip("swipe");
        shop.characterGlow = new[] { Add<SpriteRenderer>("Glow") };
        // Three slots, in left, centre and right order. Each slot's private icon is set through
        // Set, which returns the holder for the array.
        Set(shop, "skinHolders", new[] { "SkinLeft", "SkinCenter", "SkinRight" }.Select(name => {
            UISkinHolder holder = Add<UISkinHolder>(name, canvas);
            return Set(holder, "icon", holder.gameObject.AddComponent<Image>());
        }).ToArray());
        // Click<Image> reuses the Image that Click itself added, so the lambda ignores its
        // argument and calls the shop captured here: -1 goes back one skin, 1 goes forward.
        Click<Image>("PrevSkin", canvas, _ => shop.ChangeSkin(-1));
        Click<Image>("NextSkin", canvas, _ => shop.ChangeSkin(1));

        HomeUI home = Add<HomeUI>("HomeUI", canvas);
        home.coinCount = coins;
        home.playerName = Add<Text>("PlayerName", canvas).gameObject;
        home.playerName.GetComponent<Text>().text = "Player";
        home.coinUpPanel = Node("CoinPanel", canvas).gameObject;
        home.coinUpPanel.SetActive(false);
        Click<Image>("WatchAd", home.coinUpPanel.transform, _ => home.AddCoinsEvent());
        Click<Image>("Close", home.coinUpPanel.transform, _ => home.Close());
        Click<Image>("AddCoins", canvas, _ => home.AddBtn());
        home.UnLockModeADBtn = Click<Image>("UnlockMode2", canvas, _ => home.UnLockMode()).GetComponent<Button>();
        home.Mode2Btn = Click<UILoaderButton>("Mode2", canvas, loader => loader.LoadGame(2)).GetComponent<Button>();
        Click<UILoaderButton>("Mode1", canvas, loader => loader.LoadGame(1));
        for (int i = 1; i <= 3; i++) {
            int id = i;
            // Passes a build index straight to LoadLevel, so Level1 to Level3 open indices 1 to 3,
            // the first levels of mode 1.
            Click<UILoaderButton>("Level" + id, canvas, loader => loader.LoadLevel(id));
        }
    }

    /// <summary>
    /// Builds indices 1 to 16. For example, index 10 is a bonus level, while index 16 (16 % 5 is 1)
    /// is a race.
    /// </summary>
    static void Level(int index)
    {
        bool bonus = index % 5 == 0 && index <= 15;
        Transform prefabs = Node("Prefabs");
        // The template parent is switched off, so the prefabs under it stay inactive in the
        // hierarchy.
        prefabs.gameObject.SetActive(false);
        Camera camera = Add<Camera>("Main Camera");
        camera.gameObject.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 10, -10);

        // A race gets lanes 0, 1 and 2 at x -3, 0 and 3; a bonus level gets only lane 1, at x 0.
        for (int lane = bonus ? 1 : 0; lane < (bonus ? 2 : 3); lane++) {
            Path("Lane" + lane, 3 * lane - 3);
        }
        PathCreator eventPath = Path("Event Path", 0);
        PathEvents pathEvents = Add<PathEvents>("Path Events");
        EventTrigger eventTrigger = Add<EventTrigger>("EventTrigger", prefabs);
        Box(eventTrigger, new Vector3(12, 4, 1), true);
        // Set needs exact names and silently skips any name that matches no field, so these
        // strings must be the fields' own names as spelled.
        Set(pathEvents, "path", eventPath, "evenTriggerPrefab", eventTrigger.gameObject);
        // The camera changes at 25, 55 and 85 along the path, which is 100 long; the Finish at z
        // 90 comes after the last change.
        pathEvents.pathEvents = new[] { (25f, CameraController.CameraAngle.Side), (55f, CameraController.CameraAngle.Top), (85f, CameraController.CameraAngle.Win) }
            .Select(e => new PathEvents.PathEvent { distance = e.Item1, cameraAngle = e.Item2 }).ToArray();
        // The editor's part: the first validate creates the triggers, the second places them.
        EngineHost.Validate(pathEvents);
        EngineHost.Validate(pathEvents);
        Box(Add<Finish>("Finish"), new Vector3(12, 4, 1), true).transform.position = new Vector3(0, 0, 90);

        if (bonus) {
            Add<CinemachineTargetGroup>("TargetGroup");
            for (int i = 1; i <= 5; i++) {
                Transform bonusCharacter = Node("Bonus" + i);
                bonusCharacter.gameObject.tag = "Bonus";
                // Five bonus characters at z 15, 30, 45, 60 and 75. Each is tagged "Bonus" and has
                // a trigger box, which is what the bonus player's OnTriggerEnter checks for.
                bonusCharacter.position = new Vector3(0, 0, 15 * i);
                Box(bonusCharacter, Vector3.one, true);
            }
        }
        CameraController cameras = Add<CameraController>("Cameras");
        Set(cameras, "cameras", new[] { "Back", "Side", "Top", "Win" }.Select(name => Add<CinemachineVirtualCamera>(name)).ToArray());

        Rotating rotating = Add<Rotating>("Rotator");
        Set(rotating, "rotatingPart", Add<Rigidbody>("Blade", rotating.transform));
        Spikes spikes = Add<Spikes>("Spikes");
        spikes.gameObject.AddComponent<Animator>();
        AnimationTime hammer = Add<AnimationTime>("Hammer");
        Add<Animator>("Arm", hammer.transform);
        hammer.randomTime = true;
        foreach (MonoBehaviour obstacle in new MonoBehaviour[] { rotating, spikes, hammer }) {
            // Each obstacle gets an Obstacle component whose list holds only that obstacle's own
            // behaviour.
            obstacle.gameObject.AddComponent<Obstacle>().monoBehaviours = new[] { obstacle };
        }

        GameManager gameManager = Add<GameManager>("GameManager");
        gameManager.levelType = bonus ? GameManager.LevelType.Bonus : GameManager.LevelType.Race;
        // Name and value pairs for Set. The player runs at 12 and the enemy at 10. The bonus
        // player reuses the player's tag, speed and skin. The level's sound manager is built under
        // the inactive prefabs.
        Set(gameManager, "playerPrefab", Racer<CharacterController>("Player", "Player", 12, skins[0], prefabs), "enemyPrefab", Racer<CharacterController>("Enemy", "Enemy", 10, skins[2], prefabs),
            "playerBonusPrefab", Racer<BonusCharacterController>("BonusPlayer", "Player", 12, skins[0], prefabs), "soundManager", Sounds("level music", prefabs),
            "adObject", Add<AndroidUtil>("AndroidUtil", prefabs));

        CountDown countDown = Add<CountDown>("Countdown");
        countDown.clips = new[] { "three", "two", "one", "go" }.Select(Clip).ToArray();
        Animator countDownAnimator = countDown.gameObject.AddComponent<Animator>();
        // Events at 0, 1, 2 and 3 seconds are named Three, Two, One and Go; Play starts the clip
        // at time 0 while the level is built.
        countDownAnimator.clips["Countdown"] = new AnimationClip { events = new[] { (0f, "Three"), (1f, "Two"), (2f, "One"), (3f, "Go") } };
        countDownAnimator.Play("Countdown", 0, 0);

        UIManager ui = Add<UIManager>("UI");
        GameObject tracker = new GameObject("Tracker");
        tracker.AddComponent<RectTransform>().SetParent(prefabs);
        Set(tracker.AddComponent<Tracker>(), "image", tracker.AddComponent<Image>());
        Animator gameOver = Add<Animator>("GameOver");
        Transform panel = Node("Panel", gameOver.transform);
        panel.gameObject.SetActive(false);
        // The panel starts inactive and is tied to the "Open" clip through activates.
        gameOver.clips["Open"] = new AnimationClip { activates = panel.gameObject };
        Set(ui, "HUDPanel", Node("HUD").gameObject, "trackerPrefab", tracker, "gameOverAnim", gameOver,
            "bonusCoins", Add<Text>("BonusCoins", panel), "finished", Add<Text>("Collected", panel), "playerLevel", Add<Text>("PlayerLevel", panel));
        Click<UILoaderButton>("Home", panel, loader => loader.LoadLevel(0)).gameObject.AddComponent<anim_Popup>();
        ui.restartButton = Click<UILoaderButton>("Restart", panel, loader => loader.LoadLevel(index)).gameObject;
        // Mode 2 is chosen only for indices above 15, so Next on index 16 stays in mode 2 and
        // levels 1 to 15 lead to mode 1.
        ui.nextLevelButton = Click<UILoaderButton>("Next", panel, loader => loader.LoadGame(index > 15 ? 2 : 1)).gameObject;
        ui.nextLevelButton.AddComponent<BtnAnim>();
        // Bonus levels have no leaderboard; a race gets three place slots and a row template under
        // the prefabs.
        if (!bonus) {
            UILeaderBoard board = Add<UILeaderBoard>("LeaderBoard", panel);
            board.infoPlaces = new[] { Node("Place1", panel), Node("Place2", panel), Node("Place3", panel) };
            board.leaderInfoPrefab = LeaderInfo(prefabs);
        }

        WaterEffect water = Add<WaterEffect>("Water");
        water.frames = Enumerable.Range(0, 4).Select(i => new Texture2D { name = "water" + i }).ToArray();
        water.gameObject.AddComponent<Projector>().material = new Material();
        water.gameObject.AddComponent<WaterMove>();
        water.gameObject.AddComponent<LPWWaterChunk>();
        Add<Billboard>("Sign").transform.position = new Vector3(8, 2, 50);

        GeneratePathExample generator = Add<GeneratePathExample>("Generator");
        generator.gameObject.AddComponent<TrailRenderer>();
        generator.waypoints = new[] { new Vector3(-20, 0, 10), new Vector3(-30, 0, 40), new Vector3(-10, 0, 60) }.Select(p => {
            Transform waypoint = Node("Waypoint");
            waypoint.position = p;
            return waypoint;
        }).ToArray();
        Add<PathFollower>("Follower").pathCreator = eventPath;
        PathPlacer placer = Add<PathPlacer>("Placer");
        placer.pathCreator = eventPath;
        placer.prefab = Node("Marker", prefabs).gameObject;
        placer.holder = Node("Markers").gameObject;
        placer.spacing = 10;
        // Called directly, so the markers every 10 units along the event path are placed while the
        // scene is built.
        placer.TriggerUpdate();
    }

    /// <summary>
    /// T picks the controller type, so one builder serves both CharacterController and
    /// BonusCharacterController. The tag matters because CharacterController.Start applies the
    /// saved skin only to "Player".
    /// </summary>
    static GameObject Racer<T>(string name, string tag, float speed, CharacterInfo skin, Transform prefabs) where T : CharacterController, new()
    {
        T racer = Add<T>(name, prefabs);
        racer.gameObject.tag = tag;
        // For Racer<BonusCharacterController>, speed and trackerSize are private fields of
        // CharacterController. GetField on the derived type does not return them, so Set finds
        // them on the base type.
        Set(racer, "speed", speed, "trackerSize", tag == "Player" ? 1.2f : 1f);
        CharacterSkin characterSkin = racer.gameObject.AddComponent<CharacterSkin>();
        characterSkin.characterInfo = skin;
        Set(characterSkin, "skinRenderer", racer.gameObject.AddComponent<Renderer>());
        Box(racer, new Vector3(1, 2, 1), false);
        return racer.gameObject;
    }

    static GameObject LeaderInfo(Transform prefabs)
    {
        UILeaderInfo info = Add<UILeaderInfo>("LeaderInfo", prefabs);
        info.mainPanel = info.gameObject.AddComponent<Image>();
        info.placeText = Add<Text>("PlaceText", info.transform);
        info.nameText = Add<Text>("NameText", info.transform);
        info.firstImage = Add<Image>("FirstImage", info.transform);
        info.deadImage = Add<Image>("DeadImage", info.transform);
        info.lineAnim = Add<Animator>("Line", info.transform);
        info.lineAnim.gameObject.SetActive(false);
        info.colorSets = new UILeaderInfo.ColorSets {
            player = new UILeaderInfo.ColorSet { panelColor = new Color(1, .8f, 0), textColor = new Color(0, 0, 0) },
            place = new UILeaderInfo.ColorSet { panelColor = Color.white, textColor = new Color(0, 0, 0) },
            dead = new UILeaderInfo.ColorSet { panelColor = Color.gray, textColor = new Color(1, 0, 0) }
        };
        return info.gameObject;
    }

    static GameObject Sounds(string music, Transform parent)
    {
        SoundManager sounds = Add<SoundManager>("SoundManager", parent);
        sounds.gameObject.AddComponent<AudioSource>();
        sounds.mainMixer = mixer;
        (sounds.M2_BG, sounds.applaud, sounds.win, sounds.lost, sounds.buttonClick) = (Clip("mode 2 music"), Clip("applause"), Clip("win"), Clip("lost"), Clip("click"));
        // The first child added under the manager, so "BGM" is child 0, the source that
        // SoundManager.Awake plays.
        Add<AudioSource>("BGM", sounds.transform).clip = Clip(music);
        return sounds.gameObject;
    }

    static PathCreator Path(string name, float x)
    {
        PathCreator path = Add<PathCreator>(name);
        // Three points in a straight line along z, at 0, 50 and 100, all at the given x.
        path.bezierPath = new BezierPath(new[] { new Vector3(x, 0, 0), new Vector3(x, 0, 50), new Vector3(x, 0, 100) });
        return path;
    }

    static Component Box(Component target, Vector3 size, bool isTrigger)
    {
        BoxCollider box = target.gameObject.AddComponent<BoxCollider>();
        (box.size, box.isTrigger) = (size, isTrigger);
        return target;
    }

    static AudioClip Clip(string name) => new AudioClip { name = name };

    static Transform Node(string name, Transform parent = null)
    {
        Transform node = new GameObject(name).transform;
        node.SetParent(parent);
        return node;
    }

    static T Add<T>(string name, Transform parent = null) where T : Component, new() => Node(name, parent).gameObject.AddComponent<T>();

    // A button whose onClick calls the component T on its own object, as a scene's onClick would.
    static T Click<T>(string name, Transform parent, Action<T> onClick) where T : Component, new()
    {
        Image image = Add<Image>(name, parent);
        // When T is Image, the Image just added is reused instead of adding a second one.
        T target = image.GetComponent<T>() ?? image.gameObject.AddComponent<T>();
        image.gameObject.AddComponent<Button>().onClick.AddListener(() => onClick(target));
        return target;
    }

    // Sets serialized fields by name, private ones too, as the scene's data would.
    static T Set<T>(T target, params object[] fieldsAndValues)
    {
        // The arguments must come in name and value pairs; an odd count throws on the last
        // fieldsAndValues[i + 1].
        for (int i = 0; i < fieldsAndValues.Length; i += 2) {
            // Walks from the object's own type up through its bases, because GetField does not
            // return a base class's private fields; the first type that declares the name wins.
            for (Type t = target.GetType(); t != null; t = t.BaseType) {
                FieldInfo field = t.GetField((string)fieldsAndValues[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (field != null) {
                    field.SetValue(target, fieldsAndValues[i + 1]);
                    break;
                }
            }
        }
        return target;
    }
}
