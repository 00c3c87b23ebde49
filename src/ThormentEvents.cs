/*
 * Declares static events that game systems invoke and subscribe to. They signal day/night changes,
 * storms, game over, boat boarding and loading steps without holding references to one another.
 */
using UnityEngine;
using UnityEngine.Events;
public class ThormentEvents
{
    public static BinaryEvent dayNightEvent = new BinaryEvent();
    public static UnityEvent StormEvent = new UnityEvent();
    public static UnityEvent GameOver = new UnityEvent();
    public static PositionEvent OnBoat = new PositionEvent();
    public static UnityEvent OutTheBoat = new UnityEvent();
    public static UnityEvent GameLoaded = new UnityEvent();
    public static UnityEvent QALoaded = new UnityEvent();
    public static UnityEvent FinalBattleAble = new UnityEvent();
    public static UnityEvent FinPirueta = new UnityEvent();
    public static UnityEvent animalSit = new UnityEvent();
    public static UnityEvent animalFollow = new UnityEvent();
    public static UnityEvent playerLoaded = new UnityEvent();
    public static UnityEvent abilitiesSystemLoaded = new UnityEvent();
    public static UnityEvent sceneLeave = new UnityEvent();
    public static UnityEvent abilitiesLoaded = new UnityEvent();
}


/// <summary>
/// Passes a single bool to its listeners.
/// </summary>
public class BinaryEvent : UnityEvent<bool> { }

/// <summary>
/// Passes a position and a string to its listeners. OnBoat is declared with this type.
/// </summary>
public class PositionEvent : UnityEvent<Vector2, string> { }
