using System.Linq;
using UnityEngine;
using Xunit;

public class BuildingTests
{
    static void Place(string slot, params (int x, int y)[] cells)
    {
        Play.Type(slot, "");
        foreach (var (x, y) in cells) Play.Type("at:" + x + ".5:" + y + ".5 click", "");
    }

    [Fact]
    public void AClosedRoomIsAValidStructureUntilAWallIsTakenAway()
    {
        Play.NewGame();
        foreach (string piece in new[] { "Piso de Madera", "Pared de Madera", "Techo de Madera", "Puerta de Madera" })
            GameManager.instance.AddItem(piece, 20);
        Play.Type("m", "5");
        Place("alpha1", Enumerable.Range(396, 3).SelectMany(x => Enumerable.Range(412, 4).Select(y => (x, y))).ToArray());
        Place("alpha2", (396, 412), (396, 413), (396, 414), (396, 415), (398, 412), (398, 413), (398, 414), (398, 415), (397, 412), (397, 415));
        Place("alpha3", (397, 413), (397, 414));
        Place("alpha4", (397, 412));
        Estructura room = BuildingsStatus.instance.estructuras.Single();
        Assert.Equal(12 + 30 + 4 + 3, room.GetTotalRE());
        Assert.True(room.IsValid(new Vector2(397.2f, 413.2f)));

        Play.Type("at:397.5:415.5 rightclick", "");
        Assert.Equal(11, GameManager.instance.numberOfItems[GameManager.instance.itemsHeld.IndexOf("Pared de Madera")]);
        Assert.False(BuildingsStatus.instance.estructuras.Single().IsValid(new Vector2(397.2f, 413.2f)));
    }
}
