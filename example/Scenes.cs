/*
 * Builds the objects of each scene in code. Home makes the managers, audio and home menus, and
 * Level lays out one level along the x axis, from the start at 0 to the end at 134. Each object is
 * made with Build helpers, and its component fields are filled through Set. Where a button must
 * call a method of a component, the component is added first and the button is wired afterwards
 * with a second Set. Shared pieces such as the audio controller, transition overlay, solids and
 * enemy setup have their own helpers.
 */
using System.Collections.Generic;
using Cinemachine;
using Pathfinding;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// The scenes, set the way the scene files would set them: Home, and one builder for Level1..Level3.
/// </summary>
public static class Scenes
{
    private static void Audio(AudioClip music)
    {
        GameObject audio = Obj("AudioController");
        // Music loops from its clip; the sfx source gets no clip and does not play on awake.
        var musicSource = Obj("Music", 0, 0, audio.transform).Add<AudioSource>(new { clip = music, loop = true });
        var sfxSource = Obj("Sfx", 0, 0, audio.transform).Add<AudioSource>(new { playOnAwake = false });
        // The locals are named musicSource and sfxSource so the anonymous object passes them under
        // the controller's field names.
        audio.Add<AudioController>(new { musicSource, sfxSource, uiClick = Assets.Click, victorySound = Assets.Victory, loseSound = Assets.Lose });
    }

    private static void Transition(Transform canvas, bool covered)
    {
        GameObject ui = Obj("TransitionUI", 0, 0, canvas, ui: true);
        Image bg = Img("TransitionBG", ui.transform, "TransitionBG");
        // Home passes false and levels pass true, so a level opens with the background shown.
        bg.gameObject.SetActive(covered);
        ui.Add<TransitionUI>(new { transitionBG = bg });
    }

    public static void Home()
    {
        // Each manager gets its own root object; only SkinManager, GameSceneLoader and
        // SceneTransition are handed assets.
        Obj("DataManager").Add<DataManager>();
        Obj("SkinManager").Add<SkinManager>(new { skinsData = Assets.Skins });
        Obj("SkinUnlockManager").Add<SkinUnlockManager>();
        Obj("LevelUnlockManager").Add<LevelUnlockManager>();
        Obj("GameSceneLoader").Add<GameSceneLoader>(new { levelsData = Assets.Levels });
        Obj("SceneTransition").Add<SceneTransition>(new { screenTransitionMaterial = Assets.Transition });
        Audio(Assets.HomeMusic);
        Transform canvas = Obj("Canvas", ui: true).transform;
        // Here the overlay is made right after the canvas, while LevelUI adds it last.
        Transition(canvas, false);

        GameObject homeUI = Obj("HomeUI", 0, 0, canvas, ui: true);
        GameObject mainPanel = Obj("MainPanel", 0, 0, homeUI.transform, ui: true);
        var main = mainPanel.Add<MainPanel>();
        // Play, Options and Quit are stacked 100 apart, at y 100, 0 and -100.
        Btn("Play", mainPanel.transform, main.OnClickPlayButton, 0, 100);
        Btn("Options", mainPanel.transform, main.OnClickOptionsButton, 0, 0);
        Btn("Quit", mainPanel.transform, main.OnQuitButton, 0, -100);

        GameObject levelPanel = Obj("LevelPanel", 0, 0, homeUI.transform, ui: true);
        // The LevelPanel component is added inline so its back handler can be wired in the same
        // call; this Back and the options Back share one name, so click finds the one on an active
        // panel.
        Btn("Back", levelPanel.transform, levelPanel.Add<LevelPanel>().OnClickBackButton, -400, 300);
        GameObject levelSelection = Obj("LevelSelectionManager", 0, 0, levelPanel.transform, ui: true);
        var levelButtons = new List<LevelSelectionButton>();
        foreach (LevelData level in Assets.Levels.levelList)
        {
            string name = "Level" + (level.Id + 1);
            // Buttons get no listener here; x = -200 + 200 * Id puts ids 0, 1 and 2 at -200, 0 and
            // 200, and the names Level1 to Level3 match the scene names.
            Button button = Btn(name, levelSelection.transform, null, -200 + 200 * level.Id, 0);
            // Each button holds its level data plus an icon and a locked image, both made as
            // children of the button.
            levelButtons.Add(button.gameObject.Add<LevelSelectionButton>(new
            {
                levelData = level,
                icon = Img(name + "Icon", button.transform, name + "Icon"),
                iconUnavailable = Img(name + "Locked", button.transform, "LevelLocked"),
            }));
        }
        // The manager gets the buttons in levelList order.
        levelSelection.Add<LevelSelectionManager>(new { levelSelectionButtons = levelButtons });

        GameObject optionsPanel = Obj("OptionsPanel", 0, 0, homeUI.transform, ui: true);
        // TotalCoin starts as "0" at the top right of the panel, at (300, 300).
        var options = optionsPanel.Add<OptionsPanel>(new { totalCoinText = Text("TotalCoin", optionsPanel.transform, "0", 300, 300) });
        Btn("Back", optionsPanel.transform, options.OnClickBackButton, -400, 300);
        GameObject skinSelection = Obj("SkinSelectionManager", 0, 0, optionsPanel.transform, ui: true);
        var skinButtons = new List<SkinSelectionButton>();
        foreach (SkinData skin in Assets.Skins.skinList)
        {
            // Every skin item sits at (0, 0), so the items overlap; the Left and Right buttons
            // below sit at x -300 and 300 beside them.
            GameObject item = Obj("Skin" + skin.Id, 0, 0, skinSelection.transform, ui: true);
            var skinButton = item.Add<SkinSelectionButton>(new
            {
                skinData = skin,
                priceText = Text("Price" + skin.Id, item.transform, "", 0, -150),
                skinPreview = Obj("Preview" + skin.Id, 0, 0, item.transform, ui: true).Sprite("Preview" + skin.Id),
                skinLockedMaterial = Assets.Locked,
                defaultSpriteMaterial = Assets.Default,
            });
            // The buy button needs skinButton's handler, so it is made after the component and
            // then stored with a second Set.
            skinButton.Set(new { buyButton = Btn("Buy" + skin.Id, item.transform, skinButton.OnClickBuySkin, 0, -250) });
            skinButtons.Add(skinButton);
        }
        var skinManager = skinSelection.Add<SkinSelectionManager>(new { skinSelectionButtons = skinButtons });
        Btn("Left", skinSelection.transform, skinManager.OnClickLeftButton, -300, 0);
        Btn("Right", skinSelection.transform, skinManager.OnClickRightButton, 300, 0);

        // HomeUI is added last, once all three panel objects exist.
        homeUI.Add<HomeUI>(new { mainPanel, levelPanel, optionsPanel });
    }

