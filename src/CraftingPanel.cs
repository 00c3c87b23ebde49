using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CraftingPanel : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    Image image;

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Sprite.ToString gives "name (UnityEngine.Sprite)"; the text before '(' is shown,
        // trailing space included.
        string[] spriteNameParts = image.sprite.ToString().Split('(');
        GameMenu.instance.pointedItemTagText.text = spriteNameParts[0];
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        GameMenu.instance.pointedItemTagText.text = "";
    }

    // Start is called before the first frame update
    void Start()
    {
        // Index 1 skips an Image on this object itself, which GetComponentsInChildren returns
        // first; at least two Images are required.
        image = GetComponentsInChildren<Image>()[1];
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
