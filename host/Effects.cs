// Camera, sound and effects, values only (nothing is drawn or played): the virtual camera at rest until a
// script shakes it, and the camera's view as the trigger that ObjectActivator waits for; the playlist; the
// storm's drops and thunder; the Hoover's sound while its beam is held; and in the areas the water and lava
// ripples, the waterfall, the lamp, the tree drawn before or behind the player, the bushes shown only in view,
// the bubbles on the water, the glowing crystal and the snow that follows the player, the shark's shadow,
// and the battles' backgrounds that move with their camera.
using Cinemachine;
using UnityEngine;
using UnityEngine.Experimental.Rendering.LWRP;
using UnityEngine.Tilemaps;

public static partial class Scenes
{
    static AudioClip Clip(string name, float length) { return new AudioClip { name = name, length = length }; }

    // The prefabs' part, once they are made.
    static void MakeEffects()
    {
        // The noise gains rest at 0 until CameraShake sets them. The camera's view, 20 units high at the lens's
        // size, is a trigger on the Ignore Raycast layer, so that queries pass through it.
        CinemachineVirtualCamera vcam = camera.GetComponent<CameraScritp>().virtual_Camera;
        CinemachineBasicMultiChannelPerlin noise = vcam.GetComponent<CinemachineBasicMultiChannelPerlin>();
        noise.m_AmplitudeGain = 0;
        noise.m_FrequencyGain = 0;
        camera.layer = 2;
        BoxCollider2D view = camera.AddComponent<BoxCollider2D>();
        view.isTrigger = true;
        float height = 2 * vcam.m_Lens.OrthographicSize;
        view.size = new Vector2(height * Screen.width / Screen.height, height);

        gameManager.GetComponent<musicManager>().musicPlaylist = new[] { Clip("Jungle", 120), Clip("Selva", 95), Clip("Marea", 80) };

        // The heavy rain's drops shrink away; the thunder over the screen flashes its lights, and its bolt
        // fades in once its clip keys the flag.
        Tormenta storm = gameManager.GetComponent<Tormenta>();
        GameObject drop = storm.lluvia.GetComponent<RainGenerator>().rain;
        drop.AddComponent<SpriteRenderer>();
        drop.AddComponent<ChangeScale>();
        storm.trueno = Asset("Trueno", typeof(Light2D), typeof(LightThunder));
        LightThunderPro flashes = Make("Relampagos", storm.trueno.transform, typeof(Light2D), typeof(LightThunderPro)).GetComponent<LightThunderPro>();
        flashes.minIntensity = 0.5f; flashes.maxIntensity = 1.5f;
        flashes.minWaitTime = 0.05f; flashes.maxWaitTime = 0.2f;
        flashes.minTruenos = 1; flashes.maxTruenos = 4;
        flashes.minCoolDown = 1; flashes.maxCoolDown = 4;
        GameObject bolt = Make("Rayo", storm.trueno.transform, typeof(SpriteRenderer), typeof(Animator), typeof(LightingBolt), typeof(AnimatorStates));
        AnimatorStates boltStates = bolt.GetComponent<AnimatorStates>();
        boltStates.firstState = "Espera"; boltStates.firstLength = 1.5f; boltStates.nextState = "Rayo";
        boltStates.keyed = bolt.GetComponent<LightingBolt>(); boltStates.keyedBool = "flag";

        // While the beam is held, the Hoover's particles play its intro and then its loop.
        GameObject particles = Asset("HooverParticulas", typeof(ParticleSystem), typeof(Rigidbody2D), typeof(AudioSource), typeof(AudioSource), typeof(HooverAudio));
        particles.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        HooverAudio sound = particles.GetComponent<HooverAudio>();
        AudioSource[] sources = particles.GetComponents<AudioSource>();
        sound.musicIntro = sources[0];
        sound.musicIntro.clip = Clip("HooverIntro", 0.5f);
        sound.musicLoop = sources[1];
        sound.musicLoop.clip = Clip("HooverLoop", 2);
        sound.musicLoop.loop = true;
        foreach (string tier in new[] { "Hoover LV1", "Hoover LV2", "Hoover LV3" })
            items[tier].prefabInScene.GetComponent<Hoover>().particleFromHoover = particles;
    }