    /// <summary>
    /// One walk from the start point to the end point, passing one of each thing the scripts describe; a pushable
    /// block and a wall lie behind the start, and the end point stands on a raised floor reached by a ramp.
    /// </summary>
    public static void Level()
    {
        // The start is at (0, 0.5), a 1 by 1 trigger whose bottom is at y 0, the top of the
        // ground.
        Transform start = Obj("StartPoint", 0, 0.5f).transform;
        start.gameObject.Box(1, 1, trigger: true);
        start.gameObject.Anim();
        start.gameObject.Add<StartPoint>();
        var vcam = Obj("Camera").Add<CinemachineVirtualCamera>();
        Obj("GameManager").Add<GameManager>(new { vcam, startPoint = start });
        LevelUI();
        Audio(Assets.LevelMusic);

        // Ground spans x -16 to 145 (64.5 ± 80.5) with its top at y 0; the walls at -16 to -15 and
        // at 144 to 145 close both ends and are 4 and 6 high.
        Solid("Ground", 64.5f, -0.5f, 161f, 1f);
        Solid("WallLeft", -15.5f, 2f, 1f, 4f);
        Solid("WallRight", 144.5f, 3f, 1f, 6f);
        // The block at x -3 lies between the left wall and the start, on the Pushable layer that
        // the player's movement gets a mask for.
        GameObject block = Obj("PushableBlock", -3f, 0.5f, layer: Pushable);
        block.Box(1, 1);
        block.Add<Rigidbody2D>();
        block.Sprite("Block");

        // These helpers place objects from the coin at x 3 up to the flying enemy at x 123.
        Pickups();
        KeysAndChests();
        Hazards();
        Furniture();
        Enemies();

        // Rotated 20 degrees, the 5.4 long ramp rises 2.7 × sin 20° ≈ 0.92 on each side of its
        // centre. Its top face runs from about (125.0, 0) on the ground to about (130.05, 1.83),
        // where the raised floor starts at x 130 with its top at 1.82.
        GameObject ramp = Solid("Ramp", 127.59f, 0.675f, 5.4f, 0.5f);
        ramp.transform.Rotate(0, 0, 20f);
        // The floor spans x 130 to 144 and y 0 to 1.82, ending at the right wall.
        Solid("RaisedFloor", 137f, 0.91f, 14f, 1.82f);
        // At y 2.82, the bottom of the 2 high trigger is at 1.82, on the raised floor.
        GameObject end = Obj("EndPoint", 134f, 2.82f);
        end.Box(1, 2, trigger: true);
        end.Add<EndPoint>();
    }

