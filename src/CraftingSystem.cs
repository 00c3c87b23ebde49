/*
 * Drives the crafting window. Each time window 3 of GameMenu opens, one pass shows or hides the
 * category buttons for building mode, then enables, greys and reorders every recipe bar by ability
 * unlocks and held items. The recipesChecked flag limits that pass to once per opening; it is
 * cleared when the window closes or after a craft. Press spends the items shown in a bar's
 * ingredient slots and adds its result items and XP, while ShowRecipees filters bars by category
 * flag. Recipes and bars are linked only by equal names.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CraftingSystem : MonoBehaviour
{
    /// <summary>
    /// Each recipe asset is matched to bars by its asset name against RecipeeBar.recetaName; a bar
    /// with no matching name is never enabled or disabled here.
    /// </summary>
    public CraftingRecipes[] craftingRecipes;
    public List<RecipeeBar> recipeeBar;

    /// <summary>
    /// True once the current opening of the crafting window has been evaluated; cleared on close
    /// and by Press, so the next frame evaluates again.
    /// </summary>
    bool recipesChecked = false;

    public Sprite activePanel;
    public Sprite disabledPanel;

    /// <summary>
    /// Category buttons; in building mode only the one named Construccion stays active.
    /// </summary>
    public List<GameObject> botones;

    void Update()
    {
        if (!recipesChecked && GameMenu.instance.windows[3].gameObject.activeInHierarchy)
        {
            
            if (BuildingModeScript.instance.buildingMode)
            {
                
                foreach (var item in botones)
                {
                    if (item.name != "Construccion")
                    {
                        item.gameObject.SetActive(false);

                    }


                }
            }else{
                foreach (var item in botones)
                {
                   item.gameObject.SetActive(true);
                }
            }
        

            // Order matters: bars enabled later move above those enabled earlier, and bars
            // disabled later go below earlier ones, since EnableOrDisable moves each bar to first
            // or last sibling in turn.
            for (int i=0; i < craftingRecipes.Length; i++)
            {
                if(AbilitiesValidation(craftingRecipes[i])){
                    if (craftingRecipes[i].CanCraft())
                    {
                        EnableOrDisable(craftingRecipes[i].name, true);
                    }
                    else
                    {
                        EnableOrDisable(craftingRecipes[i].name, false);
                    }
                }else{
                
                  EnableOrDisable(craftingRecipes[i].name, false);
                }
            }
            recipesChecked = true;
        }
        // Closing the window rearms the check, so the next opening sees the current inventory and
        // unlocks.
        if(!GameMenu.instance.windows[3].gameObject.activeInHierarchy)
            recipesChecked = false;
    }


  /// <summary>
  /// Gates higher-tier recipes on unlocks. The first tool group needs AbilitiesSystem.tools[0] and
  /// the second needs tools[1]; reinforced wood constructions need materials[0] and reinforced
  /// stone ones need materials[1]. Any other recipe passes, including tools or constructions not
  /// named here. Equals compares case-sensitively.
  /// </summary>
  private bool AbilitiesValidation(CraftingRecipes craftingRecipe){
      
      if(GameManager.instance.GetItemDetails(craftingRecipe.name).isTool){
          if(craftingRecipe.name.Equals("Hoover LV2") || craftingRecipe.name.Equals("Pico Hidraulico") || craftingRecipe.name.Equals("Motosierra")){
            if(AbilitiesSystem.instance.tools[0])
                return true;
            return false;
          }else if(craftingRecipe.name.Equals("Hoover LV3") || craftingRecipe.name.Equals("Taladro") || craftingRecipe.name.Equals("Sable Laser")){
            if(AbilitiesSystem.instance.tools[1])
                return true;
            return false;
          }
      }else if(GameManager.instance.GetItemDetails(craftingRecipe.name).isConstruccion){
          if(craftingRecipe.name.Equals("Piso de Madera Reforzada") || craftingRecipe.name.Equals("Pared de Madera Reforzada")
             || craftingRecipe.name.Equals("Techo de Madera Reforzada") || craftingRecipe.name.Equals("Puerta de Madera Reforzada")){
             if(AbilitiesSystem.instance.materials[0])
                return true;
             return false;
          }else if(craftingRecipe.name.Equals("Piso de Piedra Reforzada") || craftingRecipe.name.Equals("Pared de Piedra Reforzada")
             || craftingRecipe.name.Equals("Techo de Piedra Reforzada") || craftingRecipe.name.Equals("Puerta de Piedra Reforzada")){
               if(AbilitiesSystem.instance.materials[1])
                return true;
               return false;
          }
      }
      
      return true;
  }

    /// <summary>
    /// Acts on every bar whose recetaName equals name, not just the first. It shows or hides the
    /// craft button, swaps the result slots' panel sprite, and moves the bar to the top of its
    /// parent when enabled or to the bottom when disabled.
    /// </summary>
    public void EnableOrDisable(string name, bool enable)
    {
        for (int i = 0; i < recipeeBar.Count; i++)
        {
            if (recipeeBar[i].recetaName == name)
            {
                recipeeBar[i].craftButton.gameObject.SetActive(enable);

                foreach(var resul in recipeeBar[i].resultado){
                    if(enable){
                        resul.ingredienteImage.sprite = activePanel;
                    }else{
                        resul.ingredienteImage.sprite = disabledPanel;
                    }
                }

                if(enable){
                    recipeeBar[i].gameObject.transform.SetAsFirstSibling();
                }else{
                    recipeeBar[i].gameObject.transform.SetAsLastSibling();
                } 
            }
        }  
    }



    /// <summary>
    /// Press does not recheck amounts; it relies on the craft button being visible only after
    /// CanCraft passed.
    /// </summary>
    public void Press(string name)
    {
        for (int i = 0; i < recipeeBar.Count; i++)
        {
            if (recipeeBar[i].recetaName == name)
            {
                for(int j = 0; j < recipeeBar[i].ingredientes.Count; j++)
                {
                    // The item name comes from the sprite of the Image at index 1 under the slot,
                    // since GetComponentsInChildren lists the slot's own Image first. The amount
                    // comes from the slot text, and int.Parse throws unless that text is a plain
                    // integer.
                    GameManager.instance.DeleteItem(recipeeBar[i].ingredientes[j].ingredienteImage.gameObject.GetComponentsInChildren<Image>()[1].sprite.name, int.Parse(recipeeBar[i].ingredientes[j].ingredienteAmount.text));
                    
                }
                for (int j = 0; j < recipeeBar[i].resultado.Count; j++)
                {
                    // Results are read from the bar's result slots, not from the recipe asset.
                    GameManager.instance.AddItem(recipeeBar[i].resultado[j].ingredienteImage.gameObject.GetComponentsInChildren<Image>()[1].sprite.name, int.Parse(recipeeBar[i].resultado[j].ingredienteAmount.text));
                }
                CharacterStats.instance.AddXp(50);
            }
        }

        // Forces a fresh evaluation on the next frame, since held items have just changed.
        recipesChecked = false;
    }


    
        //Recipees
    public void ShowRecipees(int index)
    {
        // The index picks a tab: 0 tools, 1 general, 2 building, 3 consumables, 4 isEnlace. A bar
        // shows in every tab whose flag it has, and any other index changes nothing.
        switch (index)
        {
            case 0:
                for(int i = 0; i < recipeeBar.Count; i++)
                {
                    if (recipeeBar[i].isTool)
                        recipeeBar[i].gameObject.SetActive(true);
                    else
                        recipeeBar[i].gameObject.SetActive(false);
                }
                break;

            case 1:
                for (int i = 0; i < recipeeBar.Count; i++)
                {
                    if (recipeeBar[i].isGeneral)
                        recipeeBar[i].gameObject.SetActive(true);
                    else
                        recipeeBar[i].gameObject.SetActive(false);
                }
                break;

            case 2:
                for (int i = 0; i < recipeeBar.Count; i++)
                {
                   if (recipeeBar[i].isBuilding)
                        recipeeBar[i].gameObject.SetActive(true);
                    else
                        recipeeBar[i].gameObject.SetActive(false);
                }
                break;

            case 3:
                for (int i = 0; i < recipeeBar.Count; i++)
                {
                    if (recipeeBar[i].isConsumible)
                        recipeeBar[i].gameObject.SetActive(true);
                    else
                        recipeeBar[i].gameObject.SetActive(false);

                }
                break;


            case 4:
                for (int i = 0; i < recipeeBar.Count; i++)
                {
                    if (recipeeBar[i].isEnlace)
                        recipeeBar[i].gameObject.SetActive(true);
                    else
                        recipeeBar[i].gameObject.SetActive(false);
                }
                break;
        }
    }

}
