/*
 * Stores one teleport destination, made of a name, a position and a scene, through GuardarDatos,
 * and moves the player there when Teletransportar runs. If the destination is in a different
 * scene, the scene and position are written to the shared TeleportedScene instance and the scene
 * is loaded through the canvas-tagged LoadingScene. If it is the active scene, the player is moved
 * after a 0.1 second delay. Whichever instance started last is held in the static instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AntenaButtonData : MonoBehaviour
{

    public Vector3 posicion;
    public string nombre;
    public string escena;

    public static AntenaButtonData instance;
    // Start is called before the first frame update
    void Start()
    {
        instance = this;
    }



    public void GuardarDatos(string _nombre, Vector3 _posicion, string _escena) 
    {
        posicion = _posicion;
        nombre = _nombre;
        escena = _escena;

    

    }

    public void Teletransportar() 
    {

        
            if (!escena.Equals(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name))
            {
                TeleportedScene.instance.sceneToTeleport = escena;
                TeleportedScene.instance.positionToTeleport = posicion;
                TeleportedScene.instance.isTeleporting = true;
                GameObject.FindGameObjectWithTag("canvas").GetComponent<LoadingScene>().LoadLevel(escena, 2f);
            }
            else
            {
            
                StartCoroutine(Teleport());
            }

    }

    IEnumerator Teleport()
    {

        yield return new WaitForSeconds(0.1f);

        // The player lands 2 units left of and 2 units below the stored point, so (10, 5, 0)
        // becomes (8, 3, 0).
        PlayerController.instance.transform.position = new Vector3(posicion.x - 2, posicion.y-2, posicion.z);

        

    }
}
