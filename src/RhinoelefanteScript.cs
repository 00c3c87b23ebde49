using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// A tamed animal that, when made to sit, adds REPoints to the first structure within 10 units in
/// the active scene.
/// </summary>
public class RhinoelefanteScript : GenericAnimalScript
{
    public int REPoints = 10;
    List<Estructura> estructuras;
    Estructura objetivo;

    public override void OnStart(){}

    public override void OnUpdate(){
        if(Input.GetMouseButtonUp(1) && tamed && targetPlayer){
            sameFrameSelect = true;
            targetPlayer = false;
            animator.SetBool("targetPlayer",targetPlayer);
            animalSit();
        } 
    }

    public override void Habilidad(){
        if(targetPlayer && Vector2.Distance(transform.position, PlayerController.instance.transform.position) < 3f){
            GameObject.Find("Canvas(Clone)").GetComponent<InstructionsScript>().instructionsContainer.gameObject.SetActive(true);
            GameObject.Find("Canvas(Clone)").GetComponent<InstructionsScript>().instructions.text = "Presiona E para sentar al animal";
            disabledInstructions = false;
            if(InputManager.XButtonRelease()){
                // sameFrameSelect swallows the first release after selection, so the key that made
                // the animal follow does not also make it sit.
                if(sameFrameSelect){
                    sameFrameSelect = false;
                }else{
                    sameFrameSelect = true;
                    targetPlayer = false;
                    animator.SetBool("targetPlayer",targetPlayer);
                    animalSit();
                }
            }
        }
    }

    /// <summary>
    /// Only the first matching structure gets the points; if none matches, objetivo stays null.
    /// </summary>
    override public void animalSit(){
        estructuras = BuildingsStatus.instance.estructuras;
        foreach (var item in estructuras)
        {
            if (item.DistanceToPoint(transform.position) < 10f) {
                if(SceneManager.GetActiveScene().name.Equals(item.getScene())){
                    item.AddExtraRE(REPoints);
                    objetivo = item;
                    return;
                }
            }
        }
    }

    override public void animalStanUp(){
        try
        {
            // objetivo is null if the animal did not sit next to a structure; the catch skips that
            // case. It is cleared once its points are taken back.
            objetivo.RemoveExtraRE(REPoints);
            objetivo = null;
        }
        catch
        {}
    }
}
