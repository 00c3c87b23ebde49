using NaughtyAttributes;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Storm that chases the player through its Rigidbody2D. The first contact with the player, a boat,
/// a mounted target or an armadillo triggers damage and building destruction, then the storm
/// vanishes and Tormenta restarts it.
/// </summary>
public class StormMovement : MonoBehaviour
{

    // Variables de movimiento
    [BoxGroup("Configuracion")]
    public float speed;

    // Variables de comportamiento
    [BoxGroup("Configuracion")]
    public float duracion;
    Rigidbody2D rigidbody;

    bool arrived = false;
    /// <summary>
    /// Guards so only the first qualifying contact acts; later triggers are ignored until the storm
    /// is replaced.
    /// </summary>
    bool alreadyCrash = false;
    bool alreadyCalled = false;
    public GameObject stormVanish;
    Vector2 lastPos;
    void Start()
    {
        rigidbody = GetComponent<Rigidbody2D>();
    }

    // Each physics step moves it once, since MovePosition takes effect only at the step.
    void FixedUpdate()
    {

        // A stopping distance of 0 means the storm keeps closing in until it touches the player.
        ChaseMovement(PlayerController.instance.transform, 0f);
        
    }

    public virtual void ChaseMovement(Transform target, float stoppingDistance = default)
    {
        //Mientras no llegue al distanceToStop, entonces seguir corriendo hacia el objetivo.
        if (CalculateDistanceToTarget(target) > stoppingDistance) //Si no esta cerca de onRange entonces moverse hacia el
        {
            arrived = false;
            //Moverse hacia el target.
            MoveToDirection(target.position); //Moverse hacia el target.

            
        }
        else
        {
            arrived = true;

            
        }
    }

    /// <summary>
    /// Returns true and skips one step of movement when the position changed by less than 0.01
    /// since the last step. lastPos is then reset to zero, so the next call moves again.
    /// </summary>
    public virtual bool MoveToDirection(Vector2 direction)

    {
      
        //Si la distancia del ultimo frame con el actual es menor a 0.01, entonces la IA no se esta moviendo. 
        //Y como la distancia cuando no se ha movido es (0,0), hay que asegurarse que no se detenga cuando no se ha movido
        if (Vector2.Distance(lastPos, rigidbody.position) < 0.01f && lastPos != Vector2.zero)
        {
            // Zero stands for "no previous position", which is why the check excludes it. A real
            // previous position of exactly (0,0) is treated the same way.
            lastPos = Vector2.zero;
            return true;  //No se esta moviendo. Jugador inamovible
        }


        rigidbody.MovePosition(Vector2.MoveTowards(rigidbody.position, direction, speed * Time.deltaTime));

       

        lastPos = rigidbody.position;
        return false;
    }

