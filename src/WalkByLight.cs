using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Light that turns on with a sound when the player enters and switches off one second after they
/// leave.
/// </summary>
public class WalkByLight : MonoBehaviour
{

    public UnityEngine.Experimental.Rendering.LWRP.Light2D actualLight;

    public BoxCollider2D radioCirculito;

    public AudioSource lightSound;

    void Start()
    {

    }

    void Update()
    {
        
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            // A wait from an exit less than a second ago no longer switches the light off.
            StopCoroutine("Esperar");
            lightSound.Play();
            actualLight.intensity = 2;
        }

    }

    public void OnTriggerStay2D(Collider2D collision)
    {
    }

    public void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            // Each exit starts its own wait, which re-entering stops.
            StartCoroutine("Esperar");
        }

    }

    IEnumerator Esperar()
    {
        yield return new WaitForSeconds(1);
        actualLight.intensity = 0;
        lightSound.Play();
    }
}
