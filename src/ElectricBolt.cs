/*
 * Slows and damages the player while this object's trigger touches them, then undoes the slowdown
 * after a delay. The first entry cuts speed by a percentage of the player's moveSpeed and attaches
 * particles to the player; every entry deals damage and staying deals it per second. Leaving the
 * trigger or calling stop starts a single timer that waits the time copied in Inisialitation,
 * restores the speed, removes the particles and destroys this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using NaughtyAttributes;

public class ElectricBolt : ITool
{
    public GameObject thunder;

    #region Variables
    [BoxGroup("Configuracion"), Range(0f, 100f)]
    public float shockForcePorcentage;

    [BoxGroup("Configuracion"), Range(0f, 200f)]
    public float shockTime;

    [BoxGroup("Configuracion")]
    public GameObject particles;

    private GameObject instanciedParticles;
    private float time;
    private float shockForce;
    private bool shockTimeCoStarted;
    private bool alreadyShocked;
    #endregion

    public override void Inisialitation()
    {
        // Copied once here, so later edits to shockTime do not change the wait in ShockTimeCo.
        this.time = shockTime;
    }

    public override void InUpdate() { }

    #region Thunder Action
    public override void Accion() { }

    public override void DisActive() { }


    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            if (!alreadyShocked)
            {
                // Example: 40 percent of a moveSpeed of 5 gives 40 * 5 / 100 = 2, and the same
                // amount is handed back in ShockTimeCo.
                this.shockForce = shockForcePorcentage * PlayerController.instance.moveSpeed;
                shockForce = shockForce / 100;
                PlayerController.instance.RealentizarJugador(shockForce);
                this.alreadyShocked = true;
                // Set on the prefab before instantiating, so the new particles carry a life equal
                // to shockTime.
                particles.GetComponent<LifeCo>().life = this.shockTime;
                Destroy(instanciedParticles);
                instanciedParticles = Instantiate(particles, PlayerController.instance.transform.position, Quaternion.identity, PlayerController.instance.transform);
            }
            HealthBarController.instance.TakeDamage(damage);
        }
    }
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            HealthBarController.instance.TakeDamage(damage * Time.deltaTime);
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            if (!shockTimeCoStarted)
            {
                StartCoroutine(ShockTimeCo());
                shockTimeCoStarted = true;
            }
        }
    }
    #endregion

    public void stop()
    {
        Destroy(this.thunder);
        gameObject.GetComponent<BoxCollider2D>().enabled = false;
        if (!shockTimeCoStarted)
        {
            StartCoroutine(ShockTimeCo());
            shockTimeCoStarted = true;
        }
    }
    IEnumerator ShockTimeCo()
    {
        yield return new WaitForSeconds(time);
        PlayerController.instance.RegresarVelocidadJugador(this.shockForce);
        Destroy(this.instanciedParticles);
        Destroy(this.gameObject);
    }

    public override void SetAction()
    {
    }
}
