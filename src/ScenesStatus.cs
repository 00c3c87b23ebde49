/*
 * Keeps one Escena record per area, matched by scene name, holding its discovered flag, restart
 * flag and saved looper counts. A storm marks every area for restart. SceneController reads that
 * flag with DoIRestart, clears it with AlreadyRestared, and saves and reads looper counts here.
 * Lookups are linear searches by name: an unknown name yields false or null, and the setters do
 * nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScenesStatus : MonoBehaviour
{
    public List<Escena> escenas;

    private void Awake()
    {
        ThormentEvents.StormEvent.AddListener(Restart);

        // The names must match scene names exactly, because every lookup compares them with
        // Equals.
        escenas = new List<Escena>();
        escenas.Add(new Escena("Iceland"));
        escenas.Add(new Escena("CARMECity"));
        escenas.Add(new Escena("CrazyJungle"));
        escenas.Add(new Escena("GreatCanyon"));
        escenas.Add(new Escena("Mangrove"));
        escenas.Add(new Escena("Meteor"));
        escenas.Add(new Escena("Mountains"));
        escenas.Add(new Escena("ObsidianIsland"));
        escenas.Add(new Escena("Savannah"));
        escenas.Add(new Escena("SkullForest"));
        escenas.Add(new Escena("ZonaFinal"));
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void Restart()
    {

        // Every area is flagged, so after a storm each area restarts once, on its next load.
        foreach (var item in escenas)
        {
            item.restart = true;
        }
    }

    public bool DoIRestart(string name)
    {
        foreach (var item in escenas)
        {
            if (item.name.Equals(name))
            {
                return item.restart;

            }
        }
        return false;
    }

    public void AlreadyRestared(string name)
    {
        foreach (var item in escenas)
        {
            if (item.name.Equals(name))
            {
                item.restart = false;
            }
        }
    }

    public void SaveLoopers(string name, LoopersControl loopersControl)
    {
        foreach (var item in escenas)
        {
            if (item.name.Equals(name))
            {
                item.SetLoopers(loopersControl);
            }
        }
    }

    public LoopersControl GetLoopers(string name)
    {
        foreach (var item in escenas)
        {
            if (item.name.Equals(name))
            {
                return item.GetLoopers();
            }
        }
        return null;

    }
}
