/*
 * Spawns the luciernagas prefab at this spot's x and y fifty seconds after night begins. When day
 * returns, it clears that object's lights and destroys it. alreadyInstancied stores which half of
 * the cycle was last handled, so each change runs once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FirefliesSpot : MonoBehaviour
{
    public GameObject luciernagas;

    GameObject instance;

    bool alreadyInstancied;

    private void Awake()
    {
        
    }

    private void Update()
    {
        if (GameManager.instance.GetComponent<DayNightCycle>().IsDay() && alreadyInstancied)
        {
            alreadyInstancied = false;

            if (instance != null)
            {
                // The lights are separate objects, so they must be destroyed on their own before
                // the holder goes.
                instance.GetComponent<AddLight>().DestruirLuces();
            }

            Destroy(instance);

            return;
        }
        else if(!GameManager.instance.GetComponent<DayNightCycle>().IsDay() && !alreadyInstancied)
        {
            alreadyInstancied = true;
            StartCoroutine(Instanciar());
            return;
        }
    }

    IEnumerator Instanciar()
    {
        yield return new WaitForSeconds(50f);
        instance = Instantiate(luciernagas, new Vector3(transform.position.x, transform.position.y, 0), Quaternion.identity);
    }
    
}
