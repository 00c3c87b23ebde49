/*
 * Shows this panel's text in the game menu's hover label at font size 20 while the pointer is over
 * it, then clears it and sets size 25.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class abilitiePanel : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public string texto;

    public void OnPointerEnter(PointerEventData eventData)
    {
        GameMenu.instance.pointedItemTagText.text = texto;
        GameMenu.instance.pointedItemTagText.fontSize = 20;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        GameMenu.instance.pointedItemTagText.text = "";
        GameMenu.instance.pointedItemTagText.fontSize = 25;
    }
}
