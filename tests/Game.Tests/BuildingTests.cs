using System.Linq;
using UnityEngine;
using Xunit;

public class BuildingTests
{
    [Fact]
    public void AClosedRoomIsAValidStructureUntilAWallIsTakenAway()
    {
        Play.NewGame();
        Play.BuildRoom();
        Estructura room = BuildingsStatus.instance.estructuras.Single();
        Assert.Equal(12 + 30 + 4 + 3, room.GetTotalRE());
        Assert.True(room.IsValid(new Vector2(397.2f, 413.2f)));

        // Walls stop the player: from the start straight down, the room's top wall holds them.
        Play.Type("m", "5");
        Play.WalkTo(397.5f, 405);
        Assert.True(PlayerController.instance.transform.position.y > 415);
        // Q against the closed door opens it and the player walks in; Q inside closes it, and holds them in.
        Play.EnterRoom();
        Assert.Equal(414, (int)PlayerController.instance.transform.position.y);
        Play.Type("q", "5", "s 60", "5");
        Assert.InRange(PlayerController.instance.transform.position.y, 413, 416);
        Play.Type("m", "5");

        Play.Type("at:397.5:415.5 rightclick", "");
        Assert.Equal(11, GameManager.instance.numberOfItems[GameManager.instance.itemsHeld.IndexOf("Pared de Madera")]);
        Assert.False(BuildingsStatus.instance.estructuras.Single().IsValid(new Vector2(397.2f, 413.2f)));
    }

    [Fact]
    public void ARoomWithAHoleInItsSideWallIsNotValid()
    {
        Play.NewGame();
        Play.BuildRoom();
        // The east wall beside the lower inner cell, taken away by its top tile.
        Play.Type("at:398.5:415.5 rightclick", "");
        Estructura room = BuildingsStatus.instance.estructuras.Single();
        Assert.Equal(49 - 3, room.GetTotalRE());
        Assert.False(room.IsValid(new Vector2(397.2f, 413.2f)));
    }
}
