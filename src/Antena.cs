/*
 * Holds an antenna's display name, world position and scene name; the constructor with arguments
 * and SetAntena fill all three, and AntenaTeleport also writes them directly.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

[System.Serializable]

public class Antena : MonoBehaviour
{
    public string nombre;
    public Vector3 posicion;
    public string escena;

    public Antena() { }

    public Antena(string _nombre, Vector3 _posicion,string _escena)
    {
        nombre = _nombre;
        posicion = _posicion;
        escena = _escena;
    }

    public void SetAntena(string _nombre, Vector3 _posicion, string _escena)
    {
        nombre = _nombre;
        posicion = _posicion;
        escena = _escena;
    }
}
