/*
 * Static event hub the storm-battle scripts share for falls, landing, going up and the phase
 * change. PressBarEnd carries the press bar's win or loss.
 */
using UnityEngine.Events;

public class StormBattleEvents
{
    public static BinaryEvent PressBarEnd = new BinaryEvent();
    public static UnityEvent PlayerFelt = new UnityEvent();
    public static UnityEvent PlayerGoingUp = new UnityEvent();
    public static UnityEvent PlayerFeltCool = new UnityEvent();
    public static UnityEvent PlayerOnGround = new UnityEvent();
    public static UnityEvent TransitionFase2 = new UnityEvent();
}
