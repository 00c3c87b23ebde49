/*
 * Times a closing cinematic from Start. Particle systems are stopped one by one, others are
 * started later, and the camera zooms out between 25 and 50 seconds. From 140 seconds on, the
 * battle result is reported as a win.
 */
using System.Collections;
using System.Collections.Generic;
using Cinemachine;
using UnityEngine;

public class FinalCinematicController : MonoBehaviour
{
    public CinemachineVirtualCamera virtual_Camera;

    public List<GameObject> particlesToStop;
    public float timeBetweenParticles;
    public List<GameObject> particlesToStart;

    public float timeDelayToStopParticles;
    public float timeDelayToStartParticles;

    float OrthographicSize;
    float timeCont = 0;
    float spread;
    // Start is called before the first frame update
    void Start()
    {
        OrthographicSize = virtual_Camera.m_Lens.OrthographicSize;
        // The lens grows 1.1 units per second for 25 seconds, about 27.5 in all, give or take a
        // frame.
        spread = 1.1f;
        StartCoroutine(stopCo());

    }

    // Update is called once per frame
    void Update()
    {
        if(timeCont >= 25 && timeCont <= 50){
            OrthographicSize += spread*Time.deltaTime;
            virtual_Camera.m_Lens.OrthographicSize = OrthographicSize;
        }

        if (timeCont >= 140)
        {
            // timeCont keeps rising, so this call repeats on every later frame.
            GameObject.FindGameObjectWithTag("BattleResult").GetComponent<BattleResult>().BattleEnds(true);
        }

        timeCont += Time.deltaTime;
    }

    private void StopParticles()
    {
        int i = 1;
        foreach(GameObject go in particlesToStop)
        {
                // Delays are staggered starting from 1: with 0.5 s spacing, the systems stop at
                // 0.5, 1.0 and 1.5 s.
                StartCoroutine(particleStopCo(go, i));
                i++;
        }
        // Started now, so the start delay counts from the end of timeDelayToStopParticles, not
        // from Start.
        StartCoroutine(startCo());
    }

    private void StartParticles()
    {
        foreach(GameObject go in particlesToStart)
        {
              go.GetComponent<ParticleSystem>().Play();
        }
    }

    IEnumerator stopCo()
    {
        yield return new WaitForSeconds(timeDelayToStopParticles);
        StopParticles();
    }

    IEnumerator startCo()
    {
        yield return new WaitForSeconds(timeDelayToStartParticles);
        StartParticles();
    }

    IEnumerator particleStopCo(GameObject p, int i)
    {
        yield return new WaitForSeconds(timeBetweenParticles*i);
        p.GetComponent<ParticleSystem>().Stop();
    }
}
