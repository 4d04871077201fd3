/*
 * Builds every prefab and data object the scenes read and keeps them in static fields, so Make has
 * to run before any scene is built. Bullets come from one helper that picks a circle or a box
 * collider. Each skin's player prefab is built by Player, which wires the rock prefab into its
 * attack controller, so the bullets are made before the skin loop. Skins and levels are
 * ScriptableObject lists whose entries are filled through Build.Set.
 */
using System.Collections.Generic;
using UnityEngine;
using static Build;

/// <summary>
/// The project's assets: made while no scene is loaded, so they are prefabs and data, never run themselves.
/// Art is a blank placeholder: sprites, materials and clips are named empty objects.
/// </summary>
public static class Assets
{
    public static SkinsData Skins;
    public static LevelsData Levels;
    public static GameObject Rock, Pea, Laser;
    public static Material Transition, Locked, Default;
    public static AudioClip HomeMusic, LevelMusic, Click, Victory, Lose;
    public static Sprite ToggleOn, ToggleOff;
    /// <summary>
    /// Indexed by skin id: the loop in Make makes one skin per entry, so three skins, ids 0 to 2,
    /// priced 0, 60 and 150.
    /// </summary>
    public static readonly int[] Prices = { 0, 60, 150 };

    public static void Make()
    {
        Transition = new Material("ScreenTransition");
        Locked = new Material("SkinLocked");
        Default = new Material("SpriteDefault");
        HomeMusic = new AudioClip("HomeMusic");
        LevelMusic = new AudioClip("LevelMusic");
        Click = new AudioClip("UIClick");
        Victory = new AudioClip("Victory");
        Lose = new AudioClip("Lose");
        ToggleOn = new Sprite("ToggleOn");
        ToggleOff = new Sprite("ToggleOff");
        // Order matters: Player reads Rock when the skins are built below, so Rock must already be
        // set.
        Rock = Bullet<Rock>("Rock", 0.2f, new { speed = 6f, damage = 10, maxTime = 1.5f });
        // Only Rock is moved to the Projectile layer; Pea and Laser keep layer 0 from Obj.
        Rock.layer = Projectile;
        Pea = Bullet<Pea>("Pea", 0.15f, new { speed = 4f, damage = 10, maxTime = 3f });
        Laser = Bullet<Laser>("Laser", 0f, new { speed = 8f, damage = 10, maxTime = 1f });

        Skins = ScriptableObject.CreateInstance<SkinsData>();
        Skins.skinList = new List<SkinData>();
        for (int i = 0; i < Prices.Length; i++)
        {
            Skins.skinList.Add(ScriptableObject.CreateInstance<SkinData>()
                .Set(new { idSkin = i, price = Prices[i], icon = new Sprite("Icon" + i), skinPrefabs = Player(i) }));
        }

        Levels = ScriptableObject.CreateInstance<LevelsData>();
        Levels.levelList = new List<LevelData>();
        // Three levels, ids 0 to 2; Game.Start registers one Level scene per entry.
        for (int i = 0; i < 3; i++)
        {
            Levels.levelList.Add(ScriptableObject.CreateInstance<LevelData>().Set(new { idLevel = i }));
        }
    }

    /// <summary>
    /// A radius above zero gives a trigger circle; zero or less gives a 0.6 by 0.1 trigger box, as
    /// for Laser. The anonymous fields go through Set, so each name must match a field or writable
    /// property of T or one of its base classes.
    /// </summary>
    private static GameObject Bullet<T>(string name, float radius, object fields) where T : Bullet
    {
        GameObject bullet = Obj(name);
        bullet.Sprite(name);
        if (radius > 0) bullet.Circle(radius, trigger: true);
        else bullet.Box(0.6f, 0.1f, trigger: true);
        bullet.Add<T>(fields);
        return bullet;
    }

    /// <summary>The player prefab of one skin.</summary>
    private static GameObject Player(int skin)
    {
        // New materials are made on each call, so each skin's prefab gets its own pair.
        var noFriction = new PhysicsMaterial2D("NoFriction") { friction = 0f };
        var fullFriction = new PhysicsMaterial2D("FullFriction") { friction = 1f };
        GameObject p = Obj("Player" + skin, tag: "Player", layer: PlayerLayer);
        p.Add<PlayerManager>();
        p.Add<Rigidbody2D>(new { sharedMaterial = noFriction });
        p.Box(0.8f, 1f);
        p.Sprite("Player" + skin);
        p.Anim(("attack", 0.15f, "Punch"), ("attack", 0.4f, "ResetStateToIdle"), ("attackWalk", 0.4f, "ResetStateToIdle"),
            ("throwing", 0.15f, "SpawnRock"), ("throwing", 0.4f, "ResetStateToIdle"));
        // Masks are ints here, 1 << 6 = 64 and 1 << 7 = 128; Set turns them into LayerMask when
        // the field has that type.
        p.Add<PlayerMovement>(new { groundLayer = 1 << Ground, pushableLayer = 1 << Pushable, noFriction, fullFriction });
        p.Add<Damageable>();
        p.Add<PlayerAnimatorHandler>();
        GameObject hitbox = Obj("PunchHitbox", 0.6f, 0f, p.transform);
        BoxCollider2D hitCollider = hitbox.Box(0.6f, 0.8f, trigger: true);
        hitbox.Add<AttackCollisionDetector>();
        GameObject spawn = Obj("RockSpawnPoint", 0.6f, 0.2f, p.transform);
        p.Add<ObjectPool>();
        p.Add<PlayerAttackController>(new { damage = 10, rockSpawnPoint = spawn.transform, rockPrefab = Rock, _collider2D = hitCollider });
        p.Add<PowerUp>(new { speedBoost = 2f, jumpBoost = 2f, damageBoost = 10 });
        var slots = new List<SlotContainer>();
        for (int i = 0; i < 2; i++)
        {
            // Two key slots above the head: i = 0 gives x = -0.3 and i = 1 gives x = 0.3, both at
            // y = 0.9.
            slots.Add(New<SlotContainer>(new { slotPosition = Obj("KeySlot" + (i + 1), -0.3f + 0.6f * i, 0.9f, p.transform).transform }));
        }
        p.Add<KeyDoorController>(new { slotContainers = slots });
        return p;
    }
}
