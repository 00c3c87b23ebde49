using Cinemachine;
using UnityEngine;
using UnityEngine.Experimental.Rendering.LWRP;
using UnityEngine.SceneManagement;
using Xunit;

public class EffectsTests
{
    static void InRectangle(Vector3 p, Vector3 centre, float width, float height)
    {
        Assert.InRange(p.x, centre.x - width / 2, centre.x + width / 2);
        Assert.InRange(p.y, centre.y - height / 2, centre.y + height / 2);
    }

    [Fact]
    public void TheCameraFollowsAndShakesEffectsSpawnInTheirRectanglesAndEndAndTheMusicMutesOnDeathAndInABattle()
    {
        Play.NewGame();
        CharacterStats.instance.currentHP = CharacterStats.instance.maxHP = 100000;   // the storm below does not kill
        AudioSource music = GameManager.instance.GetComponent<musicManager>().musicPlayer;
        Play.Type("d 20", "2");
        Transform cam = Camera.main.transform;
        Assert.Equal((Vector2)PlayerController.instance.transform.position, (Vector2)cam.position);
        Assert.NotNull(music.clip);
        Assert.Equal(0.1f, music.volume, 3);

        // A shake sets the virtual camera's noise for its time; then the noise rests.
        CinemachineBasicMultiChannelPerlin noise = cam.GetComponentInChildren<CinemachineBasicMultiChannelPerlin>();
        CameraShake.instance.StartCameraShake(0.5f, 6, 2);
        Assert.Equal(6f, noise.m_AmplitudeGain);
        Play.Type("60");
        Assert.Equal(0f, noise.m_AmplitudeGain);

        // Ripples come up over the water east of the plot and fade out when their life is over.
        GameObject[] ripples = GameObject.FindGameObjectsWithTag("WaterEffect");
        Assert.NotEmpty(ripples);
        foreach (GameObject r in ripples) InRectangle(r.transform.position, new Vector3(405, 385), 10, 10);
        Play.Type("400");
        Assert.All(ripples, r => Assert.True(r == null));

        // The storm's heavy rain drops over the top of the screen, each drop shrinking away; the thunder flashes.
        GameManager.instance.GetComponent<Tormenta>().totalTime = 0.1f;
        Play.Type("30");
        GameObject rain = GameObject.Find("Lluvia(Clone)");
        ChangeScale[] drops = rain.GetComponentsInChildren<ChangeScale>();
        Assert.InRange(drops.Length, 1, 30);
        foreach (ChangeScale d in drops) InRectangle(d.transform.position, rain.transform.position, 20, 12);
        Light2D thunder = GameObject.Find("Trueno(Clone)").GetComponent<Light2D>();
        for (int i = 0; i < 400 && thunder.intensity == 0; i++) Play.Type("");
        Assert.True(thunder.intensity > 0);

        HealthBarController.instance.TakeDamage(1000000);
        Play.Type("30");
        Assert.Equal(0f, music.volume);
        Play.Type("click:PlayAgain", "5");
        Assert.Equal(0.1f, music.volume, 3);

        // In the Meothor battle the music is muted, and the background moves by 0.9 of the camera's climb.
        Play.WalkTo(405, 425);
        Play.Type("q", "60");
        Assert.Equal("Meothor", SceneManager.GetActiveScene().name);
        Assert.Equal(0f, music.volume);
        Transform stage = Camera.main.transform, background = GameObject.Find("Fondo").transform;
        float camY = stage.position.y, backgroundY = background.position.y;
        Play.Type("30");
        Assert.True(stage.position.y > camY);
        Assert.Equal(0.9f * (stage.position.y - camY), background.position.y - backgroundY, 3);
    }

    [Fact]
    public void TheSnowKeepsItsPlaceOverThePlayerInIceland()
    {
        // The snow stands at (100, 100); the door leaves the player at (100, 98.4).
        Play.NewGame();
        Play.Type("w 60", "200", "d 30", "5");
        Transform player = PlayerController.instance.transform;
        Assert.True(Vector2.Distance(new Vector2(0, 1.6f), GameObject.Find("Nevada").transform.position - player.position) < 0.01f);
    }
}
