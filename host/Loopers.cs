// The loopers, the enemies of the areas: Looper_1 with its beam, Looper2 with its punch, earthquake
// and weak point, and Looper_3 with its lightning; and the generator that spawns them in an area.
using UnityEngine;
using UnityEngine.Tilemaps;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// The three looper prefabs, filled by MakeLoopers and read by Enemies; Enemies hands over null
    /// prefabs if MakeLoopers has not run first.
    /// </summary>
    static GameObject looper1Prefab, looper2Prefab, looper3Prefab;

    // A looper's body: its script, field of view and life bar; a trigger body lets the player through.
    static GameObject LooperBody<T>(string name, Looper.LooperType type, bool hooverable, bool trigger) where T : Looper
    {
        // The script is added as the type argument T, so the GetComponent<T> further down finds
        // the caller's own looper class.
        GameObject go = Asset(name, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(Animator), typeof(FieldOfView), typeof(T));
        go.tag = "Looper";
        // Zero gravity keeps the body from falling in the top-down areas; it moves only by its
        // script.
        go.GetComponent<Rigidbody2D>().gravityScale = 0;
        go.GetComponent<BoxCollider2D>().isTrigger = trigger;
        go.GetComponent<FieldOfView>().viewRadius = 8;
        go.GetComponent<FieldOfView>().viewAngle = 120;
        GameObject canvas = Make("LifeCanvas", go.transform, typeof(Canvas));
        GameObject slider = Make("LifeSlider", canvas.transform, typeof(Slider));
        T l = go.GetComponent<T>();
        l.lifeCanvas = canvas.GetComponent<Canvas>();
        l.lifeSlider = slider.GetComponent<Slider>();
        // Shared defaults for every looper; MakeLoopers overrides some afterward, e.g. Looper2's
        // attackDistance 6 becomes 5 and Looper_3's stoppingDistance 1.5 becomes 2.
        l.speed = 2; l.stoppingDistance = 1.5f; l.chaseRadius = 10; l.life = 20; l.deathDelayTime = 0.5f;
        l.isDamagableWithHoover = hooverable; l.attackDistance = 6; l.type = type;
        return go;
    }

    static void MakeLoopers()
    {
        // Looper_1 and its beam.
        GameObject beam = Asset("EnemyHoover", typeof(LineRenderer), typeof(EnemyHoover));
        beam.tag = "EnemyHoover";
        // Looper_1 can be hurt by the hoover and has a trigger body.
        looper1Prefab = LooperBody<Looper_1>("Looper_1", Looper.LooperType.looper1, true, true);
        Looper_1 l1 = looper1Prefab.GetComponent<Looper_1>();
        l1.weapon = beam; l1.Damage = 4; l1.aimSpeed = 5; l1.shootRange = 5; l1.attackDelay = 0.5f;

        // Looper2: weak point child, punch slash and earthquake.
        looper2Prefab = LooperBody<Looper2>("Looper2", Looper.LooperType.looper2, false, false);
        Looper2 l2 = looper2Prefab.GetComponent<Looper2>();
        // The weak point is a child of the Looper2 prefab, so each copy of the prefab carries its
        // own weak point.
        GameObject wp = Make("WeakPoint", looper2Prefab.transform, typeof(BoxCollider2D), typeof(WeakPoint));
        wp.tag = "WeakPoint";
        wp.GetComponent<BoxCollider2D>().isTrigger = true;
        wp.GetComponent<WeakPoint>().looper = looper2Prefab;
        wp.GetComponent<WeakPoint>().hitParticles = Asset("HitParticles", typeof(LifeCo));
        // The hit particles and the punch slash each get a short LifeCo life: 0.5 s for the
        // particles, 0.3 s for the slash.
        wp.GetComponent<WeakPoint>().hitParticles.GetComponent<LifeCo>().life = 0.5f;
        l2.weakPoint = wp;
        GameObject slash = Asset("PunchSlash", typeof(LifeCo));
        slash.GetComponent<LifeCo>().life = 0.3f;
        // The fist's 1.5 by 1.5 collider is a child of the slash, so it travels and ends with the
        // slash.
        GameObject fist = Make("Fist", slash.transform, typeof(BoxCollider2D), typeof(PowerPunch));
        fist.GetComponent<BoxCollider2D>().size = new Vector2(1.5f, 1.5f);
        l2.punchSlash = slash; l2.punchDistance = 1.5f; l2.punchDistanceFromBody = new Vector2(1, 1); l2.damagePorcentagePunch = 3; l2.punchWaitTime = 1;
        GameObject quake = Asset("Earthquake");
        // The wave circle is scaled 4 times in x and y and spreads at velocity 6 from the quake's
        // centre.
        GameObject wave = Make("Wave", quake.transform, typeof(CircleCollider2D), typeof(ExpansiveWave));
        wave.transform.localScale = new Vector3(4, 4, 1);
        wave.GetComponent<CircleCollider2D>().isTrigger = true;
        wave.GetComponent<ExpansiveWave>().velocity = 6;
        // Looper2 quakes within 5 units and punches within 1.5, so the punch is reserved for close
        // range.
        l2.earthquake = quake; l2.earthquakeDistance = 5; l2.scale = 3; l2.shockForcePorcentage = 50; l2.delayBeforeEarthquake = 0.5f;
        l2.earthquakeCoolDown = 3; l2.shockTime = 1; l2.attackDistance = 5;

        // Looper_3 and its bolt.
        looper3Prefab = LooperBody<Looper_3>("Looper_3", Looper.LooperType.looper3, true, false);
        Looper_3 l3 = looper3Prefab.GetComponent<Looper_3>();
        l3.particlesFromLooper = Asset("ChargeParticles");
        GameObject bolt = Asset("ElectricBolt", typeof(BoxCollider2D), typeof(ElectricBolt));
        bolt.GetComponent<BoxCollider2D>().isTrigger = true;
        bolt.GetComponent<BoxCollider2D>().size = new Vector2(1, 3);
        // Thunder is a child of the bolt, so a copy of the bolt brings its own thunder object.
        bolt.GetComponent<ElectricBolt>().thunder = Make("Thunder", bolt.transform);
        bolt.GetComponent<ElectricBolt>().particles = Asset("ShockParticles", typeof(LifeCo));
        bolt.GetComponent<ElectricBolt>().damage = 2;
        // A zero x offset and a y offset of -1 place the strike one unit below the looper, not to
        // either side.
        l3.shockThunder = bolt; l3.attackOffsetX = 0; l3.attackOffsetY = -1; l3.delayAttacks = 0.5f; l3.coolDown = 2;
        l3.shockTime = 1; l3.attackDuration = 1; l3.dischargeTime = 1; l3.stoppingDistance = 2;
    }

    // An enemy generator over a small rectangle, and the manager that fills it by the zone's level.
    static void Enemies(Vector3 at, int zoneLevel)
    {
        GameObject generator = Make("EnemyGenerator", null, typeof(EnemyGenerator));
        generator.tag = "EnemyGenerator";
        generator.transform.position = at;
        // The generator covers a 2 by 2 rectangle around its position.
        generator.GetComponent<EnemyGenerator>().Area = new Vector3(2, 2, 0);

        GameObject manager = Make("EnemyGeneratorManager", null, typeof(EnemyGeneratorManager));
        manager.tag = "EnemyGeneratorManager";
        EnemyGeneratorManager m = manager.GetComponent<EnemyGeneratorManager>();
        // GameObject.Find returns null when no active object named "Exterior" is in the scene, and
        // the GetComponent call then throws; the area's tilemaps must be built before Enemies is
        // called.
        m.tilemap = GameObject.Find("Exterior").GetComponent<Tilemap>();
        m.zoneLevel = zoneLevel;
        // The flags combine all three looper kinds, and each amount is 1, so the manager may spawn
        // one of each.
        m.loopers = EnemyGeneratorManager.Loopers.Looper1 | EnemyGeneratorManager.Loopers.Looper2 | EnemyGeneratorManager.Loopers.Looper3;
        m.Looper1Amount = m.Looper2Amount = m.Looper3Amount = 1;
        m.Looper1Prefab = looper1Prefab;
        m.Looper2Prefab = looper2Prefab;
        m.Looper3Prefab = looper3Prefab;
    }
}
