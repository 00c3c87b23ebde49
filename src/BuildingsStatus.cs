/*
 * Scene singleton that holds the list of Estructura objects; the first instance to start becomes
 * instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuildingsStatus : MonoBehaviour
{
    public List<Estructura> estructuras;
    public static BuildingsStatus instance;
    void Start()
    {
        // Each Start replaces the list, so entries added before this point are lost.
        estructuras = new List<Estructura>();
        if(instance == null){
            instance = this;
        }
    }
}