    // A tilemap under the area's Grid, tagged, with one tile over a rectangle of cells.
    static Tilemap Pool(GameObject go, string tag, string tile, int x0, int y0, int width, int height)
    {
        go.tag = tag;
        Tilemap map = go.GetComponent<Tilemap>();
        if (map == null) map = go.AddComponent<Tilemap>();
        Tile t = ScriptableObject.CreateInstance<Tile>();
        t.name = tile;
        for (int x = x0; x < x0 + width; x++) for (int y = y0; y < y0 + height; y++) map.SetTile(new Vector3Int(x, y, 0), t);
        return map;
    }

    // Ripples, which WaterEffect fades out once their life is over.
    static GameObject Ripple(string name)
    {
        GameObject go = Asset(name, typeof(SpriteRenderer), typeof(Animator), typeof(WaterEffect));
        go.tag = name;
        return go;
    }

    static GameObject At(GameObject go, float x, float y) { go.transform.position = new Vector3(x, y, 0); return go; }

    static void CrazyJungleEffects()
    {
        // Ripples over the water east of the plot, which becomes the "Water" tilemap, and over a lava pool
        // north-east of the start.
        Pool(GameObject.Find("Water"), "Water", "Agua", 400, 380, 10, 10);
        WaterEffectGenerator water = At(Make("Efectos Agua", null, typeof(WaterEffectGenerator)), 405, 385).GetComponent<WaterEffectGenerator>();
        water.Area = new Vector3(10, 10, 0);
        water.MaXAmount = 20;
        water.obj = Ripple("WaterEffect");
        Pool(Make("Lava", GameObject.Find("Grid").transform, typeof(Tilemap)), "Lava", "Lava", 410, 428, 6, 6);
        LavaEffectGenerator lava = At(Make("Efectos Lava", null, typeof(LavaEffectGenerator)), 413, 431).GetComponent<LavaEffectGenerator>();
        lava.Area = new Vector3(6, 6, 0);
        lava.MaXAmount = 15;
        lava.obj = Ripple("LavaEffect");

        // The waterfall north of the water sounds louder the nearer the player is.
        GameObject fall = At(Make("Cascada", null, typeof(CircleCollider2D), typeof(AudioSource), typeof(ProximitySound)), 405, 393);
        fall.GetComponent<CircleCollider2D>().isTrigger = true;
        fall.GetComponent<CircleCollider2D>().radius = 4;
        fall.GetComponent<AudioSource>().clip = Clip("Cascada", 10);
        fall.GetComponent<AudioSource>().loop = true;
        fall.GetComponent<ProximitySound>().cascaditaPerrona = fall.GetComponent<AudioSource>();
        fall.GetComponent<ProximitySound>().radioCirculitoCascada = fall.GetComponent<CircleCollider2D>();

        // The lamp by the mine's door lights up while the player walks by.
        GameObject lamp = At(Make("Farol", null, typeof(BoxCollider2D), typeof(Light2D), typeof(AudioSource), typeof(WalkByLight)), 388, 412);
        lamp.GetComponent<BoxCollider2D>().isTrigger = true;
        lamp.GetComponent<BoxCollider2D>().size = new Vector2(2, 2);
        lamp.GetComponent<Light2D>().intensity = 0;
        lamp.GetComponent<AudioSource>().clip = Clip("Farol", 0.3f);
        WalkByLight walkBy = lamp.GetComponent<WalkByLight>();
        walkBy.actualLight = lamp.GetComponent<Light2D>();
        walkBy.radioCirculito = lamp.GetComponent<BoxCollider2D>();
        walkBy.lightSound = lamp.GetComponent<AudioSource>();

        // The tree is drawn over a player above its foot and under one below it.
        GameObject tree = GameObject.Find("Arbol");
        tree.GetComponent<SpriteRenderer>().sortingOrder = 2;
        FrontBehindRederer depth = tree.AddComponent<FrontBehindRederer>();
        depth.objectSpriteRenderer = tree.GetComponent<SpriteRenderer>();
        depth.obj = tree;

        // Bushes scattered round an outline east of the plot, hidden but while the camera's view is over them.
        GameObject bush = Asset("Arbusto", typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(BoxCollider2D));
        bush.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
        bush.GetComponent<BoxCollider2D>().isTrigger = true;
        GameObject bushes = At(Make("Arbustos", null, typeof(PolygonCollider2D), typeof(GeneradorRandomObj)), 420, 405);
        PolygonCollider2D outline = bushes.GetComponent<PolygonCollider2D>();
        outline.points = new[] { new Vector2(-3, -3), new Vector2(3, -3), new Vector2(3, 3), new Vector2(-3, 3) };
        outline.enabled = false;
        GeneradorRandomObj scatter = bushes.GetComponent<GeneradorRandomObj>();
        scatter.obj = bush;
        scatter.Area = outline;
        scatter.Amount = 9;
        scatter.NoiseMinMax_X = new Vector2(-1, 1);
        scatter.NoiseMinMax_Y = new Vector2(-1, 1);
        GameObject activator = At(Make("Activador", null, typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(ObjectActivator)), 420, 405);
        activator.tag = "Activador";
        activator.layer = ActivatorLayer;
        activator.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        activator.GetComponent<BoxCollider2D>().isTrigger = true;
        activator.GetComponent<BoxCollider2D>().size = new Vector2(10, 10);

        // Bubbles come up on the water's surface and pop.
        GameObject bubble = Asset("Burbuja", typeof(SpriteRenderer), typeof(Animator), typeof(AnimatorStates));
        AnimatorStates states = bubble.GetComponent<AnimatorStates>();
        states.firstState = "Burbuja"; states.firstLength = 1.5f; states.nextState = "Reventar";
        states.onEnter = ScriptableObject.CreateInstance<DestroyAfterPlay>();
        SpawnRandomObjectsOnASurface surface = GameObject.Find("Wrasp").AddComponent<SpawnRandomObjectsOnASurface>();
        surface.obj = bubble;
        surface.Amount = 2;
        surface.time = 3;
    }

