/*
 * Adding 150 XP must raise the player to level 1 with one skill point; clicking the mining buttons
 * in the skills tab spends that point, which sets miningLuck to 1.25 and leaves mine[1] false.
 */
using Xunit;

public class SkillsTests
{
    [Fact]
    public void XpPastTheThresholdLevelsUpAndAPointRaisesItsStat()
    {
        Play.NewGame();
        CharacterStats.instance.AddXp(150);
        Play.Type("5");
        Assert.Equal(1, CharacterStats.instance.playerLevel);
        Assert.Equal(1, CharacterStats.instance.habilityPoints);

        Play.Type("i", "click:TabHabilidades", "5", "click:MineButton2", "click:MineButton1", "click:MineButton2", "5");
        Assert.Equal(1.25f, CharacterStats.instance.miningLuck);
        Assert.Equal(0, CharacterStats.instance.habilityPoints);
        Assert.False(AbilitiesSystem.instance.mine[1]);
    }
}
