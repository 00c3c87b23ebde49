/*
 * Drives one ray hazard. Its trigger collider switches on after colliderDelay, and a player who
 * enters it on the ground takes damage, is slowed by a share of their move speed and gets a
 * particle effect. Staying inside deals damage per second. Update times the shock and gives the
 * speed back when it ends. Stop, called from outside or by lifeCo after lifeTime, shuts the ray
 * down in stages and destroys it. If a shock is still running, Stop is put off until Update ends
 * that shock.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using NaughtyAttributes;

public class DeathRay : MonoBehaviour
{
    public ParticleSystem ChargeSphereRight;
    public ParticleSystem ChargeSphereLeft;

    public ParticleSystem RayTop;
    public ParticleSystem RayDown;
    public ParticleSystem RayCenter;

    [BoxGroup("Configuracion")]
    public float damage;

    [BoxGroup("Configuracion")]
    [Range(0f, 100f)]
    public float shockForcePorcentage;

    [BoxGroup("Configuracion")]
    [Range(0f, 200f)]
    public float shockTime;

    [BoxGroup("Configuracion")]
    public GameObject particles;

    [BoxGroup("Configuracion Collider")]
    public float colliderDelay;


    private BoxCollider2D collider;

    private bool ableShock = true;
    private GameObject instanciedParticles;
    private float time;
    /// <summary>
    /// Seconds spent in the current shock, compared against time, which sums shockTime for every
    /// entry during the shock.
    /// </summary>
    private float cont;
    private float shockForce;
    private bool shockTimeCoStarted;
    private bool alreadyShocked;

    [BoxGroup("Rotation")]
    public bool rotate;

    [BoxGroup("Rotation")]
    public float rotationSpeed;

    [HideInInspector]
    public float lifeTime;
    [HideInInspector]
    public bool activeLifeTime;

    [HideInInspector]
    public float rotationZ;
    [HideInInspector]
    public bool canRotate;

    /// <summary>
    /// Set when Stop comes in during a shock, so Update calls Stop again once the speed has been
    /// returned.
    /// </summary>
    private bool waiting;

    void Start()
    {
        collider = GetComponent<BoxCollider2D>();
        // Kept off until ColliderCo's delay has passed, so the ray cannot hit while it charges.
        collider.enabled = false;
        StartCoroutine(ColliderCo());
        if (activeLifeTime)
        {
            StartCoroutine(lifeCo());
        }
    }

    private void Update()
    {
        if (rotate)
        {
            rotationZ += Time.deltaTime * rotationSpeed;
            // rotationZ adds up across frames, so the ray spins at rotationSpeed degrees per
            // second from whatever value it starts with.
            transform.rotation = Quaternion.Euler(new Vector3(0, 0, rotationZ));
        }

        if (alreadyShocked)
        {
            cont += Time.deltaTime;
            if (cont >= time)
            {
                // Gives back exactly the amount taken when the shock started, then resets every
                // shock field so a new entry starts a fresh shock.
                PlayerController.instance.RegresarVelocidadJugador(shockForce);
                shockForce = 0;
                Destroy(instanciedParticles);
                alreadyShocked = false;
                time = 0;
                cont = 0;

                if (waiting)
                {
                    Stop();
                }
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Airborne players pass through unharmed, and nothing lands after ableShock is cleared.
        if (collision.tag.Equals("Player") && ableShock && !PlayerController.instance.playerOnAir)
        {
            // The entry hit deals the full damage at once, while OnTriggerStay2D adds damage per
            // second on top of it.
            GameObject.FindGameObjectWithTag("BattleManager").GetComponent<BattleManager>().TakeDamage(damage);

            if (!alreadyShocked)
            {
                time += shockTime;

                // Computed once per shock, so later entries lengthen the slow without making it
                // deeper.
                shockForce = (shockForcePorcentage) * (PlayerController.instance.moveSpeed);

                shockForce /= 100;

                PlayerController.instance.RealentizarJugador(shockForce);

                alreadyShocked = true;

                // Removes any leftover effect before making a new one parented to the player so it
                // follows them.
                Destroy(instanciedParticles);

                instanciedParticles = Instantiate(particles, PlayerController.instance.transform.position, Quaternion.identity, PlayerController.instance.transform);
            }
            else
                time += shockTime;
        }
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            // Unlike the entry hit, this does not check ableShock or playerOnAir.
            GameObject.FindGameObjectWithTag("BattleManager").GetComponent<BattleManager>().TakeDamage(damage * Time.deltaTime);
            // Staying in the beam during a shock counts cont back down, so the shock lasts until
            // time has passed outside the beam.
            if (alreadyShocked)
                cont -= Time.deltaTime;
        }
    }

    public void Stop()
    {
        if (!alreadyShocked)
        {
            // No new shock while the ray fades, since it is destroyed before it could end.
            ableShock = false;
            RayDown.Stop();
            RayTop.Stop();
            // Running this while a slow is active could destroy the ray before Update returns the
            // speed, which is why a shock defers the stop instead.
            StartCoroutine(stopDelay());
        }
        else
        {
            waiting = true;
        }
    }

    IEnumerator ColliderCo()
    {
        yield return new WaitForSeconds(colliderDelay);
        collider.enabled = true;
    }

    IEnumerator stopDelay()
    {
        // The staged delays add up to 1.5 seconds from Stop until the object is destroyed. The
        // collider goes off after the first 0.6 seconds.
        yield return new WaitForSeconds(0.6f);
        collider.enabled = false;
        RayCenter.Stop();
        yield return new WaitForSeconds(0.5f);
        ChargeSphereLeft.Stop();
        ChargeSphereRight.Stop();
        yield return new WaitForSeconds(0.4f);
        Destroy(this.gameObject);
    }

    IEnumerator lifeCo()
    {
        yield return new WaitForSeconds(lifeTime);
        // Cleared before Stop so no new shock can start while the ray is waiting for a running one
        // to end.
        ableShock = false;
        Stop();
    }
}
