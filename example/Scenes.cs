/*
 * Builds the game's four levels in code. Register hands each builder to Engine.AddLevel under a
 * name. Each builder makes its objects with Make and small helpers that add colliders, art sizes,
 * labels, buttons, hero bodies and prefabs, then wires the scripts' public fields together.
 * GameScene sets up the fly game's camera, spawner lists, three heroes, changer and HUD. Cave sets
 * up the bird level and Terrain the path-terrain level. Objects passed to Engine.Prefab are the
 * ones the scripts copy; builders store the object it returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds each level as its scene file would hold it: only the objects, components and field values
/// that the scripts use; art is blank and sizes are plain. Prefabs are kept out of the scene.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Names are kept in registration order, so a name's index is its level number. Register
    /// returns this same shared list, which Program uses to check a level name.
    /// </summary>
    static readonly List<string> names = new List<string>();

    /// <summary>
    /// Registers Menu 0, GameScene 1, Cave 2 and Terrain 3 with the engine, once.
    /// </summary>
    public static List<string> Register()
    {
        // The count guard stops a second call from adding each level to the engine twice; that
        // call returns the filled list.
        if (names.Count == 0)
        {
            Level("Menu", Menu);
            Level("GameScene", GameScene);
            Level("Cave", Cave);
            Level("Terrain", Terrain);
        }
        return names;
    }

    static void Level(string name, Action build)
    {
        names.Add(name);
        Engine.AddLevel(name, build);
    }

    /// <summary>
    /// The parent is set before localPosition, so x and y are relative to the parent. With no
    /// parent they are world coordinates. For example, Despawner at -12 under the camera sits 12
    /// units left of the camera and moves with it.
    /// </summary>
    static GameObject Make(string name, float x, float y, Transform parent = null, string tag = "Untagged")
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>
    /// Returns the same object so it can wrap Make inline. Objects hidden this way are missed by
    /// GameObject.Find.
    /// </summary>
    static GameObject Hidden(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    static BoxCollider2D Box(GameObject go, float width, float height, bool trigger)
    {
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box;
    }

    static GameObject Art(GameObject go, float width, float height)
    {
        go.AddComponent<Renderer>().size = new Vector3(width, height, 0);
        return go;
    }

    static UILabel Label(string name, Transform parent, string text = "")
    {
        UILabel label = Make(name, 0, 0, parent).AddComponent<UILabel>();
        label.text = text;
        return label;
    }

    static UIButton Button(string name, Transform parent)
    {
        return Make(name, 0, 0, parent).AddComponent<UIButton>();
    }

    static List<AudioClip> Clips(params string[] clips)
    {
        return clips.Select(c => new AudioClip(c)).ToList();
    }

    /// <summary>
    /// The body and a solid 0.8 by 1 box are added before the hero script. The shield child is
    /// named after the hero, e.g. "JetPackShield", and sits at the hero's origin.
    /// </summary>
    static T Body<T>(GameObject go, float mass, float gravityScale) where T : Hero, new()
    {
        Rigidbody2D body = go.AddComponent<Rigidbody2D>();
        body.mass = mass;
        body.gravityScale = gravityScale;
        Box(go, 0.8f, 1, false);
        T hero = go.AddComponent<T>();
        hero.shield = Make(go.name + "Shield", 0, 0, go.transform);
        return hero;
    }

    /// <summary>
    /// The effect object is kept out of the scene as a prefab. Callers take the returned
    /// ParticleSystem's gameObject.
    /// </summary>
    static ParticleSystem Effect(string name)
    {
        GameObject go = Make(name, 0, 0);
        go.AddComponent<DestroyAfterFinishEmit>();
        ParticleSystem particles = go.AddComponent<ParticleSystem>();
        Engine.Prefab(go);
        return particles;
    }

    static void Menu()
    {
        // The menu and mission screens are both children of MenuUI. Only the title gets text; the
        // mission and countdown labels start empty.
        GameObject ui = Make("MenuUI", 0, 0);
        MenuUI menu = ui.AddComponent<MenuUI>();
        menu.menuScreen = Make("MenuScreen", 0, 0, ui.transform);
        Label("Title", menu.menuScreen.transform, "Play");
        menu.achievementScreen = Make("MissionScreen", 0, 0, ui.transform);
        menu.achievementDescription = Label("Mission", menu.achievementScreen.transform);
        menu.countdownLabel = Label("Countdown", menu.achievementScreen.transform);
    }

    static void GameScene()
    {
        // Make places the camera at y 1, and the next line adds z -10 to pull it back from the
        // scene.
        GameObject cam = Make("MainCamera", 0, 1, null, "MainCamera");
        cam.transform.position = new Vector3(0, 1, -10);
        cam.AddComponent<Camera>();
        cam.AddComponent<AudioSource>();
        HeroCamera heroCamera = cam.AddComponent<HeroCamera>();
        cam.AddComponent<HeroMainCamera>();
        // Behind the view, which is 8.3 units wide each side.
        Make("Despawner", -12, 0, cam.transform, "Finish");
        GameObject upper = Make("UpperPlane", 0, 2.3f, cam.transform);
        // The 40-wide solid box is 1 high with its center raised 0.5, so its lower edge lies
        // exactly at the plane's y of 2.3 in camera space.
        Box(upper, 40, 1, false).center = new Vector2(0, 0.5f);
        Make("LowerPlane", 0, -2, cam.transform);

        GameObject logic = Make("GameLogicFly", 0, 0);
        logic.AddComponent<AudioSource>();
        GameLogicFly fly = logic.AddComponent<GameLogicFly>();
        fly.music = new AudioClip("music");
        fly.collectAudio = Clips("coin1", "coin2", "coin3");
        // The first obstacle spawns at distance 20, when only the first of each list is unlocked.
        fly.obstacleIteration = 20;
        fly.Tiles = new List<Tile>();
        // The three tiles sit at x 0, 10 and 20. Each is 10 wide, so their edges meet at y -2.
        for (int i = 0; i < 3; i++)
        {
            GameObject tile = Art(Make("Tile" + i, i * 10, -2, null, "Tile"), 10, 1);
            Box(tile, 10, 1, false);
            fly.Tiles.Add(tile.AddComponent<Tile>());
        }
        fly.stalaktiteSpawn = Make("StalaktiteSpawn", 20, 0);
        // The spawner is a camera child 12 units to its right, beyond the 8.3 units the view
        // shows.
        fly.coinSpawner = Make("CoinSpawner", 12, -2, cam.transform).transform;
        // One coin per height: CoinLine has five coins level at 0, and CoinArc has seven coins
        // rising by 0.5 to 1.5 and falling back to 0.
        fly.coinPackPrefabs = new List<GameObject>
        {
            CoinPack("CoinLine", 0, 0, 0, 0, 0),
            CoinPack("CoinArc", 0, 0.5f, 1, 1.5f, 1, 0.5f, 0)
        };
        // The claw machine is built once and the same prefab goes into both the jetpack and
        // zeppelin lists.
        GameObject claw = ClawObstacle();
        fly.jetpackObstaclePrefabs = new List<GameObject> { Obstacle("Rock", 1, 2, false), claw };
        // Mine, Wall and Balloon carry DestroyedOnTransformation, so GiveTransform removes them
        // when the hero changes; Rock and the claw machine stay.
        fly.copterObstaclePrefabs = new List<GameObject> { Obstacle("Mine", 1, 1, true), Obstacle("Wall", 1, 3, true) };
        fly.zeppelinObstaclePrefabs = new List<GameObject> { Obstacle("Balloon", 2, 2, true), claw };
        fly.boostersPrefabs = new List<GameObject> { AmmoBooster(), TransformBooster("CopterBooster", HeroType.Copter), TransformBooster("ZeppelinBooster", HeroType.Zeppelin) };

        GameObject projectile = Make("Projectile", 0, 0);
        // A kinematic body with a trigger box, so the shot moves by script and reports overlaps
        // without colliding.
        projectile.AddComponent<Rigidbody2D>().isKinematic = true;
        Box(projectile, 0.3f, 0.3f, true);
        Projectile shot = projectile.AddComponent<Projectile>();
        shot.speed = 10;
        shot.damage = 5;
        // The same projectile prefab serves as the jetpack's shootPrefab and the zeppelin's
        // projectilePrefab.
        Engine.Prefab(projectile);

        // All three heroes start at (0, -1) tagged Player. The jetpack has mass 100 and full
        // gravity, while the copter below gets gravity 0.
        JetPack jetpack = Body<JetPack>(Make("JetPack", 0, -1, null, "Player"), 100, 1);
        jetpack.gameObject.AddComponent<MobAnimator>();
        jetpack.flyAudio = Clips("fly");
        jetpack.deathAudio = Clips("death");
        jetpack.shootPrefab = projectile;
        // FlameEvent, filtered to JetPack, shows Flame; FlightEvent, filtered to Flying, shows
        // Smoke.
        Effect<AnimationEventCast>(jetpack, "FlameEvent", "Flame", SpellKind.JetPack);
        Effect<AnimationEventWalkType>(jetpack, "FlightEvent", "Smoke", SpellKind.Flying);

        Copter copter = Body<Copter>(Make("Copter", 0, -1, null, "Player"), 1, 0);
        copter.target = Make("Target", 0, 0, copter.transform).transform;
        // The limits sit 3 units either side as children, so they move with the copter.
        copter.leftLimit = Make("LeftLimit", -3, 0, copter.transform).transform;
        copter.rightLimit = Make("RightLimit", 3, 0, copter.transform).transform;

        // Lighter than air: it rises unless Fire1 pushes it down.
        Zeppelin zeppelin = Body<Zeppelin>(Make("Zeppelin", 0, -1, null, "Player"), 10, -0.5f);
        zeppelin.gun = Make("Gun", 0.8f, 0, zeppelin.transform);
        zeppelin.projectilePrefab = projectile;

        HeroChanger changer = Make("HeroChanger", 0, 0).AddComponent<HeroChanger>();
        changer.heroCamera = heroCamera;
        changer.jetpack = jetpack;
        changer.copter = copter;
        changer.zeppelin = zeppelin;

        GameObject gui = Make("GuiFly", 0, 0);
        GuiFly guiFly = gui.AddComponent<GuiFly>();
        guiFly.startButton = Button("StartButton", gui.transform);
        guiFly.scoresButton = Button("ScoresButton", gui.transform);
        guiFly.logo = Make("Logo", 0, 0, gui.transform);
        guiFly.scoreText = Label("Score", gui.transform);
        guiFly.coinsText = Label("Coins", gui.transform);

        GameObject hud = Make("GameUI", 0, 0);
        GameUI gameUI = hud.AddComponent<GameUI>();
        gameUI.lifesLabel = Label("Lifes", hud.transform);
        // Shells starts with the same "Shells: " text that GameUI.Shells writes; Lifes starts
        // empty.
        gameUI.shellsLabel = Label("Shells", hud.transform, "Shells: 0");
        GoalWidget goal = Make("Goal", 0, 0, hud.transform).AddComponent<GoalWidget>();
        goal.descriptionLabel = Label("GoalText", goal.transform);
        goal.remainingLabel = Label("GoalRemaining", goal.transform);
        gameUI.goal = goal;
        // The popup stays hidden until GameUI.ShowAchievement activates it.
        gameUI.achievementPopup = Hidden(Make("AchievementPopup", 0, 0, hud.transform));
        gameUI.achievementLabel = Label("AchievementName", gameUI.achievementPopup.transform);

        GameObject screen = Hidden(Make("MissionComplete", 0, 0, hud.transform));
        screen.AddComponent<Animation>();
        MissionComplete complete = screen.AddComponent<MissionComplete>();
        complete.descriptionLabel = Label("MissionText", screen.transform);
        complete.noNewAcs = Label("NoNewAchievements", screen.transform, "No new achievements").gameObject;
        // The two lines sit 50 units above and below the screen's center.
        complete.line1 = Make("Line1", 0, 50, screen.transform).transform;
        complete.line2 = Make("Line2", 0, -50, screen.transform).transform;
        complete.music = new AudioClip("victory");
        // The badge's label is on the badge object itself, and the whole badge becomes a prefab.
        GameObject badge = Make("Badge", 0, 0);
        complete.badgePrefab = badge.AddComponent<Badge>();
        complete.badgePrefab.nameLabel = badge.AddComponent<UILabel>();
        Engine.Prefab(badge);
        gameUI.missionComplete = complete;

        Make("AudioSources", 0, 0).AddComponent<AudioSources>();
        GameObject background = Art(Make("Background", 0, 2), 40, 10);
        // Placed at z 10, behind the heroes, replacing the position Make gave.
        background.transform.position = new Vector3(0, 2, 10);
        background.AddComponent<Background>().scale = 0.5f;
    }

    /// <summary>
    /// An animation event child of the jetpack whose effect shows another child while it plays.
    /// </summary>
    static void Effect<T>(JetPack jetpack, string name, string shown, SpellKind filter) where T : AnimationEvent, new()
    {
        // Creates the event child with its filter and an ActivateObjectEffect on the same object.
        // The shown child starts hidden at (-0.4, -0.5) relative to the event.
        GameObject go = Make(name, 0, 0, jetpack.transform);
        go.AddComponent<T>().filter = filter;
        go.AddComponent<ActivateObjectEffect>().target = Hidden(Make(shown, -0.4f, -0.5f, go.transform));
    }

    static GameObject CoinPack(string name, params float[] heights)
    {
        GameObject pack = Make(name, 0, 0);
        pack.AddComponent<CoinPack>();
        for (int i = 0; i < heights.Length; i++)
        {
            // Coins sit one unit apart in x at their given heights, so CoinArc's third coin is at
            // (2, 1). Each coin is a 0.5 trigger with art.
            GameObject coin = Art(Make("Coin", i, heights[i], pack.transform), 0.5f, 0.5f);
            Box(coin, 0.5f, 0.5f, true);
            coin.AddComponent<Coin>();
            coin.AddComponent<Animation>();
        }
        return Engine.Prefab(pack);
    }

    static GameObject Obstacle(string name, float width, float height, bool destroyedOnTransformation)
    {
        // The trigger box matches the art size, and every obstacle gets KillsHero.
        GameObject go = Art(Make(name, 0, 0), width, height);
        Box(go, width, height, true);
        go.AddComponent<Obstacle>();
        go.AddComponent<KillsHero>();
        if (destroyedOnTransformation)
        {
            go.AddComponent<DestroyedOnTransformation>();
        }
        return Engine.Prefab(go);
    }

    static GameObject ClawObstacle()
    {
        // Made a prefab again below, with its children.
        GameObject root = Obstacle("ClawMachine", 1, 3, false);
        // A Destroyable claw one unit below the root, with 10 hp and the root as the object it
        // destroys.
        GameObject go = Make("Claw", 0, -1, root.transform, "Destroyable");
        Box(go, 1, 1, true);
        Claw claw = go.AddComponent<Claw>();
        claw.hp = 10;
        claw.parentToDestroy = root;
        claw.explosionPrefab = Effect("Explosion").gameObject;
        claw.damageObjects = new GameObject[4];
        for (int i = 0; i < claw.damageObjects.Length; i++)
        {
            // The four children are named Damage1 to Damage4.
            claw.damageObjects[i] = Make("Damage" + (i + 1), 0, 0, go.transform);
        }
        // The root is passed to Prefab again now that it has the claw and its children.
        return Engine.Prefab(root);
    }

    static GameObject AmmoBooster()
    {
        GameObject go = Art(Make("AmmoBooster", 0, 0), 0.8f, 0.8f);
        Box(go, 0.8f, 0.8f, true);
        GiveAmmo ammo = go.AddComponent<GiveAmmo>();
        ammo.amount = 10;
        ammo.flashPrefab = Effect("Flash").gameObject;
        return Engine.Prefab(go);
    }

    static GameObject TransformBooster(string name, HeroType type)
    {
        GameObject go = Art(Make(name, 0, 0), 0.8f, 0.8f);
        Box(go, 0.8f, 0.8f, true);
        go.AddComponent<GiveTransform>().heroType = type;
        return Engine.Prefab(go);
    }

    /// <summary>
    /// Art and a trigger box of the same size, then the object becomes a prefab.
    /// </summary>
    static GameObject Prefab(GameObject go, float width, float height)
    {
        Art(go, width, height);
        Box(go, width, height, true);
        return Engine.Prefab(go);
    }

    static void Cave()
    {
        Make("MainCamera", 0, 0, null, "MainCamera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);

        GameObject logic = Make("GameLogic", 0, 0);
        logic.AddComponent<AudioSource>();
        GameLogic cave = logic.AddComponent<GameLogic>();
        cave.collectAudio = Clips("coin1", "coin2", "coin3");
        cave.Tiles = new List<GameObject>();
        // Wide enough that the walls cover the view and the spawn point, and a coin line reaches the
        // bird before its tile wraps.
        for (int i = 0; i < 3; i++)
        {
            // Tiles sit at x 0, 17 and 34. Each has a killing trigger wall 4.5 above and a floor
            // 4.5 below, each 17 wide.
            GameObject tile = Make("CaveTile" + i, i * 17, 0);
            foreach (GameObject wall in new[] { Make("cave-wallShadowUP", 0, 4.5f, tile.transform), Make("cave-floor", 0, -4.5f, tile.transform) })
            {
                Box(Art(wall, 17, 1), 17, 1, true);
                wall.AddComponent<KillsHero>();
            }
            cave.Tiles.Add(tile);
        }
        // Stalactite and stalagmite are both 1 by 4 triggers that kill the hero.
        GameObject stalactite = Prefab(Make("Stalactite", 0, 0), 1, 4);
        stalactite.AddComponent<KillsHero>();
        GameObject stalagmite = Prefab(Make("Stalagmite", 0, 0), 1, 4);
        stalagmite.AddComponent<KillsHero>();
        cave.stalaktitesPrefabs = new List<GameObject> { stalactite };
        cave.stalagmitePrefabs = new List<GameObject> { stalagmite };
        // The "Coin" tag is what FlyController checks before collecting a coin it touches.
        cave.coinPrefab = Prefab(Make("CaveCoin", 0, 0, null, "Coin"), 0.5f, 0.5f);
        cave.stalaktiteSpawn = Make("StalaktiteSpawn", 12, -4);

        // The bird's solid 0.6 box hits the walls. FlyController's Awake makes the body kinematic
        // until Accelerate.
        GameObject bird = Make("Bird", 0, 0, null, "Player");
        bird.AddComponent<Rigidbody2D>();
        Box(bird, 0.6f, 0.6f, false);
        cave.bird = bird;
        cave.currentHero = bird.AddComponent<FlyController>();

        GameObject gui = Make("Gui", 0, 0);
        Gui ui = gui.AddComponent<Gui>();
        ui.startButton = Button("StartButton", gui.transform);
        ui.scoresButton = Button("ScoresButton", gui.transform);
        ui.logo = Make("Logo", 0, 0, gui.transform);
        ui.scoreText = Label("Score", gui.transform);
        ui.coinsText = Label("Coins", gui.transform);
    }

    static void Terrain()
    {
        GameObject cam = Make("MainCamera", 0, 0, null, "MainCamera");
        cam.transform.position = new Vector3(0, 0, -10);
        cam.AddComponent<Camera>();
        cam.AddComponent<CameraMove>();

        GameObject ground = Make("Terrain", 0, -2);
        // Five vertices zigzag between heights 0 and 1 across 16 units. The box below is also 16
        // wide, and its center raised 0.5 makes it span heights 0 to 1.
        ground.AddComponent<Ferr2D_Path>().pathVerts = new List<Vector2> { new Vector2(-8, 0), new Vector2(-4, 1), new Vector2(0, 0), new Vector2(4, 1), new Vector2(8, 0) };
        Ferr2DT_PathTerrain terrain = ground.AddComponent<Ferr2DT_PathTerrain>();
        BoxCollider2D box = Box(ground, 16, 1, false);
        box.center = new Vector2(0, 0.5f);
        Art(ground, 16, 1);
        FerrDotAnim dots = ground.AddComponent<FerrDotAnim>();
        dots.syncChildren = true;
        dots.dot1 = 0;
        dots.dot2 = 1;
        ground.AddComponent<ProceduralInsert>().terrain = terrain;

        // Toss starts 3 units up, above the ground at -2.
        GameObject character = Make("Toss", 0, 3);
        character.AddComponent<Rigidbody2D>();
        Box(character, 0.5f, 0.5f, false);
        GameObject visual = Make("Visual", 0, 0, character.transform);
        // "fly" loops frames 0 and 1, "jump" plays 2 and 3 once and then goes to "fly", and "land"
        // plays 4 and 5 once with no next.
        visual.AddComponent<Ferr2D_Animator>().animations = new List<Ferr2D_Animation>
        {
            Animation("fly", Ferr2D_LoopMode.Loop, "", 0, 1),
            Animation("jump", Ferr2D_LoopMode.Once, "fly", 2, 3),
            Animation("land", Ferr2D_LoopMode.Once, "", 4, 5)
        };
        Toss toss = character.AddComponent<Toss>();
        toss.visual = visual;
        toss.swipeToJump = true;

        GameObject weed = Make("Tumbleweed", 0, 0);
        weed.AddComponent<Rigidbody>();
        weed.AddComponent<TumbleweedMotion>();
        // The tumbleweed becomes a prefab, and the spawner at x -10 holds it.
        Make("TumbleweedSpawner", -10, 0).AddComponent<TumbleweedSpawner>().tumbleweedPrefab = Engine.Prefab(weed);

        GameObject crate = Make("Crate", 3, 2);
        Rigidbody crateBody = crate.AddComponent<Rigidbody>();
        // The crate cannot turn about z, and continuous detection checks its movement between
        // physics steps.
        crateBody.constraints = RigidbodyConstraints.FreezeRotationZ;
        crateBody.collisionDetectionMode = CollisionDetectionMode.Continuous;
        crate.AddComponent<BoxCollider>();
        crate.AddComponent<AutoBoxCollider>();

        GameObject background = Art(Make("Background", 0, 0), 40, 10);
        background.transform.position = new Vector3(0, 0, 10);
        background.AddComponent<Background>().scale = 0.3f;
        GameObject cannon = Make("Cannon", -6, 0);
        // The control point is a child one unit above the cannon.
        cannon.AddComponent<CannonEmitter>().control = Make("CannonControl", 0, 1, cannon.transform).transform;
    }

    static Ferr2D_Animation Animation(string name, Ferr2D_LoopMode loop, string next, params int[] frames)
    {
        Ferr2D_Animation animation = new Ferr2D_Animation(name) { loop = loop, next = next };
        foreach (int frame in frames)
        {
            // Every frame lasts 0.1, and CalcMax is called only after all frames are added.
            animation.frames.Add(new Ferr2D_Frame { index = frame, duration = 0.1f });
        }
        animation.CalcMax();
        return animation;
    }
}
