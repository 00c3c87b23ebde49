/*
 * Lets the player drag a UI item with the left button. Beginning a drag lifts the item under the
 * transform root and stops it blocking raycasts. During the drag it follows the mouse. On release
 * it goes back to where it started unless something gave it a new parent in the meantime, and then
 * GameManager's VaciarSlotsQA and ShowItemsInQA are called.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DragHandler : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{

    /// <summary>
    /// This is static, so it is shared by every DragHandler: while one item is being dragged, no
    /// other item can begin a drag.
    /// </summary>
    public static bool bussy = false;
    /// <summary>
    /// This is per instance, so OnDrag moves only the item whose own OnBeginDrag ran.
    /// </summary>
    public bool onbegin = false;
    [HideInInspector]
    public static GameObject itemBeingDragged;
    Vector3 startPosition;
    public static Transform startParent;

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left && bussy == false)
        {
            itemBeingDragged = gameObject;
            startPosition = transform.position;
            startParent = transform.parent;
            // With raycasts off, the pointer reaches whatever lies under the dragged item, so a
            // drop target below it can receive the drop.
            GetComponent<CanvasGroup>().blocksRaycasts = false;
            transform.SetParent(transform.root);

            GameManager.instance.drawingButton = startParent.GetComponent<ItemButton>();
            bussy = true;
            onbegin = true;
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left && onbegin == true)
        {
            transform.position = Input.mousePosition;
            bussy = true;
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (bussy == true && eventData.button == PointerEventData.InputButton.Left )
        {
            bussy = false;
            onbegin = false;
            itemBeingDragged = null;
            // If the item is still under the root or back under its start parent, no drop moved
            // it: it snaps back to startPosition and drawingButton is cleared. Any other parent
            // keeps the new place.
            if (transform.parent == startParent || transform.parent == transform.root)
            {
                transform.SetParent(startParent);
                transform.position = startPosition;

                GameManager.instance.drawingButton = null;
            }
            GameManager.instance.VaciarSlotsQA();
            GameManager.instance.ShowItemsInQA();
            GetComponent<CanvasGroup>().blocksRaycasts = true;
        }
    }
}
