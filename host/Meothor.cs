// The Elder stone of CrazyJungle and the Meothor battle it starts: a platform stage that climbs
// while the camera scrolls up, the boss's falling balls and fists, and the Elder stone at the top.
// The battle scenes share the battle's result carrier, the platform player and the stage's camera,
// canvas and platforms made here.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static GameObject battleResult;

    // The object that carries a battle across the two scene loads, found by its tag at the end.
    static GameObject BattleResultPrefab()
    {
        if (battleResult == null)
        {
            battleResult = Asset("BattleResult", typeof(BattleResult));
            battleResult.tag = "BattleResult";
        }
        return battleResult;
    }

    // In CrazyJungle: inside its trigger, releasing Y (q) starts the Meothor battle.
    static void ElderStone(Vector3 at)
    {
        GameObject stone = Make("Elder Stone", null, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(AudioSource), typeof(SceneElderStone));
        stone.transform.position = at;
        stone.GetComponent<BoxCollider2D>().isTrigger = true;
        stone.GetComponent<BoxCollider2D>().size = new Vector2(3, 3);
        stone.GetComponent<SceneElderStone>().BattleResults = BattleResultPrefab();
        stone.GetComponent<SceneElderStone>().saw = new AudioClip { name = "Saw" };
    }

    // ---- the platform stages ----

    // The stage's camera, scrolling up from where it stands; the clouds keep to its height.
    static GameObject StageCamera(Vector3 at, float speed)
    {
        GameObject cam = Make("Main Camera", null, typeof(Camera), typeof(PlatformCameraMovement), typeof(PlatformCameraShake));
        cam.tag = "MainCamera";
        cam.transform.position = at;
        cam.GetComponent<Camera>().orthographicSize = 10;
        cam.GetComponent<PlatformCameraMovement>().speed = speed;
        Make("Clouds", null, typeof(SpriteRenderer), typeof(PlatformClouds)).transform.position = new Vector3(at.x, at.y, 0);
        StageBackdrop(cam);
        return cam;
    }

    // The stage's canvas: the loading screen that takes the player back, and the finish screen.
    static GameObject StageCanvas(out GameObject finish, out GameObject finishImage)
    {
        GameObject canvas = Make("Canvas", null, typeof(Canvas), typeof(LoadingScene));
        canvas.tag = "canvas";
        LoadingScene loading = canvas.GetComponent<LoadingScene>();
        loading.LoadingScreen = Hidden(Make("LoadingScreen", canvas.transform));
        SetPrivate(loading, "percentText", Label("Percent", loading.LoadingScreen.transform));
        SetPrivate(loading, "progressImage", Make("Progress", loading.LoadingScreen.transform, typeof(Image)).GetComponent<Image>());
        finish = Hidden(Make("FinishCanvas", canvas.transform));
        finishImage = Make("FinishImage", finish.transform, typeof(Image), typeof(Animator));
        return canvas;
    }

    // The platform player: a dynamic box that gravity pulls onto the platforms.
    static GameObject PlatformPlayer(Vector3 at, System.Type controller)
    {
        GameObject go = Make("Platform Player", null, typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(SpriteRenderer), typeof(Animator), controller);
        go.tag = "Platform Player";
        go.transform.position = at;
        go.GetComponent<Rigidbody2D>().gravityScale = 3;
        go.GetComponent<BoxCollider2D>().size = new Vector2(0.8f, 1.6f);
        return go;
    }

    // A platform the player stands on; a moving one goes back and forth to its target.
    static GameObject Platform(Vector3 at, float width, Vector3? movesTo = null)
    {
        GameObject go = Make(movesTo == null ? "Platform" : "MovingPlatform", null, typeof(SpriteRenderer), typeof(BoxCollider2D));
        go.tag = movesTo == null ? "Platform" : "MovingPlatform";
        go.transform.position = at;
        go.GetComponent<BoxCollider2D>().size = new Vector2(width, 1);
        if (movesTo != null)
        {
            PlatafromaMovil moving = go.AddComponent<PlatafromaMovil>();
            moving.target = Make("Target", go.transform).transform;
            moving.target.position = movesTo.Value;
            moving.speed = 2;
        }
        return go;
    }

    // The ground, two steps up to the right where the stone stands, and a moving platform to the left.
    static void StageSteps()
    {
        Platform(new Vector3(0, -4.5f, 0), 8);
        Platform(new Vector3(8, -1.5f, 0), 4);
        Platform(new Vector3(14, 1.5f, 0), 4);
        Platform(new Vector3(-7, 0, 0), 3, new Vector3(-11, 0, 0));
    }

    // A marker that warns where an attack comes in, and fades.
    static GameObject PointMarker()
    {
        GameObject point = Asset("Point", typeof(SpriteRenderer), typeof(LifeCo));
        point.GetComponent<LifeCo>().life = 1.5f;
        return point;
    }

    // The Meothor battle: the player climbs platforms to the right while the camera scrolls up,
    // a moving platform to the left; the boss keeps to the middle of the screen; the stone on top.
    static void BuildMeothor()
    {
        GameObject cam = StageCamera(new Vector3(0, 0, -10), 1);
        StageCanvas(out GameObject finish, out GameObject finishImage);

        GameObject player = PlatformPlayer(new Vector3(0, -2.9f, 0), typeof(PlatformPlayerControllerWithoutStats));
        PlatformPlayerControllerWithoutStats pc = player.GetComponent<PlatformPlayerControllerWithoutStats>();
        pc.moveSpeed = 40; pc.maxSpeed = 6; pc.jumpForce = 16;

        StageSteps();

        GameObject boss = Make("Meothor", null, typeof(SpriteRenderer), typeof(Animator), typeof(MeothorAI));
        MeothorAI ai = boss.GetComponent<MeothorAI>();
        ai.shake = cam.GetComponent<PlatformCameraShake>();
        ai.PointPrefab = PointMarker();
        // The ball falls onto the stage; the fist flies straight through it.
        ai.MeothorBall = Asset("MeothorBall", typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(BallScript));
        ai.MeothorFist = Asset("MeothorFist", typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(MeothorFist));
        ai.MeothorFist.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        ai.MeothorFist.GetComponent<BoxCollider2D>().size = new Vector2(3, 1.5f);
        ai.Trail = Asset("Trail");

        GameObject stone = Make("PlatformElderStone", null, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(PlatformElderStone));
        stone.transform.position = new Vector3(14, 3, 0);
        stone.GetComponent<BoxCollider2D>().isTrigger = true;
        stone.GetComponent<BoxCollider2D>().size = new Vector2(1, 2);
        PlatformElderStone goal = stone.GetComponent<PlatformElderStone>();
        goal.shake = cam.GetComponent<PlatformCameraShake>();
        goal.FinishCanvas = finish;
        goal.FinishImage = finishImage;
    }
}
