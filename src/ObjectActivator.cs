/*
 * Hides objects that enter its trigger and shows or hides them as the main camera enters or
 * leaves. Until the first successful reactivation, any entering object without one of the listed
 * tags is added to the list and deactivated.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectActivator : MonoBehaviour
{
    public List<GameObject> objectsToActive = new List<GameObject>();

    bool firstCollition;

    // Start is called before the first frame update
    void Start()
    {

    }

    public void Active()
    {
        for (int i = 0; i < objectsToActive.Count; i ++)
        {
            try
            {
                objectsToActive[i].SetActive(true);
                firstCollition = true;
            }
            catch (System.Exception)
            {
                // A destroyed object throws here; it is dropped and i stepped back so the element
                // shifted into this slot is not skipped.
                objectsToActive.RemoveAt(i);
                i--;
            }


        }
    }

    public void Disactive()
    {
        for (int i = 0; i < objectsToActive.Count; i++)
        {

            try
            {
                objectsToActive[i].SetActive(false);
            }
            catch (System.Exception)
            {
                objectsToActive.RemoveAt(i);
                i--;
            }
        }
    }

    public void AddObjectsToActive(GameObject gameObject)
    {

        objectsToActive.Add(gameObject);
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        // Once firstCollition is set by Active, new objects are no longer collected.
        if (collision.gameObject.tag != "Player" && collision.gameObject.tag != "Loader"
            && collision.gameObject.tag != "Pico" && collision.gameObject.tag != "Hacha"
            && collision.gameObject.tag != "Hoover"
            && collision.gameObject.tag != "MainCamera" && collision.gameObject.tag != "Activador" && collision.gameObject.tag != "Tilemap"
            && firstCollition == false)
        {
            objectsToActive.Add(collision.gameObject);
            collision.gameObject.SetActive(false);
        }
        if (collision.gameObject.tag == "MainCamera")
        {
            Active();
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "MainCamera")
        {
            Disactive();
        }
    }

}
