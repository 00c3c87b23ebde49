/*
 * Flickers a 2D light like lightning. After a random pause it flashes twice at falling brightness,
 * then starts the coroutine again, so the cycle repeats for as long as the object lives.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Experimental.Rendering.LWRP;

public class LightThunder : MonoBehaviour
{
    Light2D thunder;
    // Start is called before the first frame update
    void Start()
    {
        thunder = GetComponent<Light2D>();

        thunder.intensity = 0;

        StartCoroutine(ThunderHandler());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator ThunderHandler()
    {
        // A new pause from 0.7 to 5 seconds is drawn every cycle. A full cycle therefore lasts
        // that pause plus 0.7 seconds.
        yield return new WaitForSeconds(Random.Range(0.7f, 5.0f));
        thunder.intensity = 0.8f;


        yield return new WaitForSeconds(0.3f);
        thunder.intensity = 0;

        yield return new WaitForSeconds(0.2f);
        thunder.intensity = 0.6f;

        yield return new WaitForSeconds(0.2f);
        thunder.intensity = 0;

        StartCoroutine(ThunderHandler());
    }

}
