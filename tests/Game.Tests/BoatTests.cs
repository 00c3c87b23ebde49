using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class BoatTests
{
    static BoatScript Boat() { GameObject b = GameObject.FindGameObjectWithTag("Boat"); return b ? b.GetComponent<BoatScript>() : null; }
    // Y is read in FixedUpdate, which a 60 fps frame skips one time in six: press until it takes.
    static void PressY(System.Func<bool> done) { for (int i = 0; i < 4 && !done(); i++) Play.Type("q", ""); }

    [Fact]
    public void ABoatGoesOnTheWaterSailsIntoTheOpenSeaAndBack()
    {
        var logs = new List<string>();
        var oldLog = Engine.Log;
        Engine.Log = s => { logs.Add(s); };
        try
        {
            Play.NewGame();
            GameManager.instance.AddItem("Bote", 1);
            Play.Type("5");
            Play.Type("alpha" + (GameManager.instance.itemsHeld.IndexOf("Bote") + 1), "3");
            Play.WalkTo(397, 385);
            Play.Type("d 30", "click", "3");                       // walk to the water's edge, left click
            Assert.NotNull(Boat());
            Assert.Equal(0, Play.Held("Bote"));

            PressY(() => Boat().isPlayerOn);                        // board
            Assert.Equal(Actions.PlayerAction.DISACTIVE, PlayerController.instance.action);
            Assert.Same(Boat().transform, CameraScritp.instance.virtual_Camera.Follow);

            Play.Type("d 150", "10");                              // sail east through the door
            Assert.Equal("MarAbierto", SceneManager.GetActiveScene().name);
            Assert.Contains("Derecha", logs);
            Assert.InRange(Boat().transform.position.x, 405f, 420f);  // in from the west edge
            Assert.True(Boat().isPlayerOn);

            Play.Type("a 150", "10");                              // back through the entrance
            Assert.Equal("CrazyJungle", SceneManager.GetActiveScene().name);
            Assert.InRange(Boat().transform.position.x, 403f, 409f);

            Play.Type("a 150", "3");                               // against the shore
            PressY(() => Boat() == null);                           // leave
            Assert.Equal(1, Play.Held("Bote"));
            Assert.Equal(Actions.PlayerAction.caminar, PlayerController.instance.action);
            Assert.True(PlayerController.instance.transform.position.x < 400);
        }
        finally { Engine.Log = oldLog; }
    }
}
