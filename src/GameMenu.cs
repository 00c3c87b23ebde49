using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class GameMenu : MonoBehaviour
{
    public GameObject theMenu;
    public GameObject[] windows;
    public GameObject[] statusButtons;

    public static GameMenu instance;
    [Header("PointedItemTag")]
    public Image pointedItemTagImage;
    public Text pointedItemTagText;

    public List<ItemButton> itemButtons = new List<ItemButton>();

    void Start()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
    void Update()
    {
        // Closing goes through CloseMenu, so every window is hidden along with the menu.
        if (Input.GetKeyDown(KeyCode.I))
        {
            if (theMenu.activeInHierarchy)
            {
                CloseMenu();
            }
            else
            {
                theMenu.SetActive(true);
                GameManager.instance.gameMenuOpen = true;
            }

        }
    }

    public void ToogleWindow(int windowNumber)
    {
        for (int i = 0; i < windows.Length; i++)
        {
            if (i == windowNumber)
            {
                // Toggling the window that is already open closes it. Every other window is always
                // closed.
                windows[i].SetActive(!windows[i].activeInHierarchy);
            }
            else
            {
                windows[i].SetActive(false);
            }

        }
        if (windowNumber == 0)
        {
            // Refreshes the item list each time window 0 is toggled, including when it is being
            // closed.
            GameManager.instance.ShowItemsInMenu();
        }
        if(windowNumber == 0 || windowNumber == 1 || windowNumber == 3)
        {
            pointedItemTagImage.gameObject.SetActive(true);
            pointedItemTagText.text = "";
            // Reparenting makes the shared tag appear inside the chosen window. Its text is
            // cleared each time.
            pointedItemTagImage.transform.SetParent(windows[windowNumber].transform);
        }
        else
        {
            pointedItemTagImage.gameObject.SetActive(false);
        }


    }

    public void CloseMenu()
    {
        for (int i = 0; i < windows.Length; i++)
        {
            windows[i].SetActive(false);
        }

        theMenu.SetActive(false);
        GameManager.instance.gameMenuOpen = false;
    }

}
