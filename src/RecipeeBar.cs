/*
 * UI row for one recipe: CraftingSystem finds it by recetaName, reads item names and amounts from
 * its slots when crafting, and filters it by its category flags.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using NaughtyAttributes;


public class RecipeeBar : MonoBehaviour
{

    public string recetaName;
    public List<Ingrediente> ingredientes;
    public List<Ingrediente> resultado;
    public Button craftButton;

    /// <summary>
    /// A slot whose child image's sprite name gives the item and whose text must parse as an
    /// integer amount.
    /// </summary>
    [System.Serializable]
    public struct Ingrediente
    {
        public Image ingredienteImage;
        public Text ingredienteAmount;
    }

    [BoxGroup("Tipo Receta")]
    public bool isTool;

    [BoxGroup("Tipo Receta")]
    public bool isGeneral;

    [BoxGroup("Tipo Receta")]
    public bool isBuilding;

    [BoxGroup("Tipo Receta")]
    public bool isConsumible;

    [BoxGroup("Tipo Receta")]
    public bool isEnlace;


}