    private static GameObject Solid(string name, float x, float y, float w, float h)
    {
        // Solids go on the Ground layer, which the player's and the walkers' ground masks select.
        GameObject go = Obj(name, x, y, layer: Ground);
        go.Box(w, h);
        go.Sprite(name);
        return go;
    }

    private static void LevelUI()
    {
        Transform canvas = Obj("Canvas", ui: true).transform;
        // CoinText starts as "x0" at (-400, 300), next to the icon frame at (-500, 300).
        var coinText = Text("CoinText", canvas, "x0", -400, 300);
        var icon = Img("Icon", canvas, "IconFrame", -500, 300);
        var healthBar = Obj("HealthBar", -300, 300, canvas, ui: true).Add<Slider>();
        GameObject menuPanel = Obj("MenuPanel", 0, 0, canvas, ui: true);
        // The cast holds because ui: true made a RectTransform.
        var mainPanel = (RectTransform)Obj("MenuBox", 0, 0, menuPanel.transform, ui: true).transform;
        // MenuUI gets the inner box, not the panel itself.
        var menu = menuPanel.Add<MenuUI>(new { mainPanel });
        Btn("Continue", mainPanel, menu.OnClickContinueButton, 0, 100);
        Btn("MenuRestart", mainPanel, menu.OnClickRestartButton, 0, 0);
        Btn("MenuHome", mainPanel, menu.OnClickHomeButton, 0, -100);
        // The menu, music and game-over panels all start inactive; UIManager below is given all
        // three.
        menuPanel.SetActive(false);

        GameObject musicPanel = Obj("MusicPanel", 0, -300, canvas, ui: true);
        var musicUI = musicPanel.Add<MusicUI>(new { menuUI = menu });
        // Each toggle needs musicUI's handler, so MusicUI is added first and the toggles are
        // stored afterwards, one Set each.
        musicUI.Set(new { musicPanel = Toggle("Music", musicPanel.transform, musicUI.OnClickMusicButton, -100) });
        musicUI.Set(new { soundPanel = Toggle("Sound", musicPanel.transform, musicUI.OnClickSoundButton, 100) });
        musicPanel.SetActive(false);

        GameObject gameoverPanel = Obj("GameoverPanel", 0, 0, canvas, ui: true);
        var gameoverBox = (RectTransform)Obj("GameoverBox", 0, 50, gameoverPanel.transform, ui: true).transform;
        var gameover = gameoverPanel.Add<GameoverUI>(new { mainPanel = gameoverBox, coinCollectedText = Text("CoinCollected", gameoverBox, "x0") });
        Btn("Restart", gameoverBox, gameover.OnClickRestartButton, -100, -100);
        Btn("Home", gameoverBox, gameover.OnClickHomeButton, 100, -100);
        gameoverPanel.SetActive(false);

        GameObject ui = Obj("UIManager", 0, 0, canvas, ui: true);
        var uiManager = ui.Add<UIManager>(new { coinText, icon, healthBar, menuPanel, musicPanel, gameoverPanel });
        // The menu button follows the same order: UIManager first, then its button.
        uiManager.Set(new { menuButton = Btn("MenuButton", canvas, uiManager.OnClickMenuButton, 500, 300) });
        // Added last, the overlay is the canvas's last child, so in Unity UI it draws over
        // everything above it; it starts covered.
        Transition(canvas, true);
    }

    private static TogglePanel Toggle(string name, Transform parent, UnityEngine.Events.UnityAction onClick, float x)
    {
        Button button = Btn(name, parent, onClick, x, 0);
        // The button's own Image is passed as toggleImage along with both toggle sprites.
        return button.gameObject.Add<TogglePanel>(new { toggle_on = Assets.ToggleOn, toggle_off = Assets.ToggleOff, toggleImage = button.GetComponent<Image>() });
    }

    private static GameObject Thing(string name, float x, float y, string tag = null, int layer = 0)
    {
        // The sprite name is the object name, as in Solid.
        GameObject go = Obj(name, x, y, tag: tag, layer: layer);
        go.Sprite(name);
        return go;
    }

