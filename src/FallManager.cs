/*
 * Singleton that tracks whether the player is falling, driven by StormBattleEvents and FinPirueta.
 * PlayerFelt starts a fall and PlayerGoingUp ends it and resets the flags. While a fall is active
 * and the player is off the ground, Update forces the player straight down. Every event handler
 * does nothing while fallManagerActive is false.
 */
using UnityEngine;
using UnityEngine.Events;

public class FallManager : MonoBehaviour
{
    public static FallManager instance;
    [HideInInspector]
    public bool playerOnGround = true;
    [HideInInspector]
    public bool fallManagerActive = true;
    [HideInInspector]
    private bool active = false;
    /// <summary>
    /// Once PlayerFelt sets this, PlayerOnGround is ignored until PlayerGoingUp clears it, so
    /// crossing a trigger mid-fall does not stop the fall.
    /// </summary>
    private bool alreadyFelt = false;
    private void Awake()
    {
        ThormentEvents.FinPirueta.AddListener(FinPirueta);
        StormBattleEvents.PlayerGoingUp.AddListener(PlayerGoingUp);
        StormBattleEvents.PlayerFelt.AddListener(PlayerFelt);
        StormBattleEvents.PlayerFeltCool.AddListener(PlayerFeltCool);
        StormBattleEvents.PlayerOnGround.AddListener(PlayerOnGround);
    }
    /// <summary>
    /// Only the first instance to reach Start becomes the singleton, and instance stays null until
    /// then, even though the listeners are already added in Awake.
    /// </summary>
    void Start()
    {
        if (instance == null)
            instance = this;
    }

    void Update()
    {
        if (fallManagerActive && active && !playerOnGround)
        {
            // Velocity is overwritten every frame, so the fall is a steady 20 units per second
            // downward whatever gravity or input would do.
            PlayerController.instance.rigidbody.velocity = new Vector2(0, -20);
        }
    }


    /// <summary>
    /// At the end of a spin, a player off the ground starts a fall, while a grounded one switches
    /// any fall off.
    /// </summary>
    private void FinPirueta()
    {
        if (fallManagerActive)
        {
            if (!playerOnGround)
            {
                PlayerFelt();
            }
            else
            {
                active = false;
            }
        }
    }

    private void PlayerFelt()
    {
        if (fallManagerActive)
        {
            active = true;
            playerOnGround = false;
            alreadyFelt = true;
        }
    }

    /// <summary>
    /// Marks the player airborne without setting active, so this alone does not make Update force
    /// the drop.
    /// </summary>
    private void PlayerFeltCool()
    {
        if (fallManagerActive)
        {
            playerOnGround = false;
        }
    }

    private void PlayerOnGround()
    {
        if (fallManagerActive && !alreadyFelt)
        {
            playerOnGround = true;
        }
    }

    private void PlayerGoingUp()
    {
        if (fallManagerActive)
        {
            active = false;
            playerOnGround = true;
            alreadyFelt = false;
        }
    }

    public bool isActive()
    {
        return active;
    }
}
