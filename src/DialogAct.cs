/*
 * Lets a character start a conversation while the player is inside its trigger: entering shows a
 * hint, the Y input then passes this object's lines and mission index to DialogMan.ShowDialog, and
 * leaving hides all dialog and mission panels.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogAct : MonoBehaviour
{
    public bool isPerson = true;
    public string[] lines;

    public int mission;

    private bool canActivate;

    public static DialogAct instance;

    void Start()
    {
        instance = this;   
    }
   
    void Update()
    {
        if (canActivate && InputManager.YButton())
        {
            // Opens only while the box is hidden, so the input does not restart a conversation
            // already on screen.
            if(!DialogMan.instance.dialogBox.activeInHierarchy)
            {
                DialogMan.instance.TextObject.SetActive(false);
                DialogMan.instance.ShowDialog(lines,isPerson,mission);
            }
        }
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "Player")
        {
            DialogMan.instance.TextObjectText.text = "Presiona la letra Q para hablar con el aldeano";
            DialogMan.instance.TextObject.SetActive(true);
            canActivate = true;
        }
    }   
    void OnTriggerExit2D(Collider2D other)
    {
        if(other.tag == "Player")
        {
            DialogMan.instance.TextObject.SetActive(false);
            canActivate = false;
            DialogMan.instance.dialogBox.SetActive(false);
            DialogMan.instance.MissionButtons.SetActive(false);
            DialogMan.instance.MissionFinishButtons.SetActive(false);
            DialogMan.instance.QuickAccessBar.SetActive(true);
            DialogMan.instance.StatsPanel.SetActive(true);

            // Clears the lock AddMission sets, letting ShowDialog open dialogs again.
            DialogMan.instance.blockchatonmenu = false;
        }

    }
}
