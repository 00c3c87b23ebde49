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
        Tormenta storm = GameManager.instance.GetComponent<Tormenta>();
        storm.totalTime = 0.1f;
        for (int i = 0; i < 100 && storm.GetTotalTime() < 60; i++) Play.Type("60");
        Assert.Equal(CharacterStats.instance.maxHP, CharacterStats.instance.currentHP);
        Assert.True(storm.GetTotalTime() >= 110);

        Play.WalkTo(397.5f, 405);
        storm.totalTime = 0.1f;
        // Dead (0 HP starts the game over; the sun may give a point back before it stops the clock).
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
