/*
 * A target that appears during the storm battle. Each hit is passed to StormIA.TakeDamage and
 * added to cont. The point stops when cont reaches maxDamage or after time seconds, whichever
 * comes first. Stopping shakes the camera, halts its particles, disables its collider and destroys
 * it 0.4 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StormWeakPoint : MonoBehaviour
{

    private float cont = 0f;
    public float time = 7;
    public float maxDamage = 50;
    private bool alreadyStopped = false;
    void Start()
    {
        StartCoroutine(lifeCo());
    }

    public void  TakeDamage(float damage)
    {
        GameObject.FindGameObjectWithTag("BattleManager").GetComponent<StormIA>().TakeDamage(damage);
        cont += damage;
        if (cont >= maxDamage)
        {
            Stop();
        }
    }

    public void Stop()
    {
        // Both the damage path and lifeCo call Stop. The flag keeps the shake and the destroy from
        // running twice.
        if (!alreadyStopped)
        {
            alreadyStopped = true;
            CameraShake.instance.StartCameraShake(1, 11, 2);
            GetComponentInChildren<ParticleSystem>().Stop();
            GetComponent<CircleCollider2D>().enabled = false;
            StartCoroutine(destroyCo());
        }
       
    }

    private IEnumerator destroyCo()
    {
        yield return new WaitForSeconds(.4f);
        Destroy(this.gameObject);
    }

    private IEnumerator lifeCo()
    {
        yield return new WaitForSeconds(time);
        Stop();
    }
}
