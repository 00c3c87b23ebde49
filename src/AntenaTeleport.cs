/*
 * Keeps the list of placed antennas and places new ones. While the selected quick-access slot
 * shows a sprite named Antena, the Y button creates an antenna two units in front of the player,
 * records it, spawns its prefab and removes one Antena item. ShowAntenas turns the list into menu
 * buttons through AntenaShow.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using NaughtyAttributes;
using UnityEngine.SceneManagement;

[System.Serializable]
public struct AntenaData
{
    public string nombre;
    public Vector3 posicion;
    public string escena;

    public AntenaData(string nombre, Vector3 posicion, string escena)
    {
        this.nombre = nombre;
        this.posicion = posicion;
        this.escena = escena;
    }
}

public class AntenaTeleport : MonoBehaviour
{
    [BoxGroup("Lista de Antenas")]
    public List<AntenaData> antenas = new List<AntenaData>();
    public Antena antena;

    /// <summary>
    /// Numbers antenna names; it starts at 0 for each component.
    /// </summary>
    private int contadorAntenas = 0;
    
    public static AntenaTeleport instance;

    private void Start()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    private void Update()
    {
        try
        {
            // Slot.selected is turned into a 0-based index; any exception in this lookup, such as
            // no valid slot or a missing sprite, is swallowed, and that frame does nothing.
            if (GameManager.instance.QAbuttons[Slot.selected - 1].buttonImage.sprite.name.Equals("Antena") && InputManager.YButton())
            {
                CreateAntena();
            }
        }
        catch { }
    }

    public void InstantiateAntena(AntenaData antenaData)
    {
        // Spawns a copy of the antena prefab at the stored position and copies all three fields
        // onto it.
        Antena _antena = Instantiate(this.antena, antenaData.posicion, Quaternion.identity);
        _antena.nombre = antenaData.nombre;
        _antena.posicion = antenaData.posicion;
        _antena.escena = antenaData.escena;
    }

    public void CreateAntena()
    {
        AntenaData antena = new AntenaData();
        
        // Example: the third antenna placed in a scene named Cave is called "Antena 2 [Cave]".
        antena.nombre = "Antena " + contadorAntenas + " [" + SceneManager.GetActiveScene().name + "]";
        // Facing is read from the animator, horizontal first; if moveX and moveY are both 0, no
        // branch runs and posicion keeps its default, Vector3.zero.
        if (PlayerController.instance.animator.GetFloat("moveX") > 0)
        {
            antena.posicion = new Vector3(PlayerController.instance.transform.position.x + 2, PlayerController.instance.transform.position.y, PlayerController.instance.transform.position.z);
        }
        else if (PlayerController.instance.animator.GetFloat("moveX") < 0)
        {
            antena.posicion = new Vector3(PlayerController.instance.transform.position.x - 2, PlayerController.instance.transform.position.y, PlayerController.instance.transform.position.z);
        }
        else if (PlayerController.instance.animator.GetFloat("moveY") > 0)
        {
            antena.posicion = new Vector3(PlayerController.instance.transform.position.x, PlayerController.instance.transform.position.y + 2, PlayerController.instance.transform.position.z);
        }
        else if (PlayerController.instance.animator.GetFloat("moveY") < 0)
        {
            antena.posicion = new Vector3(PlayerController.instance.transform.position.x, PlayerController.instance.transform.position.y - 2, PlayerController.instance.transform.position.z);
        }

        antena.escena = SceneManager.GetActiveScene().name;
        antenas.Add(antena);
        contadorAntenas++;

        InstantiateAntena(antena);
        GameManager.instance.DeleteItem("Antena", 1);
    }

    public void ShowAntenas(string ignorarAntena)
    {
        DialogMan.instance.TextObject.SetActive(false);
        AntenaShow.instance.AntenaCanvas.SetActive(true);
        foreach(AntenaData antenaData in antenas)
        {
            // Matched by exact, case-sensitive name.
            if (!antenaData.nombre.Equals(ignorarAntena))
            {
                AntenaShow.instance.RellenarCanvas(antenaData.nombre, antenaData.posicion, antenaData.escena);
            }
        }
    }

    /// <summary>
    /// Returns true only when name equals the active scene's name exactly, case included.
    /// </summary>
    public bool RevisarSiEsAntenaLocal(string name)
    {
        if (!name.Equals(SceneManager.GetActiveScene().name))
        {
            return false;
        }
        else
        {
            return true;
        }
    }
}
