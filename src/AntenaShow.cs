/*
 * Builds the antenna menu: RellenarCanvas adds one button per destination, and DestroyChildren
 * clears the list before it is refilled.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class AntenaShow : MonoBehaviour
{
    public GameObject AntenaCanvas;
    public GameObject BotonAntena;

    public GameObject Listadeantenas;

    public static AntenaShow instance;

    /// <summary>
    /// Each button is parented under the object named AntenasDisponibles, labelled and named after
    /// the antenna, and kept across scene loads; it gets the antenna's data through
    /// AntenaButtonData.
    /// </summary>
    public void RellenarCanvas(string AntenaName, Vector3 posicion, string antenaEscena) 
    {
        GameObject boton = GameObject.Instantiate(BotonAntena);
        boton.transform.SetParent(GameObject.Find("AntenasDisponibles").transform);
        boton.GetComponentInChildren<Text>().text = AntenaName;
        boton.name = AntenaName;
        DontDestroyOnLoad(boton);

        boton.GetComponent<AntenaButtonData>().GuardarDatos(AntenaName, posicion, antenaEscena);
    }

    private void Start()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void DestroyChildren()
    {
        // Walks from the last child to the first; Destroy removes each button at the end of the
        // frame.
        for (int i = Listadeantenas.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(Listadeantenas.transform.GetChild(i).gameObject);
        }
    }
}
