/*
 * Holds scene-wide animal state in a static instance: the live animal scripts, per-scene saved
 * records and the prefabs to spawn.
 */
using System.Collections.Generic;
using NaughtyAttributes;
using UnityEngine;

public class Animals : MonoBehaviour
{
    public static Animals instance;
    [BoxGroup("Animales")]
    public List<GenericAnimalScript> animals = new List<GenericAnimalScript>();
    [BoxGroup("Scenas")]
    public List<AnimalsData> animalsGameObject = new List<AnimalsData>();
    [BoxGroup("Prefabs")]
    public List<GameObject> animalsprefab = new List<GameObject>();
    public AnimalsInScene actualScene;
    // Start is called before the first frame update
    void Start()
    {
        if (instance == null)
        {
            // Only the first Start claims the static slot; later copies keep running but are not
            // reachable through it.
            instance = this;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void newScene()
    {
        // A new list replaces the old one, so holders of the previous list keep its contents.
        animals = new List<GenericAnimalScript>();
    }

}