    static void IcelandEffects()
    {
        // A crystal that glows brighter the nearer the player is, and snow that keeps to the player.
        GameObject crystal = At(Make("Cristal", null, typeof(CircleCollider2D), typeof(Light2D), typeof(CircleByLight)), 108, 99);
        crystal.GetComponent<CircleCollider2D>().isTrigger = true;
        crystal.GetComponent<CircleCollider2D>().radius = 3;
        crystal.GetComponent<Light2D>().intensity = 0;
        crystal.GetComponent<CircleByLight>().actualLight = crystal.GetComponent<Light2D>();
        crystal.GetComponent<CircleByLight>().radioCirculito = crystal.GetComponent<CircleCollider2D>();
        GameObject snow = At(Make("Nevada", null, typeof(ParticleSystem), typeof(Rigidbody2D), typeof(FollowPlayer)), 100, 100);
        snow.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
    }

    // The shark's shadow keeps below it.
    static void SharkShadow(GameObject shark)
    {
        GameObject shadow = Make("Sombra Sharkwer", null, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(Follow));
        shadow.transform.position = shark.transform.position + new Vector3(0, -0.6f, 0);
        shadow.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        shadow.GetComponent<Follow>().dadRigidbody = shark.GetComponent<Rigidbody2D>();
    }

    // A platform stage's far background and nearer hills, which move by a part of the camera's movement.
    static void StageBackdrop(GameObject cam)
    {
        Parallax far = At(Make("Fondo", null, typeof(SpriteRenderer), typeof(Parallax)), cam.transform.position.x, cam.transform.position.y).GetComponent<Parallax>();
        far.cam = cam;
        far.parallaxEffect = new Vector2(0.9f, 0.9f);
        At(Make("Colinas", null, typeof(SpriteRenderer), typeof(AutoParallax)), cam.transform.position.x, cam.transform.position.y - 6)
            .GetComponent<AutoParallax>().parallaxEffect = new Vector2(0.5f, 0.5f);
    }
}