    private static void Pickups()
    {
        GameObject coin = Thing("Coin", 3f, 0.8f);
        coin.Circle(0.3f, trigger: true);
        coin.Anim();
        coin.Add<Coin>();
        GameObject fruit = Thing("Fruit", 4.5f, 0.8f);
        fruit.Circle(0.3f, trigger: true);
        fruit.Anim();
        fruit.Add<Fruit>(new { healthBoost = 5 });
        // Buffs go one unit apart, with x++ giving 6, 7, 8 and 9 in enum order; each object is
        // named after its enum value.
        float x = 6f;
        foreach (BuffType type in new[] { BuffType.SpeedBoost, BuffType.JumpBoost, BuffType.Invincibility, BuffType.DamageBoost })
        {
            GameObject buff = Thing(type.ToString(), x++, 0.8f);
            buff.Circle(0.3f, trigger: true);
            buff.Anim(("Effect", 0.3f, "DestroyGameObject"));
            buff.Add<BuffItem>(new { type });
        }
    }

    private static void KeysAndChests()
    {
        (string name, KeyType type, float x)[] keys = { ("DoorKey", KeyType.Door, 11f), ("ChestKey", KeyType.Chest, 12f), ("MasterKey", KeyType.Master, 16f) };
        foreach (var (name, type, x) in keys)
        {
            GameObject key = Thing(name, x, 0.8f);
            key.Circle(0.3f, trigger: true);
            key.Add<Key>(new { type });
        }

        GameObject door = Obj("Door", 14f, 1.5f);
        door.Box(1.6f, 3f, trigger: true);
        // Made at (0, 0) and then parented with false, so it ends at the door's centre; it is the
        // solid Ground-layer part, while the door's own box is a trigger.
        GameObject block = Thing("DoorBlock", 0, 0, layer: Ground);
        block.transform.SetParent(door.transform, false);
        block.Box(0.6f, 3f);
        // DoorEnd at y 4.5 is 3 above the door.
        door.Add<Door>(new { endPoint = Obj("DoorEnd", 14f, 4.5f).transform, duration = 2f, isUp = true });

        GameObject chest = Thing("Chest", 18f, 0.4f, layer: Ground);
        chest.Box(1f, 0.8f);
        chest.Anim(("IsOpened", 0.5f, "HiddenChest"));
        // Chest gets the SpriteRenderer that Thing made.
        chest.Add<Chest>(new { chest = chest.GetComponent<SpriteRenderer>() });

        GameObject golden = Thing("GoldenChest", 20f, 0.4f, layer: Ground);
        golden.Box(1f, 0.8f);
        golden.Anim(("IsOpened", 0.3f, "ShowCoinCollected"), ("IsOpened", 2f, "HiddenChest"));
        // ChestPanel sits 1.5 above the golden chest, and its coin text and icon are 0.3 to either
        // side.
        var itemPanel = (RectTransform)Obj("ChestPanel", 0, 1.5f, golden.transform, ui: true).transform;
        // ChestCoinEnd uses the same numbers, (-400, 300), as CoinText in LevelUI, but it is a
        // scene object in world space.
        golden.Add<ChestGolden>(new
        {
            chest = golden.GetComponent<SpriteRenderer>(),
            coin = 5,
            coinText = Text("ChestCoinText", itemPanel, "", 0.3f, 0),
            coinIcon = Img("ChestCoinIcon", itemPanel, "Coin", -0.3f, 0),
            endPoint = Obj("ChestCoinEnd", -400, 300).transform,
            itemPanel,
        });
    }

    private static void Hazards()
    {
        // Spike, fire and saw are tagged Trap; the saw has only the base Trap component.
        GameObject spike = Thing("Spike", 21f, 0.25f, "Trap");
        spike.Box(1f, 0.5f, trigger: true);
        spike.Anim();
        spike.Add<Spike>(new { countDown = 1f, isDown = false });
        GameObject fire = Thing("Fire", 23.5f, 0.5f, "Trap");
        fire.Box(0.6f, 1f, trigger: true);
        fire.Anim();
        fire.Add<Fire>(new { countDown = 1f, isOn = true });
        GameObject saw = Thing("Saw", 26f, 0.25f, "Trap");
        saw.Box(1f, 0.5f, trigger: true);
        saw.Add<Trap>();

        // The pivot carries the SpikedBall component, and the three chains and the ball are its
        // children.
        GameObject pivot = Thing("SpikedBall", 30.5f, 3.2f);
        var chains = new List<Transform>();
        for (int i = 1; i <= 3; i++) chains.Add(Thing("Chain" + i, 0, 0).transform);
        foreach (Transform chain in chains) chain.SetParent(pivot.transform);
        GameObject ball = Thing("Ball", 0, 0, "Trap");
        ball.transform.SetParent(pivot.transform);
        ball.Circle(0.4f, trigger: true);
        pivot.Add<SpikedBall>(new { chains, spikedBallOb = ball.transform, isRight = true, speed = 90f });
    }

