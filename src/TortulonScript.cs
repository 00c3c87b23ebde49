/*
 * Tamed animal variant. Within 3 units it shows a hungry message, and releasing X while the
 * quick-access active item equals item calls getMineral with the minerals and probabilities
 * arrays. Outside that range it hides the instructions once. A right mouse release while tamed and
 * following stops it following and calls animalSit, which does nothing here.
 */
using UnityEngine;

public class TortulonScript : GenericAnimalScript
{
    public Item item;

    /// <summary>
    /// The two arrays are passed together to getMineral and hold six entries each unless changed in
    /// the inspector.
    /// </summary>
    public Item[] minerales = new Item[6];
    public int[] probabilidades = new int[6];

    public override void OnStart(){}

    public override void Habilidad(){
        if(Vector2.Distance(transform.position, PlayerController.instance.transform.position) < 3f){
            GameObject.Find("Canvas(Clone)").GetComponent<InstructionsScript>().instructionsContainer.gameObject.SetActive(true);
            GameObject.Find("Canvas(Clone)").GetComponent<InstructionsScript>().instructions.text = "El tortulon parece hambriento";
            disabledInstructions = false;
            if(InputManager.XButtonRelease()){
                if(QuickAccessInv.instance.activeItem == item ){
                    globalFunctions.getMineral(item, minerales, probabilidades);
                }
            }
        }else{
            // disabledInstructions keeps the shared box from being hidden every frame, and it is
            // cleared again each time this animal shows it.
            if(!disabledInstructions){
                GameObject.Find("Canvas(Clone)").GetComponent<InstructionsScript>().instructionsContainer.gameObject.SetActive(false);
                disabledInstructions = true;
            } 
        } 
    }

    override public void animalSit(){}

    override public void animalStanUp(){}

    public override void OnUpdate(){
        if(Input.GetMouseButtonUp(1) && tamed && targetPlayer){
            sameFrameSelect = true;
            targetPlayer = false;
            animator.SetBool("targetPlayer",targetPlayer);
            animalSit();
        } 
    }
}
