/*
 * Points the Cinemachine virtual camera at the boat while the player is aboard, and otherwise at
 * the player unless building mode is on. When moveSpeed is above zero, input also drives the
 * camera's own Rigidbody2D. Its position is then clamped to a square of 5 units either side of the
 * player.
 */
using UnityEngine;
using Cinemachine;
using System;

public class CameraScritp : MonoBehaviour
{
    public static CameraScritp instance;
    public CinemachineVirtualCamera virtual_Camera;
    Vector2 playerPos;
    Vector2 bottomLeftLimit;
    Vector2 topRightLimit;
    Vector2 movement;

    /// <summary>
    /// Hidden in the inspector. At 0 the free-move and clamp block is skipped completely.
    /// </summary>
    [Range(0, 50)] [HideInInspector] public float moveSpeed = 0;

    void Start()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    void Update()
    {
        if (moveSpeed > 0)
        {
            movement.x = InputManager.Horizontal() * moveSpeed;
            movement.y = InputManager.Vertical() * moveSpeed;
            gameObject.GetComponent<Rigidbody2D>().velocity = movement;

            playerPos = PlayerController.instance.transform.position;
            // Example: with the player at (10, 4), x is clamped to [5, 15] and y to [-1, 9].
            bottomLeftLimit = new Vector2(playerPos.x - 5f, playerPos.y - 5f);
            topRightLimit = new Vector2(playerPos.x + 5f, playerPos.y + 5f);
            transform.position=new Vector2(Mathf.Clamp(transform.position.x, bottomLeftLimit.x, topRightLimit.x), Mathf.Clamp(transform.position.y, bottomLeftLimit.y, topRightLimit.y));
        }

        // Looks up the first object tagged "Boat". Returning here skips the player-follow branch
        // while the player is aboard.
        if (GameObject.FindGameObjectWithTag("Boat") && GameObject.FindGameObjectWithTag("Boat").GetComponent<BoatScript>().isPlayerOn == true)
        {
            virtual_Camera.Follow = GameObject.FindGameObjectWithTag("Boat").transform;
            return;
        }

        if (BuildingModeScript.instance.buildingMode == false)
        {
            // Catches the NullReferenceException thrown when PlayerController.instance is not set.
            try
            {
                virtual_Camera.Follow = PlayerController.instance.transform;
            }
            catch (NullReferenceException)
            {
                Debug.Log("No player controller...");
            }
        }
    }

}
