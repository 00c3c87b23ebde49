using System.Globalization;
using UnityEngine;
using Xunit;

public class EnemyTests
{
    // Holds the Hoover's beam on a looper, the mouse following it, for up to the given steps of 10 frames;
    // first stepping off another looper that stands where the beam starts, as it would stop the beam there.
    static void Beam(string looper, int steps)
    {
        for (int i = 0; i < steps && GameObject.Find(looper) != null; i++)
        {
            Vector3 me = PlayerController.instance.transform.position;
            foreach (GameObject other in GameObject.FindGameObjectsWithTag("Looper"))
                if (other.name != looper && Vector2.Distance(other.transform.position, me) < 1.2f)
                    Play.Type((other.transform.position.x < me.x ? "d" : "a") + " 15");
            Vector3 p = GameObject.Find(looper).transform.position;
            Play.Type("click 10 at:" + p.x.ToString(CultureInfo.InvariantCulture) + ":" + p.y.ToString(CultureInfo.InvariantCulture));
        }
    }

    [Fact]
    public void LoopersHurtThePlayerTheHooverKillsLooper1NotLooper2AndTheDeadStayDead()
    {
        // The loopers move and strike at random: one may kill the player or stand in the beam's way, and
        // then a new game tries again, up to three.
        bool hurt = false;
        for (int attempt = 0; attempt < 3 && (attempt == 0 || GameObject.Find("Looper_1(Clone)") != null); attempt++)
        {
            Play.NewGame();
            Assert.Equal(3, GameObject.FindGameObjectsWithTag("Looper").Length);
            GameManager.instance.GetComponent<Tormenta>().totalTime = 100000;
            CharacterStats.instance.maxHP = 1000;
            CharacterStats.instance.currentHP = 1000;
            Play.Type("alpha3", "5");
            for (int i = 0; i < 20 && CharacterStats.instance.currentHP == CharacterStats.instance.maxHP; i++)
            {
                Vector3 l = GameObject.Find("Looper_1(Clone)").transform.position;
                Play.WalkTo(l.x + 3, l.y - 3);
                Play.Type("30");
            }
            hurt = CharacterStats.instance.currentHP < CharacterStats.instance.maxHP;
            Beam("Looper_1(Clone)", 60);
        }
        Assert.True(hurt);
        Assert.True(GameObject.Find("Looper_1(Clone)") == null);
        Beam("Looper2(Clone)", 10);
        Assert.Equal(20, GameObject.Find("Looper2(Clone)").GetComponent<Looper>().lifeSlider.value);

        Play.WalkTo(380, 425);
        Play.WalkTo(390, 425);
        int left = GameObject.FindGameObjectsWithTag("Looper").Length;
        Play.Type("w 60", "200", "s 60", "200");
        Assert.InRange(left, 1, 2);
        Assert.Equal(left, GameObject.FindGameObjectsWithTag("Looper").Length);
    }

    [Fact]
    public void AZoneLevelRaisesTheLoopersOnceHoweverOftenTheyAreMade()
    {
        // Level 3 adds 15% life: the loopers made again after a storm have 23, not 26.45, and the
        // area's level 1 on the next visit leaves them their 20.
        Play.NewGame();
        EnemyGeneratorManager m = GameObject.FindGameObjectWithTag("EnemyGeneratorManager").GetComponent<EnemyGeneratorManager>();
        m.zoneLevel = 3;
        m.Restart();
        m.Restart();
        Play.Type("");
        Assert.Equal(23, GameObject.Find("Looper_1(Clone)").GetComponent<Looper>().lifeSlider.maxValue, 3);
        Play.Type("w 60", "200", "s 60", "200");
        Assert.Equal(20, GameObject.Find("Looper_1(Clone)").GetComponent<Looper>().lifeSlider.maxValue, 3);
    }
}
