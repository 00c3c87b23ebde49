/*
 * Receives Unity's 2D collision stay and exit callbacks and compares the other object's tag with
 * "Platform"; neither match changes any state.
 */
using UnityEngine;

public class CheckGround : MonoBehaviour
{
    PlatformPlayerController player;

    void Start()
    {
        
    }

    void OnCollisionStay2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Platform")
        {
        }


    }
    void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Platform")
        {
        }


    }
}
