/*
 * Sets its object to a random uniform size and shrinks it each physics step until it is gone.
 * Start picks x and y between 0.1 and 1 and keeps z at 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChangeScale : MonoBehaviour
{
    Vector3 scale;

    public float delay;
    void Start()
    {
        float randomFloat = Random.Range(0.1f, 1f);
        this.transform.localScale = new Vector3(randomFloat,randomFloat , 1);
        scale = this.transform.localScale;
    }

    private void FixedUpdate()
    {
        // A fixed 0.05 per step: a start of 0.12 becomes 0.07, then 0.02, then -0.03, which
        // destroys the object on the third step.
        scale = new Vector3(scale.x - 0.05f, scale.y - 0.05f, scale.z);
        this.transform.localScale = scale;
        if (scale.x <= Vector3.zero.x)
        {
            Destroy(this.gameObject);
        }
    }

    IEnumerator reduceScaleCo(float delay)
    {
        yield return new WaitForSeconds(delay);

        scale = new Vector3(scale.x - 0.02f, scale.y - 0.02f, scale.z); 
        this.transform.localScale = scale;

        if (scale.x > Vector3.zero.x)
        {
            StartCoroutine(reduceScaleCo(delay));
        }
        else
        {
            Destroy(this.gameObject);
        }
    }


}
