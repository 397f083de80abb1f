// The editor's part of each scene, made in code: the objects that the scene holds, with the
// inspector values and references that the scripts read, and the prefabs that they copy. Art and
// sound are blank placeholders (empty Font and AudioClip objects).
using System;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Host.Boot receives this list, and each scene's build index is its position in it. Level also
    /// uses that position to choose the enemy's gun, so reordering the names changes which level
    /// gets which weapon.
    /// </summary>
    public static readonly string[] BuildList =
    {
        "TitleScreen", "LevelSelection", "Tutorial Final", "OpeningScene", "Enclosure", "ThrowbACK",
        "Scene2", "Scene3", "HellInTheCell", "Behind", "Transition", "The End",
    };

    /// <summary>
    /// Called with the scene name each time a scene loads, after the previous scene's objects are
    /// cleared. The two menus get only an object holding ChangeLevel, Transition gets one screen
    /// object, and every other name becomes a level.
    /// </summary>
    public static void Build(string name)
    {
        if (name == "TitleScreen" || name == "LevelSelection")
        {
            new GameObject("Menu").AddComponent<ChangeLevel>();
        }
        else if (name == "Transition")
        {
            var screen = new GameObject("Screen");
            // The transition's text and audio source sit on the same object as the script.
            var transition = screen.AddComponent<EndTransition>();
            transition.text = screen.AddComponent<Text>();
            transition.Aud = screen.AddComponent<AudioSource>();
        }
        else
        {
            Level(name);
        }
    }

    /// <summary>The player faces +z from the origin; a white wall stands 20 ahead, the enemy 15 away at 15 degrees.</summary>
    static void Level(string name)
    {
        // Prefabs are rebuilt on every load and taken out of the scene, so they receive no
        // messages until Instantiate copies them.
        GameObject spark = Host.Prefab(new GameObject("Spark"));
        GameObject explosion = Host.Prefab(new GameObject("Explosion"));
        GameObject ragdoll = Host.Prefab(new GameObject("Ragdoll"));
        GameObject shattered = Host.Prefab(new GameObject("ShatteredWindow"));
        shattered.AddComponent<Rigidbody>();
        shattered.AddComponent<AddForce>();
        GameObject hook = Host.Prefab(Make("Hook", "Hook", Vector3.zero, new Vector3(1, 1, 1)));
        hook.AddComponent<Rigidbody>();
        hook.AddComponent<LineRenderer>();
        hook.AddComponent<HookCode>();
        GameObject bullet = Shot("Bullet", "Bullet", 60, spark);
        GameObject enemyBullet = Shot("EnemyBullet", "EnemyBullet", 20, spark);
        GameObject melee = Host.Prefab(Make("Melee", "Melee", Vector3.zero, new Vector3(1.5f, 1.5f, 1.5f)));
        // Each pickup uses its tag as its name. The order 0 to 3 (handgun, shotgun, machine gun,
        // bat) is also used by the thrown copies, both weapon arrays and the placed pickups.
        GameObject[] pickups = { Pickup("HandGun"), Pickup("ShotGun"), Pickup("MachineGun"), Pickup("Bat") };
        var thrown = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            // For example, pickups[1] gives ThrownShotGun, a slower Bullet-tagged shot marked as
            // throwable.
            thrown[i] = Shot("Thrown" + pickups[i].name, "Bullet", 30, spark);
            thrown[i].GetComponent<BulletCode>().Throwable = true;
        }

        // The centre height 0.95 and box height 2 put the player's feet at -0.05. The floor,
        // centred at -5 and 10 tall, has its top at 0, so the player starts 0.05 into it.
        GameObject player = Make("Player", "Player", new Vector3(0, 0.95f, 0), new Vector3(1, 2, 1));
        var body = player.AddComponent<Rigidbody>();
        body.useGravity = true;
        body.constraints = RigidbodyConstraints.FreezeRotation;
        var voice = player.AddComponent<AudioSource>();
        // The eye sits at 0.95 + 0.6 = 1.55, the same height the pickups are placed at.
        GameObject view = Child("Main Camera", "MainCamera", player, new Vector3(0, 0.6f, 0));
        view.AddComponent<Camera>();
        GameObject shootPos = Child("ShootPos", "Shoot", view, new Vector3(0, -0.1f, 0.6f));
        shootPos.AddComponent<Animator>();
        var hud = new GameObject("HUD");
        // This one HUD text is shared by Controller and PlayerShoot. The slider and image go on
        // the same HUD object.
        var text = hud.AddComponent<Text>();

        var controller = player.AddComponent<Controller>();
        controller.UpDownRange = 80;
        controller.SlowMo = 1;
        controller.GrappleSpeed = 100;
        controller.AirSpeed = 5;
        controller.Gravity = 1;
        controller.uitext = text;
        controller.Aud1 = voice;
        controller.Hook = hook;
        controller.LockCursor = true;
        controller.ShootPos = shootPos;

        var shoot = shootPos.AddComponent<PlayerShoot>();
        shoot.Bullet = bullet;
        shoot.ThrownGun = thrown;
        shoot.uitext = text;
        shoot.Slider = hud.AddComponent<Slider>();
        // Melee is slotted in at index 2, so the player's weapon indices differ from the pickup
        // indices from there on.
        shoot.Weapons = new[] { pickups[0], pickups[1], melee, pickups[2], pickups[3] };
        shoot.SliderClamp = 8;
        shoot.aud = voice;
        shoot.clips = new[] { new AudioClip(), new AudioClip(), new AudioClip() };
        shoot.ammoOut = voice;
        shoot.AnimatedHand = shootPos;
        shoot.ParticalPos = shootPos;
        shoot.Explosion = explosion;

        var end = player.AddComponent<EndLevel>();
        end.Aud = voice;
        end.imag = hud.AddComponent<Image>();
        end.font1 = new Font();
        end.font2 = new Font();
        end.timer = 1;
        end.tutorial = name == "Tutorial Final";
        end.theEnd = name == "The End";

        Make("NavTarget", "Target", Vector3.zero);
        Make("Floor", "Floor", new Vector3(0, -5, 0), new Vector3(200, 10, 200));
        // Centred at z 20.5 with depth 1, the wall's near face is at z 20. It spans x -30 to 30
        // and height 0 to 20.
        Make("Wall", "Wall", new Vector3(0, 10, 20.5f), new Vector3(60, 20, 1));
        var music = new GameObject("Music");
        music.AddComponent<AudioSource>();
        music.AddComponent<Playsound>();
        // The End gets no enemy, pickups, window or tutorial box, and end.Enemy stays unset.
        if (end.theEnd)
        {
            return;
        }

        // Around(15, 15, 1) gives about (3.88, 1, 14.49). With a box 2 tall, the enemy's feet rest
        // at height 0.
        GameObject enemy = Make("Enemy", "Enemy", Around(15, 15, 1), new Vector3(1, 2, 1));
        enemy.AddComponent<Rigidbody>();
        enemy.AddComponent<NavMeshAgent>().speed = 1.5f;
        enemy.AddComponent<Animator>();
        GameObject bulletPos = Child("BulletPos", "Untagged", enemy, new Vector3(0, 0.5f, 0));
        var enemyShoot = bulletPos.AddComponent<EnemyShoot>();
        enemyShoot.Bullet = enemyBullet;
        enemyShoot.ShootTimer = 1;
        enemyShoot.EnemeyCurrent = enemy;
        enemyShoot.Weapons = new[] { pickups[0], pickups[1], pickups[2] };
        // The tutorial and the opening level carry the handgun; later levels take turns.
        int weapon = Math.Max(0, Array.IndexOf(BuildList, name) - 3) % 3;
        // Enclosure (index 4) gives 1, the shotgun. ThrowbACK (5) gives 2, the machine gun. Scene2
        // (6) wraps back to 0.
        enemyShoot.UsingHandgun = weapon == 0;
        enemyShoot.UsingShotgun = weapon == 1;
        enemyShoot.UsingMachineGun = weapon == 2;
        var foe = enemy.AddComponent<Enemy>();
        foe.EnemyRagDoll = ragdoll;
        foe.BulletPos = bulletPos;
        end.Enemy = enemy;

        float[] angles = { 30, 60, -60, -90 };
        for (int i = 0; i < 4; i++)
        {
            // The copies stand 5 from the origin at eye height 1.55. Each copy's name is set to
            // its prefab's name.
            UnityEngine.Object.Instantiate(pickups[i], Around(angles[i], 5, 1.55f), Quaternion.identity).name = pickups[i].name;
        }
        // At -30 degrees and 6 away, the window's centre is about (-3, 1.5, 5.20).
        GameObject window = Make("Window", "Breakable", Around(-30, 6, 1.5f), new Vector3(2, 2, 1));
        window.AddComponent<Rigidbody>();
        window.AddComponent<WindowShatter>().ShatterWindow = shattered;
        if (end.tutorial)
        {
            // The tutorial box has no collider, because no box size is passed.
            var hint = Make("TutorialBox", "Untagged", new Vector3(0, 1, 3)).AddComponent<TurotialBox>();
            hint.TutorialText = new GameObject("Hint").AddComponent<Text>();
        }
    }

    static GameObject Make(string name, string tag, Vector3 position, Vector3 box = default)
    {
        var made = new GameObject(name) { tag = tag };
        made.transform.position = position;
        // Leaving box at its default of zero gives magnitude 0, so no BoxCollider is added. Any
        // non-zero size adds one.
        if (box.magnitude > 0)
        {
            made.AddComponent<BoxCollider>().size = box;
        }
        return made;
    }

    static GameObject Child(string name, string tag, GameObject parent, Vector3 localPosition)
    {
        // The child is made at the origin and then parented. Its localPosition then places it
        // relative to the parent, so it follows the parent's moves.
        GameObject child = Make(name, tag, Vector3.zero);
        child.transform.SetParent(parent.transform);
        child.transform.localPosition = localPosition;
        return child;
    }

    /// <summary>A point at that many degrees from +z, that far from the origin, at that height.</summary>
    static Vector3 Around(float degrees, float distance, float height)
    {
        // Around(90, 5, 1) gives about (5, 1, 0), and Around(0, 20, 0) gives (0, 0, 20).
        return new Vector3(MathF.Sin(degrees * Mathf.Deg2Rad) * distance, height, MathF.Cos(degrees * Mathf.Deg2Rad) * distance);
    }

    static GameObject Shot(string name, string tag, float speed, GameObject spark)
    {
        // All shots share one 0.3 box and the same spark prefab. Only the name, tag and Speed
        // differ.
        GameObject shot = Host.Prefab(Make(name, tag, Vector3.zero, new Vector3(0.3f, 0.3f, 0.3f)));
        shot.AddComponent<Rigidbody>();
        var code = shot.AddComponent<BulletCode>();
        code.Speed = speed;
        code.HitPart = spark;
        return shot;
    }

    static GameObject Pickup(string tag)
    {
        GameObject pickup = Host.Prefab(Make(tag, tag, Vector3.zero, new Vector3(0.5f, 0.5f, 0.5f)));
        pickup.AddComponent<Rigidbody>();
        var gun = pickup.AddComponent<Gun>();
        gun.aud = pickup.AddComponent<AudioSource>();
        gun.Speed = 1000;
        // This is the pickup object itself, returned through its Gun.
        return gun.gameObject;
    }
}
