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

        Play.Type("at:397.5:415.5 rightclick", "");
        Assert.Equal(11, GameManager.instance.numberOfItems[GameManager.instance.itemsHeld.IndexOf("Pared de Madera")]);
        Assert.False(BuildingsStatus.instance.estructuras.Single().IsValid(new Vector2(397.2f, 413.2f)));
    }
}
