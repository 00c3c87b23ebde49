/*
 * The kinds of action a player can be taking, as one enum.
 */
namespace Actions
{
    public enum PlayerAction { DISACTIVE, caminar, noAction, atacar, navegar, picar, talar, viento }
}
