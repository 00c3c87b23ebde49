/*
 * A projectile that is sent straight down at speed in Start and destroyed once it is 300 units
 * below the camera. When it touches the player it takes 10 energy and slows the player for four
 * seconds. The end time of the slow lives in the static realentizadoHasta, which IceEagleAI also
 * writes, so a timer only clears the slow when no later hit has pushed that end time further out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IceEagleAttack1 : MonoBehaviour
{
    public float speed = 10f;

    Rigidbody2D rb;

    // When the latest slowing hit ends, so an earlier hit's timer does not cut it short.
    public static float realentizadoHasta;

    private void Update()
    {
        if (transform.position.y < Camera.main.transform.position.y - 300)
        {
            Destroy(gameObject);
        }
    }
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        rb.velocity = new Vector2(0, -speed);
    }

    IEnumerator EsperarANoRealentizar()
    {
        yield return new WaitForSeconds(4);
        if (Time.time >= realentizadoHasta)
            PlatformPlayerController.instance.realentizado = false;
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Platform Player")
        {
            Healthcontroller.instance.SubstractEnergy(10);
            PlatformPlayerController.instance.realentizado = true;
            PlatformPlayerController.instance.startRealentizadoParticles();
            realentizadoHasta = Time.time + 4;
            StartCoroutine(EsperarANoRealentizar());
        }
    }
}