    public virtual float CalculateDistanceToTarget(Transform target)
    {
        //Calcular distancia entre la IA y el objetivo para saber si debe moverse o correr hacia el objetivo.
        return Vector2.Distance(rigidbody.position, target.position);
    }


    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (!alreadyCrash)
        {

            if (collision.tag.Equals("Player"))
            {
                alreadyCrash = true;

                //Ubicar maxima estructura en la que esta el jugador en el momento en el que colisione con la tormenta
                Estructura playerStructure = null;
                bool isInStructure = false;
                // Only the first structure in the current scene that contains the player counts.
                foreach (Estructura e in BuildingsStatus.instance.estructuras)
                {
                    if (e.IsInTheScene(SceneManager.GetActiveScene().name) && e.IsLocationInEstructure(PlayerController.instance.transform.position))
                    {
                        playerStructure = e;
                        isInStructure = true;
                        break;
                    }

                }


                if (isInStructure)
                {
                    // Tutorial and CARMECity never take storm damage; 2000 is meant to be lethal.
                    if (!SceneManager.GetActiveScene().name.Equals("Tutorial") && !SceneManager.GetActiveScene().name.Equals("CARMECity"))
                    {
                        // An invalid position and too few RE points each apply 2000 separately, so
                        // both together deal 4000.
                        if (!playerStructure.IsValid(PlayerController.instance.transform.position))
                        {
                            HealthBarController.instance.TakeDamage(2000);
                        }

                        if (playerStructure.GetTotalRE() < playerStructure.puntosRENecesarios)
                        {
                            HealthBarController.instance.TakeDamage(2000);
                        }
                    }
                }
                else
                {
                    if (!SceneManager.GetActiveScene().name.Equals("Tutorial") && !SceneManager.GetActiveScene().name.Equals("CARMECity"))
                    {
                        HealthBarController.instance.TakeDamage(2000);
                    }
                }

                // Every structure below its required RE points is destroyed, in any scene, not
                // just the one the player is in. Destruction is collected first and done in a
                // second pass so estructuras is not changed during the enumeration.
                List<Estructura> structuresToDestroy = new List<Estructura>();
                foreach (Estructura e in BuildingsStatus.instance.estructuras)
                {
                    if (e.GetTotalRE() < e.puntosRENecesarios)
                    {
                        structuresToDestroy.Add(e);
                    }
                }

                foreach(Estructura e in structuresToDestroy)
                {
                    e.Destruir();
                }

                StartCoroutine(vanish());
            }

            if (collision.tag.Equals("Boat") || collision.tag.Equals("mounted"))
            {
                alreadyCrash = true;

                StartCoroutine(vanish());

                HealthBarController.instance.TakeDamage(2000);

                List<Estructura> structuresToDestroy = new List<Estructura>();
                foreach(Estructura e in BuildingsStatus.instance.estructuras)
                {
                    if(e.GetTotalRE() < e.puntosRENecesarios)
                    {
                        structuresToDestroy.Add(e);
                    }
                }

                foreach(Estructura e in structuresToDestroy)
                {
                    e.Destruir();
                }

                // The boat is destroyed and returned as an item named after the object minus any
                // "(Clone)" suffix. The name is still readable after Destroy because destruction
                // is delayed until the end of the frame.
                if (collision.tag.Equals("Boat"))
                {
                    Destroy(collision.gameObject);
                    QuickAccessInv.instance.gameObject.SetActive(true);

                    Debug.Log(collision.gameObject.name.Split('(')[0]);
                    GameManager.instance.AddItem(collision.gameObject.name.Split('(')[0], 1);
                }
            }

            if (collision.tag.Equals("armadillo"))
            {
                alreadyCrash = true;

                StartCoroutine(vanish());

                

                List<Estructura> structuresToDestroy = new List<Estructura>();
                foreach (Estructura e in BuildingsStatus.instance.estructuras)
                {
                    if (e.GetTotalRE() < e.puntosRENecesarios)
                    {
                        structuresToDestroy.Add(e);
                    }
                }

                foreach (Estructura e in structuresToDestroy)
                {
                    e.Destruir();
                }
            }

        }
    }

    /// <summary>
    /// Stops the particles after duracion, spawns the vanish effect if one is assigned, then
    /// restarts the storm one second later.
    /// </summary>
    private IEnumerator vanish()
    {
        yield return new WaitForSeconds(duracion);
        GetComponent<ParticleSystem>().Stop();
        // An unassigned stormVanish is tolerated, so the restart still happens.
        try
        {
            Instantiate(stormVanish, this.transform.position, Quaternion.identity);

        }catch (System.ArgumentException)
        {

        }

        yield return new WaitForSeconds(1f);

        GameObject.FindGameObjectWithTag("GameManager").GetComponent<Tormenta>().restartStorm();
        
    }

    /// <summary>
    /// Restarts immediately, without the delay, the vanish effect or any damage.
    /// </summary>
    public void InstantVanish()
    {
        GetComponent<ParticleSystem>().Stop();
        GameObject.FindGameObjectWithTag("GameManager").GetComponent<Tormenta>().restartStorm();

    }

    
}