    private static void Furniture()
    {
        GameObject falling = Thing("FallingPlatform", 34f, 1.2f, layer: Ground);
        falling.Box(2f, 0.3f);
        // As a kinematic body it is not moved by gravity.
        falling.Add<Rigidbody2D>(new { isKinematic = true });
        falling.Anim();
        falling.Add<FallingPlatforms>();

        GameObject moving = Thing("MovingPlatform", 38f, 1.2f, layer: Ground);
        moving.Box(2f, 0.3f);
        // The first waypoint equals the platform's position, and the second is 4 to the right.
        moving.Add<PlatformMovement>(new { moveSpeed = 1f, wayPoints = new List<Transform> { Obj("Waypoint1", 38f, 1.2f).transform, Obj("Waypoint2", 42f, 1.2f).transform } });

        Thing("Mover", 43f, 3f).Add<GameObjectMovement>(new { moveSpeed = 2f, wayPoints = new List<Transform> { Obj("MoverPoint1", 43f, 3f).transform, Obj("MoverPoint2", 46f, 3f).transform } });
        Thing("Spinner", 47f, 3f).Add<GameObjectRotation>(new { speed = 90f });
        GameObject rockHead = Thing("RockHead", 48.5f, 3f);
        rockHead.Anim();
        rockHead.Add<RockHead>();

        // The breakable rock and the crate are tagged Breakable on the Ground layer, with hardness
        // 15 and 10.
        GameObject rock = Thing("BreakableRock", 50f, 0.5f, "Breakable", Ground);
        rock.Box(1f, 1f);
        rock.Anim(("Break", 0.4f, "DestroyGameObject"));
        rock.Add<Rock_Breakable>(new { hardness = 15 });
        GameObject crate = Thing("Crate", 52f, 0.5f, "Breakable", Ground);
        crate.Box(1f, 1f);
        crate.Anim(("Break", 0.4f, "DestroyGameObject"));
        crate.Add<Breakable>(new { hardness = 10 });

        // PortalExit at (0, 0.5) is the start point's position.
        Thing("Portal", 53.5f, 1f).Add<Portal>(new { destination = Obj("PortalExit", 0f, 0.5f).transform });
        // The flying enemy is placed here, at x 123, past the other enemies.
        Thing("FlyingEnemy", 123f, 3f).Add<FlyingEnemy>();
    }

    /// <summary>A ground enemy with its pen: two bounds its obstacle check sees and the player walks through.</summary>
    private static GameObject Walker<T>(string name, float x, object fields) where T : WalkerEnemy
    {
        // Bounds stand 2.5 to either side of the enemy as 0.2 by 2 triggers centred at y 1, on
        // EnemyBounds, which Game.Start makes projectiles ignore.
        foreach (float side in new[] { -2.5f, 2.5f })
            Obj(name + "Bound", x + side, 1f, layer: EnemyBounds).Box(0.2f, 2f, trigger: true);
        // At y 0.4, the 0.8 high box rests on the ground top at 0.
        GameObject enemy = Thing(name, x, 0.4f, "Enemy", EnemyLayer);
        enemy.Box(0.8f, 0.8f);
        enemy.Add<Rigidbody2D>();
        enemy.Anim(("Death", 0.5f, "DestroyGameObject"));
        // obstacleLayer is 64 | 1024 = 1088, so walls and bounds both count, and targetLayer is
        // 256. The per-enemy fields are set after these defaults and replace them: Boar2's speed 2
        // replaces 1.5 and Boar1's range 5 replaces 4, while null changes nothing.
        enemy.Add<T>(new
        {
            maxHealth = 20, damage = 10, speed = 1.5f, timeAttack = 1f, targetDetectionRange = 4f, targetLayer = 1 << PlayerLayer,
            groundLayer = 1 << Ground, obstacleLayer = 1 << Ground | 1 << EnemyBounds,
            groundCheck = Obj("GroundCheck", -0.5f, -0.3f, enemy.transform).transform,
            obstacleCheck = Obj("ObstacleCheck", -0.45f, 0f, enemy.transform).transform,
        }).Set(fields);
        return enemy;
    }

