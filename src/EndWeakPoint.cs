/*
 * Ends a platform sequence. When the "Platform Player" enters this trigger, the player is frozen,
 * turned black and drawn on top, and removeObj is destroyed. Update then waits until the main
 * camera is within 3 units of the player. At that point it stops the camera script and grows this
 * object's scale and its child Light2D every frame. Once the scale reaches 40, the camera
 * background turns white and the "Cinematica" scene loads 1.5 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Experimental.Rendering.LWRP;
using UnityEngine.SceneManagement;

public class EndWeakPoint : MonoBehaviour
{
    public GameObject removeObj;
    private bool end = false;
    private bool fading = false;
    private Light2D light;
    private bool loadingCinematic;


    void Update()
    {
        if (end)
        {
            // This check runs every frame while end is set. light is fetched at the same moment
            // fading turns on, so the fading block below never runs before light is assigned.
            if (Vector2.Distance(GameObject.FindGameObjectWithTag("MainCamera").transform.position, GameObject.FindGameObjectWithTag("Platform Player").transform.position) <= 3)
            {
                fading = true;
                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<PlatformCameraMovement>().stop = true;
                light = GetComponentInChildren<Light2D>();
            }

         
        }


        if (fading)
        {
            // Growth is a fixed step per frame, not per second, so the fade takes longer at lower
            // frame rates.
            if (light.pointLightOuterRadius < 100)
            {
                light.pointLightOuterRadius+=.05f;
            }
            if (light.pointLightInnerRadius <100)
            {
                light.pointLightInnerRadius +=.05f;
            }
            if (transform.localScale.x < 40 )
            {
                transform.localScale = new Vector3(transform.localScale.x + .5f, transform.localScale.y + .5f, 1);
            }
            else
            {
                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>().backgroundColor = Color.white;
                // loadingCinematic stops the load coroutine from being started again on each later
                // frame while the scale stays at 40 or more.
                if (!loadingCinematic)
                {
                    loadingCinematic = true;
                    StartCoroutine(LoadCinematic());
                }
            }

            


            if(light.intensity < 25)
            {
                light.intensity += .05f;
            }
        }


    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag.Equals("Platform Player"))
        {
            end = true;
            // A static body keeps physics from moving the player during the ending.
            GameObject.FindGameObjectWithTag("Platform Player").GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
            GameObject.FindGameObjectWithTag("Platform Player").GetComponent<SpriteRenderer>().color = Color.black;
            GameObject.FindGameObjectWithTag("Platform Player").GetComponent<SpriteRenderer>().sortingOrder = 1000;
            Destroy(removeObj);

        }
    }

    private IEnumerator LoadCinematic()
    {
        yield return new WaitForSeconds(1.5f);
        SceneManager.LoadScene("Cinematica");

    }
}
