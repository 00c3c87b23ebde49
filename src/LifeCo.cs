/*
 * Destroys its object after life seconds from Start, or, when random is set, after a random float
 * time between min and max.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LifeCo : MonoBehaviour
{
    [Range(0, 60)]
    public float life;
    public bool random;
    public float min;
    public float max;

    private void Start() {
        StartCoroutine(Co());
    }

    IEnumerator Co() {
        if (!random) {
            yield return new WaitForSeconds(life);
        }
        else {
            yield return new WaitForSeconds(Random.Range(min, max));
        }

        Destroy(this.gameObject);
    }
}
