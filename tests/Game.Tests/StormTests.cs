using UnityEngine;
using Xunit;

public class StormTests
{
    [Fact]
    public void TheStormSparesAPlayerInsideARoomHurtsOneInTheOpenAndStartsAgain()
    {
        Play.NewGame();
        Play.BuildRoom();
        Play.Type("m", "5");
        Play.EnterRoom();
        // Q inside closes the door behind them.
        Play.Type("q", "5");
        Tormenta storm = GameManager.instance.GetComponent<Tormenta>();
        storm.totalTime = 0.1f;
        for (int i = 0; i < 100 && storm.GetTotalTime() < 60; i++) Play.Type("60");
        Assert.Equal(CharacterStats.instance.maxHP, CharacterStats.instance.currentHP);
        Assert.True(storm.GetTotalTime() >= 110);

        // After the storm, Q by the closed door opens it and the player walks out, then stands still in the open.
        Play.Type("s 4", "q", "5", "s 60", "5");
        Assert.True(PlayerController.instance.transform.position.y < 412);
        Play.WalkTo(397.5f, 405);
        // The sun gives a standing player a point every frame, so one lands in the blow's frame: the death check reads 0 first.
        HealthBarController.instance.tiempoDeRestauracionDeEnergia = 0;
        storm.totalTime = 0.1f;
        for (int i = 0; i < 100 && !GameOverSelectionScript.instance.isDead; i++) Play.Type("60");
        Assert.True(GameOverSelectionScript.instance.isDead);
    }

    [Fact]
    public void ACloudWhoseWayCrossesTheBushesActivatorStillReachesThePlayer()
    {
        // The player stands at the start, the camera's view short of the bushes; the cloud comes from beyond them.
        Play.NewGame();
        GameManager.instance.GetComponent<Tormenta>().totalTime = 0.1f;
        GameObject cloud = null;
        for (int i = 0; i < 100 && cloud == null; i++) { Play.Type("5"); cloud = GameObject.Find("Niebla(Clone)"); }
        // It closes in at its speed, 60 units a second, whatever the frames.
        Rigidbody2D body = cloud.GetComponent<Rigidbody2D>();
        float far = Vector2.Distance(body.position, PlayerController.instance.transform.position);
        Play.Type("60");
        Assert.InRange(far - Vector2.Distance(body.position, PlayerController.instance.transform.position), 58, 62);
        body.position = new Vector2(440, 400);
        for (int i = 0; i < 100 && !GameOverSelectionScript.instance.isDead; i++) Play.Type("60");
        Assert.True(GameOverSelectionScript.instance.isDead);
    }
}

public class DayAndNightTests
{
    [Fact]
    public void EnergyComesBackByDayAndDrainsAtNightWhenTheFirefliesCome()
    {
        Play.NewGame();
        GameManager.instance.GetComponent<Tormenta>().totalTime = 100000;
        HealthBarController.instance.TakeDamage(50);
        DayNightCycle cycle = GameManager.instance.GetComponent<DayNightCycle>();
        var light = GameObject.Find("Global Light").GetComponent<UnityEngine.Experimental.Rendering.LWRP.Light2D>();
        float hp = CharacterStats.instance.currentHP;
        Play.Type("1200");
        Assert.True(cycle.IsDay());
        Assert.True(CharacterStats.instance.currentHP > hp);
        float dayLight = light.intensity;

        for (int i = 0; i < 100 && cycle.IsDay(); i++) Play.Type("600");
        Play.Type("1200");
        hp = CharacterStats.instance.currentHP;
        Play.Type("1800");
        Assert.True(CharacterStats.instance.currentHP < hp);
        Assert.True(light.intensity < dayLight);
        Assert.True(GameObject.Find("Luciernagas(Clone)") != null);
    }
}