    private static void Boar<T>(string name, float x, object fields) where T : Boar
    {
        GameObject boar = Walker<T>(name, x, fields);
        // The attack trigger is a child centred on the boar, 1 wide against the body's 0.8.
        GameObject attack = Obj(name + "Attack", 0, 0, boar.transform);
        attack.Box(1f, 0.8f, trigger: true);
        attack.Add<BoarAttackCollision>();
    }

    private static void Enemies()
    {
        // Walker and boars stand 8 apart from 57 to 89, then the spider is at 97, the plant at
        // 108, the bee at 115 and the spikes at 120.
        Walker<WalkerEnemy>("WalkerEnemy", 57f, null);
        Boar<Boar>("Boar", 65f, new { speedBoost = 2f, runTime = 2f });
        Boar<Boar1>("Boar1", 73f, new { speedBoost = 2f, runTime = 2f, fleeDistance = 3f, targetDetectionRange = 5f });
        Boar<Boar2>("Boar2", 81f, new { speed = 2f, speedBoost = 3f, runTime = 1.5f });
        Boar<Boar3>("Boar3", 89f, new { speedBoost = 2f, runTime = 2f });

        // Walker already set Spider's defaults; the pool is added and the spider-only fields are
        // set on top, replacing timeAttack 1 with 2.
        GameObject spider = Walker<Spider>("Spider", 97f, null);
        spider.Add<ObjectPool>();
        spider.GetComponent<Spider>().Set(new { timeAttack = 2f, poolSize = 3, laserPrefab = Assets.Laser, firePoint = Obj("FirePoint", -0.6f, 0f, spider.transform).transform });

        // The plant gets EnemyLayer but no tag, unlike the walkers.
        GameObject plant = Thing("Plant", 108f, 0.4f, layer: EnemyLayer);
        plant.Box(0.8f, 0.8f);
        plant.Anim(("Attack", 0.2f, "Shooting"));
        plant.Add<ObjectPool>();
        plant.Add<Plant>(new { range = 5f, targetLayer = 1 << PlayerLayer, bullet = Assets.Pea, pointShooting = Obj("PointShooting", -0.6f, 0f, plant.transform).transform, waitingTime = 1.5f, isLeft = true });

        GameObject bee = Thing("SmallBee", 115f, 2.5f, "Enemy", EnemyLayer);
        bee.Circle(0.3f);
        // A gravity scale of 0 keeps the bee's body from falling.
        bee.Add<Rigidbody2D>(new { gravityScale = 0f });
        bee.Anim();
        bee.Add<Seeker>();
        GameObject detector = Obj("BeeDetector", 0, 0, bee.transform);
        // The detector circle is a child trigger, passed to SmallBee as its attack collider.
        CircleCollider2D attackCircle = detector.Circle(0.8f, trigger: true);
        detector.Add<EnemyDetector>();
        bee.Add<SmallBee>(new
        {
            maxHealth = 10, damage = 10, speed = 2f, timeAttack = 1.5f, patrolRange = 2f, targetDetectionRange = 3f,
            targetLayer = 1 << PlayerLayer, attackCircleCollider = attackCircle, nextWPDistance = 0.2f,
        });

        // Spikes and its end points are children of this root at (120, 0): Spikes sits at (120,
        // 0.4) and the end points at x 118 and 122.
        GameObject spikesRoot = Obj("EnemySpikes", 120f, 0f);
        GameObject spikes = Thing("Spikes", 0, 0.4f, "Enemy", EnemyLayer);
        spikes.transform.SetParent(spikesRoot.transform, false);
        spikes.Box(0.8f, 0.8f);
        spikes.Anim(("Attack", 0.3f, "EnableAttackCollider"), ("Death", 0.5f, "DestroyGameObject"));
        // The attack child is tagged Trap; its trigger box is made inline as colliderAttack.
        GameObject spikesAttack = Obj("SpikesAttack", 0, 0, spikes.transform, tag: "Trap");
        spikes.Add<Enemy_Spikes>(new
        {
            maxHealth = 20, timeAttack = 2f, jumpForce = 2f, numJumps = 1, duration = 1f, parent = spikesRoot.transform,
            colliderAttack = spikesAttack.Box(1f, 1f, trigger: true),
            endPoints = new List<Transform> { Obj("SpikesEnd1", -2f, 0.4f, spikesRoot.transform).transform, Obj("SpikesEnd2", 2f, 0.4f, spikesRoot.transform).transform },
        });
    }
}
