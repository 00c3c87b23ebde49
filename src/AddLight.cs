/*
 * Keeps one copy of the light prefab on each particle of the attached ParticleSystem. Start
 * creates lights for the particles alive at that moment, and Update copies the particles into a
 * buffer every frame, adds a light for each new index and moves light i to particle i. Lights are
 * matched to particles only by index. DestruirLuces destroys every light in the list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AddLight : MonoBehaviour
{
    public GameObject light;

    ParticleSystem particleSystem;

    ParticleSystem.Particle[] emittedParticles;

    List<GameObject> lightArray = new List<GameObject>();

    private void Start()
    {
        

        particleSystem = this.GetComponent<ParticleSystem>();

        // Sized from the count at Start; Update resizes it and adds lights for particles emitted
        // later.
        emittedParticles = new ParticleSystem.Particle[particleSystem.particleCount];
        particleSystem.GetParticles(emittedParticles);
        foreach (ParticleSystem.Particle par in emittedParticles)
        {
            // Z is forced to 0 so the new light sits on the 2D plane whatever depth the particle
            // has.
            lightArray.Add(Instantiate(light, new Vector3(par.position.x, par.position.y, 0), Quaternion.identity));
        }
    }

    private void Update()
    {
        // GetParticles fills no more than the buffer's length, so the buffer is rebuilt at the
        // exact count and Length matches the live particles.
        if (emittedParticles.Length != particleSystem.particleCount)
        {
            emittedParticles = new ParticleSystem.Particle[particleSystem.particleCount];
        }
        particleSystem.GetParticles(emittedParticles);
        for (int i = 0; i < emittedParticles.Length; i++)
        {
            // Lights are added one at a time in index order, so i equal to Count means this
            // particle has no light yet; with 3 lights and 5 particles, i=3 adds the fourth and
            // i=4 the fifth.
            if (i == lightArray.Count)
            {
                lightArray.Add(Instantiate(light, new Vector3(emittedParticles[i].position.x, emittedParticles[i].position.y, 0), Quaternion.identity));
            }
            lightArray[i].transform.position = emittedParticles[i].position;

        }
    }

    IEnumerator LuzCo()
    {
        yield return new WaitForSeconds(1);
        Debug.Log("n luciernagas: " + emittedParticles.Length);
        foreach (ParticleSystem.Particle par in emittedParticles)
        {
            lightArray.Add(Instantiate(light, new Vector3(par.position.x, par.position.y, 0), Quaternion.identity));
        }
    }

    public void DestruirLuces()
    {
        for (int i = 0; i < lightArray.Count; i++)
        {
            Destroy(lightArray[i]);
        }
    }
}
