/*
 * Grows a trigger ring from scale 1 up to the scale it was placed with, slowing a grounded player
 * it touches and destroying its parent object when done. A static flag shared by every wave allows
 * only one slowdown at a time; the wave that applied it restores the speed after shockTime, clears
 * the flag and destroys its parent, while waves that finish growing during a shock keep waiting
 * until the flag clears.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using NaughtyAttributes;

[RequireComponent(typeof(CircleCollider2D))]
public class ExpansiveWave :MonoBehaviour
{
    #region
    private Vector3 currentScale;
    private Vector3 lastScale;


    [BoxGroup("Configuracion")]
    public float velocity;

    [BoxGroup("Configuracion"), Range(0f, 100f)]
    public float shockForcePorcentage;

    [BoxGroup("Configuracion")]
    public float shockTime;

    private float shockForce;
    private static bool alreadyShocked = false;
    private bool shockTimerStarted = false;
    #endregion

    // Start is called before the first frame update
    void Start()
    {
        currentScale = new Vector3(1, 1, 1);
        // This starting localScale is the target; if its x is 1 or less the first FixedUpdate ends
        // the wave. Example: a target of 5 with velocity 2 takes (5 - 1) / 2 = 2 seconds.
        lastScale = transform.localScale;
    }

    void FixedUpdate()
    {
        if (currentScale.x >= lastScale.x)
        {
            if (!alreadyShocked)
            {
                Destroy(transform.parent.gameObject);
            }
        }
        else
        {
            currentScale = new Vector3(
                currentScale.x + (velocity * Time.deltaTime),
                currentScale.y + (velocity * Time.deltaTime),
                1f);
            transform.localScale = currentScale;
        }
    }

    #region Shock
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // An airborne player is not slowed.
        if (collision.CompareTag("Player") && !PlayerController.instance.playerOnAir)
        {
            if (!alreadyShocked)
            {
                this.shockForce = shockForcePorcentage * PlayerController.instance.moveSpeed;
                shockForce = shockForce / 100;
                PlayerController.instance.RealentizarJugador(shockForce);
                alreadyShocked = true;

                // Only the wave that slowed the player times the shock and clears the shared flag.
                if (!shockTimerStarted)
                {
                    shockTimerStarted = true;
                    StartCoroutine(shockCo());
                }
            }
        }
    }

    IEnumerator shockCo()
    {
        yield return new WaitForSeconds(shockTime);
        PlayerController.instance.RegresarVelocidadJugador(shockForce);
        shockTimerStarted = false;
        alreadyShocked = false;
        Destroy(this.transform.parent.gameObject);
    }
    #endregion
}
