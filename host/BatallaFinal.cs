// "BatallaFinal", the storm boss that FinalDoor starts through BattleResult: a top-down arena on the
// mountain round the storm's eye (the "Pivot"), where the player walks as in the areas. The storm
// (StormIA, on the object tagged "BattleManager" with the battle's BattleManager and FallManager) fires
// fans of death rays from its eye and wind that the key bar answers, and opens its weak point at the
// eye for the Hoover; protection pickups come and go on the spawning cells; walking off the mountain
// is a fall that TempRespawn catches below it; at half life the west side crumbles (phase 2), and at
// low life the storm loads "PlataformFinalBattle".
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static GameObject deathRay, windAttack, stormWeakPoint, protection;

    static void StormPrefabs()
    {
        if (deathRay != null) return;
        // A beam from the eye along its own x axis, 30 units long; its collider comes on after the charge.
        deathRay = Asset("DeathRay", typeof(BoxCollider2D), typeof(DeathRay));
        deathRay.GetComponent<BoxCollider2D>().isTrigger = true;
        deathRay.GetComponent<BoxCollider2D>().size = new Vector2(30, 1.2f);
        deathRay.GetComponent<BoxCollider2D>().offset = new Vector2(15, 0);
        DeathRay ray = deathRay.GetComponent<DeathRay>();
        ParticleSystem Particles(string name) { return Make(name, deathRay.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>(); }
        ray.ChargeSphereRight = Particles("ChargeSphereRight");
        ray.ChargeSphereLeft = Particles("ChargeSphereLeft");
        ray.RayTop = Particles("RayTop");
        ray.RayDown = Particles("RayDown");
        ray.RayCenter = Particles("RayCenter");
        ray.damage = 10;
        ray.shockForcePorcentage = 40;
        ray.shockTime = 1.5f;
        ray.colliderDelay = 1.5f;
        ray.particles = Asset("Electrocutado", typeof(ParticleSystem));

        windAttack = Asset("Viento", typeof(SpriteRenderer), typeof(ParticleSystem));

        // The weak point opens at the eye; the Hoover's beam ending on it hurts the storm.
        stormWeakPoint = Asset("StormWeakPoint", typeof(SpriteRenderer), typeof(CircleCollider2D), typeof(StormWeakPoint));
        stormWeakPoint.tag = "StormWeakPoint";
        stormWeakPoint.GetComponent<CircleCollider2D>().isTrigger = true;
        stormWeakPoint.GetComponent<CircleCollider2D>().radius = 1.5f;
        Make("Brillo", stormWeakPoint.transform, typeof(ParticleSystem));

        protection = Asset("ProteccionAntiTormenta", typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(ProteccionAntiTormenta));
        protection.GetComponent<BoxCollider2D>().isTrigger = true;
        protection.GetComponent<BoxCollider2D>().size = new Vector2(1.5f, 1.5f);
        protection.GetComponent<ProteccionAntiTormenta>().protectionAmount = 30;
    }

    // A trigger box of the arena.
    static GameObject Zone(string name, Vector3 at, Vector2 size, params System.Type[] components)
    {
        GameObject go = Make(name, null, components);
        go.transform.position = at;
        go.AddComponent<BoxCollider2D>().isTrigger = true;
        go.GetComponent<BoxCollider2D>().size = size;
        return go;
    }

    static void BuildBatallaFinal()
    {
        StormPrefabs();
        // The player, the canvas and the camera come as in the areas; the player stands where it is
        // made, at the origin, on the mountain's south side, which is where a fall brings it back.
        GameLoader loader = Loader();
        GameObject start = Make("Initial Player Zone", null, typeof(InitialPlayerZone));
        start.tag = "InitialPlayerZone";
        loader.initialPlayerZone = start.GetComponent<InitialPlayerZone>();

        // The mountain's top, x -18 to 18 and y -5 to 25: leaving it on foot is a fall; its top strip
        // is the side drawn in front of a player who falls behind it; its west third crumbles in phase 2.
        GameObject top = Zone("LadoSuperior", new Vector3(0, 22, 0), new Vector2(36, 6), typeof(SideController));
        Zone("Montana", new Vector3(0, 10, 0), new Vector2(36, 30), typeof(SpriteRenderer), typeof(Animator), typeof(FallCollider))
            .GetComponent<FallCollider>().sideController = top;
        Zone("LadoOeste", new Vector3(-12, 10, 0), new Vector2(12, 30), typeof(TansitionCollider));
        Zone("Caida", new Vector3(0, -40, 0), new Vector2(200, 10), typeof(TempRespawn));

        // The storm's eye, and the rocks that fly round it.
        GameObject eye = Make("OjoDeLaTormenta", null, typeof(SpriteRenderer), typeof(ParticleSystem), typeof(StormScript));
        eye.tag = "Pivot";
        eye.transform.position = new Vector3(0, 10, 0);
        for (int i = 0; i < 2; i++)
        {
            GameObject rock = Make("PiedraVoladora", null, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(PiedraVoladora));
            rock.transform.position = new Vector3(i == 0 ? -14 : 14, 10, 0);
            rock.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
            PiedraVoladora flying = rock.GetComponent<PiedraVoladora>();
            flying.speed = 20;
            flying.angularSpeed = 250;
            flying.radius = 14;
        }

        // Protection pickups come and go on four cells round the eye.
        foreach (Vector3 at in new[] { new Vector3(-10, 2, 0), new Vector3(10, 2, 0), new Vector3(-10, 18, 0), new Vector3(10, 18, 0) })
        {
            GameObject cell = Make("SpawningCellsArea", null, typeof(SpriteRenderer), typeof(SpawningCellsArea));
            cell.transform.position = at;
            cell.GetComponent<SpawningCellsArea>().protectionPrefab = protection;
            cell.GetComponent<SpawningCellsArea>().size = new Vector2(2, 2);
        }

        GameObject storm = Make("BattleManager", null, typeof(BattleManager), typeof(StormIA), typeof(FallManager));
        storm.tag = "BattleManager";
        BattleManager battle = storm.GetComponent<BattleManager>();
        battle.damagePerSecondPorcentage = 1;
        battle.Hoover1 = items["Hoover LV1"].gameObject;
        battle.Hoover2 = items["Hoover LV2"].gameObject;
        battle.Hoover3 = items["Hoover LV3"].gameObject;
        StormIA ai = storm.GetComponent<StormIA>();
        ai.maxLife = 300;
        ai.MountainAnimator = GameObject.Find("Montana").GetComponent<Animator>();
        ai.WindAttackPrefab = windAttack;
        ai.DeathRayPrefab = deathRay;
        ai.WeakPointPrefab = stormWeakPoint;

        BattleHud();
    }

    // The battle's bars: life, protection and the Hoover equipped, and the key bar of the wind attack.
    static void BattleHud()
    {
        GameObject hud = Make("BattleCanvas", null, typeof(Canvas));
        Transform h = hud.transform;
        Make("Vida", h, typeof(Image)).tag = "HP";
        Label("VidaText", h, "100%").gameObject.tag = "healthTxt";
        Make("Proteccion", h, typeof(Image)).tag = "Proteccion";
        Label("ProteccionText", h, "100%").gameObject.tag = "ProteccionTxt";
        Make("HooverEquipado", h, typeof(Image)).tag = "Image";

        GameObject bar = Make("PressBar", h, typeof(Image), typeof(PressBar));
        bar.tag = "PressBar";
        PressBar press = bar.GetComponent<PressBar>();
        press.background = bar.GetComponent<Image>();
        press.bar = Make("PressBarFill", bar.transform, typeof(Image)).GetComponent<Image>();
        press.text = Label("PressBarText", bar.transform).gameObject;
        press.startFill = 0.5f;
        press.addingPoints = 0.1f;
        press.removePoints = 0.05f;
        press.timeToRemove = 0.1f;
    }
}
