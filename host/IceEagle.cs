// The Ice Eagle of Iceland and the Onix battle it starts: a platform stage where energy drains
// by the second and pickups restore it, the eagle's falling shards and dives, and the Hivern
// stone at the top.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    // In Iceland: inside its trigger, releasing Y (q) starts the Onix battle.
    static void IceEagleInArea(Vector3 at)
    {
        GameObject eagle = Make("Ice Eagle", null, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(IceEagleInScene));
        eagle.transform.position = at;
        eagle.GetComponent<BoxCollider2D>().isTrigger = true;
        eagle.GetComponent<BoxCollider2D>().size = new Vector2(3, 3);
        eagle.GetComponent<IceEagleInScene>().BattleResults = BattleResultPrefab();
    }

    // The Onix battle: the same climb as Meothor's, with the energy bar and its pickups; the eagle
    // hovers over the player.
    static void BuildIceEagle()
    {
        StageCamera(new Vector3(0, 0, -10), 1);
        GameObject canvas = StageCanvas(out GameObject finish, out GameObject finishImage);

        GameObject player = PlatformPlayer(new Vector3(0, -2.9f, 0), typeof(PlatformPlayerController));
        player.AddComponent<PlatformPlayerStats>();
        player.GetComponent<PlatformPlayerStats>().Energy = player.GetComponent<PlatformPlayerStats>().maxEnergy = 100;
        PlatformPlayerController pc = player.GetComponent<PlatformPlayerController>();
        pc.moveSpeed = 40; pc.maxSpeed = 6; pc.jumpForce = 16;
        pc.realentizadoParticles = Asset("RealentizadoParticles", typeof(ParticleSystem));
        pc.realentizadoParticles.tag = "realentizadoparticles";

        // The energy bar, which drains by the second.
        GameObject ui = Make("EnergyUI", canvas.transform, typeof(Healthcontroller));
        Healthcontroller energy = ui.GetComponent<Healthcontroller>();
        energy.currentHealthPanel = Make("EnergyBar", ui.transform, typeof(Image)).GetComponent<Image>();
        energy.Percentage = Label("EnergyText", ui.transform, "100%");

        StageSteps();
        foreach (Vector3 at in new[] { new Vector3(-2, -3.2f, 0), new Vector3(8, -0.2f, 0) })
        {
            GameObject item = Make("EnergyItem", null, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(PlatformItem));
            item.transform.position = at;
            item.GetComponent<BoxCollider2D>().isTrigger = true;
        }

        // The eagle: a kinematic body that dives by its velocity; its touch slows the player.
        GameObject eagle = Make("IceEagle", null, typeof(SpriteRenderer), typeof(Animator), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(IceEagleAI));
        eagle.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        eagle.GetComponent<BoxCollider2D>().isTrigger = true;
        eagle.GetComponent<BoxCollider2D>().size = new Vector2(2, 1);
        eagle.transform.position = new Vector3(0, 11, 0);
        IceEagleAI ai = eagle.GetComponent<IceEagleAI>();
        ai.objectToFollow = player.GetComponent<Rigidbody2D>();
        ai.PointPrefab = PointMarker();
        ai.respawnTime = 5;
        // The shard falls through the stage and costs energy where it hits.
        ai.proyectilPrefab = Asset("IceShard", typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(IceEagleAttack1));
        ai.proyectilPrefab.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        ai.proyectilPrefab.GetComponent<BoxCollider2D>().isTrigger = true;

        GameObject stone = Make("PlatformHivernStone", null, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(PlatformHivernStone));
        stone.transform.position = new Vector3(14, 3, 0);
        stone.GetComponent<BoxCollider2D>().isTrigger = true;
        stone.GetComponent<BoxCollider2D>().size = new Vector2(1, 2);
        PlatformHivernStone goal = stone.GetComponent<PlatformHivernStone>();
        goal.FinishCanvas = finish;
        goal.FinishImage = finishImage;
        goal.UI = ui;
    }
}
