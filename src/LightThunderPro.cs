/*
 * Imitates lightning with a 2D light. After a random cooldown it flashes a random number of times,
 * each flash at a random intensity with random on and off times, and then starts the cycle over.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Experimental.Rendering.LWRP;
using NaughtyAttributes;


public class LightThunderPro : MonoBehaviour
{
    [BoxGroup("Intensidad")]
    [Range(0, 100)]
    public float maxIntensity;
    [BoxGroup("Intensidad")]
    [Range(0, 100)]
    public float minIntensity;

    [BoxGroup("Tiempo")]
    [Range(0, 100)]
    public float minWaitTime;
    [BoxGroup("Tiempo")]
    [Range(0, 100)]
    public float maxWaitTime;

    [BoxGroup("Truenos")]
    [Range(0, 10)]
    public int minTruenos;
    [BoxGroup("Truenos")]
    [Range(0, 10)]
    public int maxTruenos;

    [BoxGroup("CoolDown")]
    [Range(0, 10)]
    public float minCoolDown;
    [BoxGroup("CoolDown")]
    [Range(0, 10)]
    public float maxCoolDown;
    private Light2D thunder;

    void Start()
    {
        thunder = GetComponent<Light2D>();
        // The light starts at zero so it stays dark through the first cooldown.
        thunder.intensity = 0;

        StartCoroutine(ThunderHandler());
    }

    void Update()
    {
        
    }

    IEnumerator ThunderHandler()
    {
        yield return new WaitForSeconds(Random.Range(minCoolDown, maxCoolDown));
        // Random.Range is called again at every loop check, and its int form excludes the maximum,
        // so the flash count is not one fixed draw.
        for (int i = 0; i < Random.Range(minTruenos, maxTruenos); i++)
        {
            thunder.intensity = Random.Range(minIntensity, maxIntensity);
            yield return new WaitForSeconds(Random.Range(minWaitTime, maxWaitTime));
            thunder.intensity = 0;
            yield return new WaitForSeconds(Random.Range(minWaitTime, maxWaitTime));
        }
        // The current run ends right after starting a new one, so the cycle repeats for as long as
        // the object lives.
        StartCoroutine(ThunderHandler());
    }
}
