using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Moves the player to positionToTeleport once sceneToTeleport becomes active, then clears
/// isTeleporting so it only happens once per request.
/// </summary>
public class TeleportedScene : MonoBehaviour
{
    public string sceneToTeleport = "";
    public Vector3 positionToTeleport = new Vector3(0,0,0);
    public bool isTeleporting;

    public static TeleportedScene instance;
    // Start is called before the first frame update

   
    void Start()
    {
        instance = this;
        
    }

    // Update is called once per frame
    void Update()
    {
        //Si la escena actual es igual a la que se quiere teletransportar, entonces se teletransporta
        if (SceneManager.GetActiveScene().name.Equals(sceneToTeleport))
        {
           

            // Both conditions must hold, so setting isTeleporting before the scene loads defers
            // the move until arrival.
            if (isTeleporting)
            {
              
                PlayerController.instance.transform.position = positionToTeleport;
                isTeleporting = false;
            }

        }
    }
}
