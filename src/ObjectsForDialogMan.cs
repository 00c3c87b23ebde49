/*
 * Holds scene references to the dialog, mission and panel UI behind a static instance. It forwards
 * the AddMission, AvoidMission, Dar and NoDar handlers to the matching methods on
 * DialogMan.instance, so buttons in the scene can target this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjectsForDialogMan : MonoBehaviour
{
    public static ObjectsForDialogMan instance;
    public Text dialogText;
    public Text nameText;
    public GameObject dialogBox;
    public GameObject nameBox;

    public GameObject TextObject;
    public Text TextObjectText;

    public GameObject MissionButtons;
    public GameObject MissionFinishButtons;
    public GameObject QuickAccessBar;
    public GameObject StatsPanel;

    public GameObject Menu;

    public GameObject Missions;
    public GameObject MissionContainer;
    public Text MissionText;
    public GameObject NewTechStonePanel;
    public Animator NewTechStonePanelAnim;
    public Text NewTechstonePanelText;

    public Animator Animator;
    // Start is called before the first frame update
    void Start()
    {
        // Only the first instance to run Start is registered. Later copies keep their own
        // references but are never reached through instance.
        if (instance == null)
        {
            instance = this;
        }
    }


    public void AddMission()
    {
        DialogMan.instance.AddMission();
    }

    public void AvoidMission()
    {
        DialogMan.instance.AvoidMission();
    }

    public void Dar()
    {
        DialogMan.instance.Dar();
    }

    public void NoDar()
    {
        DialogMan.instance.NoDar();
    }
}
