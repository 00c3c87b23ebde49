/*
 * Runs villager dialog and a chain of five missions on UI objects taken from the
 * ObjectsForDialogMan component on the object named Canvas(Clone). ShowDialog chooses the text
 * from mission state: thanks for a finished mission, a reminder or refusal while one is active, or
 * the caller's own lines, which Update pages through on each Y release. The public AddMission,
 * AvoidMission, Dar and NoDar act on the mission last passed to ShowDialog; Dar checks
 * requirements through ComprobarQueMision and grants a one-time reward once all five are done. The
 * mission text arrays and both bool arrays share the same index, 0 to 4.
 */
using UnityEngine;
using UnityEngine.UI;


public class DialogMan : MonoBehaviour
{

    //Dialog text
    public Text dialogText;

    //name text 
    public Text nameText;

    //dialog box 
    public GameObject dialogBox;

    //name box
    public GameObject nameBox;

    //parte donde inicializamos texto y objeto
    public GameObject TextObject;

    //Texto que mostrará(Presiona la letra a o presiona el control para uqe muestre información)
    public Text TextObjectText;

    //botones para avances de misiones 
    public GameObject MissionButtons;

    //Otros botones
    public GameObject MissionFinishButtons;

    //barra superior 
    public GameObject QuickAccessBar;

    //Misión activa, las misiones activas pueden ser concretadas o no 
    public bool IsMissionActive;

    //Estadisitcas 
    public GameObject StatsPanel;

    //object Menu
    public GameObject Menu;

    //object Missions
    public GameObject Missions;

    /// <summary>
    /// Panel opened by AddMission together with Menu and Missions.
    /// </summary>
    public GameObject MissionContainer;

    /// <summary>
    /// Gets the accepted mission's description from AddMission and "-Sin mision" once
    /// ComprobarQueMision completes it.
    /// </summary>
    public Text MissionText;

    //Object que empieza de estar apagado y muestra una imagen momentana Para cuando se gana la tech stone 
    public GameObject NewTechStonePanel;

    //Animaciones de la imagen que aparecerá para cuando se revele la tecstone
    public Animator NewTechStonePanelAnim;

    //Texto de la imagen de anuncio de obtención de tech stone 
    public Text NewTechstonePanelText;


    //lineas de dialogo
    public string[] dialogLines;

    //mision actual
    public int misionIdentifier;

    //linea actual de texto

    public int currentLine;

    //Solo una vez se puede conseguir la tech stone 
    private bool onlyonetime = true;

    //detectar misiones completadas
    public bool[] misionescompletadas = new bool[5];

    /// <summary>
    /// Marks the mission that has been accepted but not yet delivered; AddMission only sets an
    /// entry while no mission is active, and ComprobarQueMision clears it on completion.
    /// </summary>
    public bool[] misionesactivas = new bool[5];

    //textos de misiones
    public string[] misiones = new string[] { "Conseguir 50 de madera y 20 piedra", "Conseguir 10 de hierrium",
    "Conseguir 1 de tlaloctita", "Encontrar la isla de obsidiana.", "Conseguir el Vinil musical de iceland" };

    /// <summary>
    /// Reminder a character says while its own mission is the accepted one, shown by ShowDialog
    /// beside the finish buttons.
    /// </summary>
    public string[] misionhacer = new string[] { "¿Ya conseguiste mis 50 de madera y mis 20 de piedra?", "¿Ya conseguiste mis 10 de hierrium?",
    "¿Te doy un tip? Puedes encontrar tlacoctita en meteor. ¡ES MUY PELIGROSO!. ¿Ya la conseguiste?", "¿Ya encontraste la isla de obsidiana?",
    "Como sueño poder escuchar ese vinilo... Ya lo encontraste?" };

    /// <summary>
    /// Thanks said by a character whose mission is done, by ShowDialog on later talks and by Dar at
    /// delivery.
    /// </summary>
    public string[] misioncomplete = new string[] { "Gracias, por fin podre restaurar mi casa!", "Justo lo que me hacia falta para " +
    "terminar de hacer mi cazuela, hoy si cenaremos sabroson", "No solo eres mi heroe, eres un aventurero de verdad! muchas gracias por la tlaloctita, ahora es" +
    " mi nueva runa para invocacion", "¿Que dices?, ¿Que la isla de obsidiana tenia conejos volvanicos??, eres el mejor Aventurero, " +
    "te lo agradezco", "Este vinilo si que suena genial... Te lo agradecere por el resto de mi vida" };


    //instancia
    public static DialogMan instance;

    //no hacer nada si es el primero
    private bool justStarted;

    //animator para transiciones

    public Animator Animator;

    //Cosas que se las come el menu 
    public bool blockchatonmenu;

    /// <summary>
    /// Seconds the tech stone panel has been visible; Update hides the panel once this passes 3.65
    /// and sets it back to zero.
    /// </summary>
    private float timer;

    private bool timerReached;


    //Variables que ayudan a las escenas 
    public bool isLoading;

    /// <summary>
    /// Claims the static instance if none is set, copies the UI references from Canvas(Clone), and
    /// puts the UI in its idle state: bar and stats shown, mission buttons and hint hidden, the
    /// animator's "booleano" false.
    /// </summary>
    private void Start()
    {
        // si no hay ninguna instancia, esta se vuelve la instancia actual
        if (instance == null)
        {
            instance = this;
        }

        // If no Canvas(Clone) exists or it lacks the component, the first access throws and the
        // empty catch ends setup there, leaving the remaining fields as assigned in the inspector.
        try
        {
            // Cargar escenario y obtener los siguientes paremetros 
            dialogText = GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().dialogText;
            nameText = GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().nameText;
            dialogBox = GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().dialogBox;
            nameBox = GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().nameBox;
            TextObject = GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().TextObject;
            TextObjectText = GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().TextObjectText;

            MissionButtons = GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().MissionButtons;
            MissionFinishButtons = GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().MissionFinishButtons;

            QuickAccessBar = GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().QuickAccessBar;

            StatsPanel = GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().StatsPanel;

            Menu = GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().Menu;

            Missions = GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().Missions;
            MissionContainer = GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().MissionContainer;
            MissionText = GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().MissionText;

            NewTechStonePanel = GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().NewTechStonePanel;
            NewTechStonePanelAnim = GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().NewTechStonePanelAnim;
            NewTechstonePanelText = GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().NewTechstonePanelText;

            Animator = GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().Animator;

            // Shown only when the reference is set, so a canvas without a bar or stats panel skips
            // this step.
            if (GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().QuickAccessBar)
            {
                GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().QuickAccessBar.SetActive(true);
            }

            if (GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().StatsPanel)
            {
                GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().StatsPanel.SetActive(true);
            }

            //Botones desactivados
            GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().MissionButtons.SetActive(false);
            GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().MissionFinishButtons.SetActive(false);

            // The same animator flag ShowDialog sets true when it shows the dialog box.
            GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().Animator.SetBool("booleano", false);

            //texto desactivado 
            GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().TextObject.SetActive(false);
        }
        catch { }
    }
    /// <summary>
    /// Each frame refreshes the UI references, times the tech stone panel and pages the open
    /// conversation.
    /// </summary>
    void Update()
    {
        // Refreshing every frame keeps the fields pointing at whichever Canvas(Clone) exists now;
        // an exception stops the refresh, leaving the fields after it with their previous values.
        try
        {

            dialogText = GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().dialogText;
            nameText = GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().nameText;
            dialogBox = GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().dialogBox;
            nameBox = GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().nameBox;
            TextObject = GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().TextObject;
            TextObjectText = GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().TextObjectText;


            MissionButtons = GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().MissionButtons;
            MissionFinishButtons = GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().MissionFinishButtons;
            QuickAccessBar = GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().QuickAccessBar;

            StatsPanel = GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().StatsPanel;

            Menu = GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().Menu;

            Missions = GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().Missions;
            MissionContainer = GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().MissionContainer;

            MissionText = GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().MissionText;

            NewTechStonePanel = GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().NewTechStonePanel;

            NewTechStonePanelAnim = GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().NewTechStonePanelAnim;

            NewTechstonePanelText = GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().NewTechstonePanelText;

            Animator = GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().Animator;
        }
        catch { }

        // Nothing below, including the dialog paging, runs until a tech stone panel reference
        // exists.
        if (NewTechStonePanel)
        {
            if (NewTechStonePanel.activeSelf)
            {
                if (!timerReached)
                {
                    // At 60 frames per second each frame adds about 0.0167, so the panel closes
                    // after about 220 frames.
                    timer += Time.deltaTime;
                }

                if (!timerReached && timer > 3.65f)
                {
                    // Hides the panel through the canvas component and restarts the count for its
                    // next showing.
                    GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().NewTechStonePanel.SetActive(false);
                    timer = 0;
                    timerReached = false;
                }
            }

            // Paging applies only to a plain conversation: box open, no mission active and the
            // current mission not finished, so the thanks and reminder texts are never paged; the
            // bar and stats are hidden every frame while this holds.
            if (GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().dialogBox.activeInHierarchy && !IsMissionActive && !misionescompletadas[misionIdentifier])
            {
                GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().QuickAccessBar.SetActive(false);
                GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().StatsPanel.SetActive(false);
                // Advances on the release of the Y input, not its press.
                if (InputManager.YButtonRelease())
                {
                    //Todo esto es para pasar las cosas 
                    if (!justStarted)
                    {
                        // With lines "-Aldeano", "Hola", "Adios": ShowDialog leaves currentLine at
                        // 1 showing "Hola"; the first release only clears justStarted, the next
                        // moves to 2 and shows "Adios", and the one after reaches 3, closes the
                        // box and resets to 0.
                        currentLine++;
                        if (currentLine >= dialogLines.Length)
                        {
                            // Closing also hides the mission buttons a "--" name line may have
                            // shown, and brings back the bar and stats.
                            GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().MissionButtons.SetActive(false);
                            GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().dialogBox.SetActive(false);
                            GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().QuickAccessBar.SetActive(true);
                            GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().StatsPanel.SetActive(true);
                            currentLine = 0;
                        }
                        else
                        {
                            // CheckIfName runs first so a name line sets the speaker and is
                            // stepped over instead of being shown as text.
                            CheckIfName();
                            GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().dialogText.text = dialogLines[currentLine];

                        }

                    }
                    else
                    {
                        // Swallows the first release after ShowDialog so it cannot move past the
                        // first line shown.
                        justStarted = false;
                    }
                }
            }

        }
    }

    /// <summary>
    /// Called by DialogAct with a character's lines, whether it shows a name box, and its mission
    /// index, which must be 0 to 4 because it indexes the five-element mission arrays.
    /// </summary>
    public void ShowDialog(string[] newLines, bool isPerson, int mision)
    {
        // Stored before the menu check, so the index changes even when nothing opens; Update,
        // AddMission, ComprobarQueMision and Dar all act on it.
        misionIdentifier = mision; //Guardar cual en mision en el array identifier y añadirlo a una tabla booleana para desactivar a los npcs

        // Nothing opens while the game menu is open or AddMission's lock is set.
        if (!GameManager.instance.gameMenuOpen && !blockchatonmenu)
        {

            // A finished mission always gets its thanks, whatever else is active.
            if (misionescompletadas[misionIdentifier])
            {
                GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().QuickAccessBar.SetActive(false);
                GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().StatsPanel.SetActive(false);
                GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().dialogBox.SetActive(true);
                GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().Animator.SetBool("booleano", true);
                // The chained assignment writes the same text to the canvas label and to the
                // cached dialogText field.
                GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().dialogText.text = dialogText.text = misioncomplete[misionIdentifier];

            }

            else if (IsMissionActive)
            {
                // While any mission is active the offer and finish buttons are closed first,
                // before choosing the text.
                GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().QuickAccessBar.SetActive(false);
                GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().StatsPanel.SetActive(false);
                GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().MissionButtons.SetActive(false);
                GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().MissionFinishButtons.SetActive(false);
                GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().dialogBox.SetActive(true);
                GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().Animator.SetBool("booleano", true);

                // Only the character whose mission was accepted offers the finish buttons; any
                // other gets a refusal with no buttons.
                if (misionesactivas[misionIdentifier])
                {
                    GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().dialogText.text = dialogText.text = misionhacer[misionIdentifier];
                    GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().MissionFinishButtons.SetActive(true);

                }
                else
                {
                    GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().dialogText.text = "Veo que alguien ya te habia otorgado una mision,"
                    + " terminala para que puedas hacer la mia";
                }
            }

            else
            {
                // With no mission active the character's own lines start from the top, and
                // justStarted makes Update ignore the next release.
                dialogLines = newLines;
                currentLine = 0;
                CheckIfName();
                GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().dialogText.text = dialogLines[currentLine];
                GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().dialogBox.SetActive(true);
                justStarted = true;
                GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().Animator.SetBool("booleano", true);
                // The name box is shown only for speakers passed as persons.
                GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().nameBox.SetActive(isPerson);

            }
        }
    }

    /// <summary>
    /// Treats a line starting with "-" as a speaker name: the dashes are removed, the name goes to
    /// the name label and currentLine moves past it so callers show the following line; a "--"
    /// prefix also shows the mission offer buttons, e.g. "--Aldeano" names Aldeano and offers the
    /// mission.
    /// </summary>
    public void CheckIfName()
    {
        if (dialogLines[currentLine].StartsWith("-"))
        {

            // Tested before the single dash because "--" also starts with "-".
            if (dialogLines[currentLine].StartsWith("--"))
            {
                GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().nameText.text = dialogLines[currentLine].Replace("--", "");
                GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().MissionButtons.SetActive(true);
                currentLine++;
            }
            else
            {
                // Replace strips every dash in the line, not only the prefix, so "-Ana-Luz" shows
                // as "AnaLuz".
                GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().nameText.text = dialogLines[currentLine].Replace("-", "");
                currentLine++;
            }
        }
    }

    /// <summary>
    /// Accepts the mission in misionIdentifier only when none is active: marks it, closes the
    /// dialog, opens the menu's mission panel with its description and sets the lock that keeps
    /// ShowDialog shut.
    /// </summary>
    public void AddMission()
    {
        if (!IsMissionActive)
        {
            misionesactivas[misionIdentifier] = true;
            blockchatonmenu = true;
            GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().dialogBox.SetActive(false);
            GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().QuickAccessBar.SetActive(true);
            GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().StatsPanel.SetActive(true);
            GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().Menu.SetActive(true);
            GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().Missions.SetActive(true);
            GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().MissionContainer.SetActive(true);
            GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().MissionText.text = misiones[misionIdentifier];
            IsMissionActive = true;
        }
    }
    /// <summary>
    /// Closes the dialog box without changing any mission state, so the offer can be made again.
    /// </summary>
    public void AvoidMission()
    {
        GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().dialogBox.SetActive(false);
    }
    /// <summary>
    /// Checks and, if met, consumes the current mission's requirement, then clears the active
    /// flags, marks it done and resets the mission label; returns false when the requirement is
    /// unmet or the index is not 0 to 4.
    /// </summary>
    public bool ComprobarQueMision()
    {
        switch (misionIdentifier)
        {
            case 0:
                // Both checks must pass before anything is removed, so a player with 60 wood and
                // 10 stone loses nothing.
                if (verificarItems("Madera", 50) && verificarItems("Piedra", 20))
                {
                    GameManager.instance.DeleteItem("Madera", 50);
                    GameManager.instance.DeleteItem("Piedra", 20);
                    misionesactivas[misionIdentifier] = false;
                    misionescompletadas[misionIdentifier] = true;
                    GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().MissionText.text = "-Sin mision";
                    IsMissionActive = false;
                    return true;
                }
                return false;
            case 1:
                if (verificarItems("Hierrium", 10))
                {
                    GameManager.instance.DeleteItem("Hierrium", 10);
                    misionesactivas[misionIdentifier] = false;
                    misionescompletadas[misionIdentifier] = true;
                    GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().MissionText.text = "-Sin mision";
                    IsMissionActive = false;
                    return true;
                }
                return false;
            case 2:
                if (verificarItems("Tlaloctita", 1))
                {
                    GameManager.instance.DeleteItem("Tlaloctita", 1);
                    misionesactivas[misionIdentifier] = false;
                    misionescompletadas[misionIdentifier] = true;
                    GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().MissionText.text = "-Sin mision";
                    IsMissionActive = false;
                    return true;
                }
                return false;
            case 3:

                // Needs no items: met once the scene named ObsidianIsland is marked discovered in
                // ScenesStatus.
                foreach (Escena escena in GameManager.instance.GetComponent<ScenesStatus>().escenas)
                {
                    if (escena.name.Equals("ObsidianIsland"))
                    {
                        if (escena.discovered)
                        {
                            misionesactivas[misionIdentifier] = false;
                            misionescompletadas[misionIdentifier] = true;
                            GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().MissionText.text = "-Sin mision";
                            IsMissionActive = false;
                            return true;
                        }
                    }
                }
                return false;
            case 4:
                if (verificarItems("Vinilo", 1))
                {
                    GameManager.instance.DeleteItem("Vinilo", 1);
                    misionesactivas[misionIdentifier] = false;
                    misionescompletadas[misionIdentifier] = true;
                    GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().MissionText.text = "-Sin mision";
                    IsMissionActive = false;
                    return true;
                }
                return false;
        }
        return false;

    }

    /// <summary>
    /// Scans GameManager's parallel lists itemsHeld and numberOfItems, returning true at the first
    /// slot whose name matches and whose count reaches numeroItems; with items "Madera", "Piedra"
    /// and counts 60, 10, asking for 20 "Piedra" returns false.
    /// </summary>
    public bool verificarItems(string nombreitem, int numeroItems)
    {
        //Verificar si el inventario contiene un item con cierta cantidad
        int size = GameManager.instance.itemsHeld.Count;
        for (int i = 0; i < size; i++)
        {
            string item = GameManager.instance.itemsHeld[i];
            if (nombreitem.Equals(item))
            {
                if (GameManager.instance.numberOfItems[i] >= numeroItems)
                {
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// On success shows the thanks, gives 100 XP and hides the finish buttons; on failure shows a
    /// not-yet message and also hides them, so the player must talk again to retry.
    /// </summary>
    public void Dar()
    {

        if (ComprobarQueMision())
        {
            GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().dialogText.text = dialogText.text = misioncomplete[misionIdentifier];

            CharacterStats.instance.AddXp(100);

            GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().MissionFinishButtons.SetActive(false);

            // When this delivery completes the fifth mission the tech stone panel appears, later
            // hidden by Update's timer; onlyonetime keeps this instance from granting the
            // Powerstone and 1000 XP twice.
            if (misionescompletadas[0] && misionescompletadas[1] && misionescompletadas[2] && misionescompletadas[3] && misionescompletadas[4] && onlyonetime)
            {
                GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().NewTechStonePanel.SetActive(true);
                GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().NewTechstonePanelText.text = "Nueva Tech Stone";

                GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().NewTechStonePanelAnim.SetTrigger("ActivarImagen");

                GameManager.instance.AddItem("Powerstone", 1);

                CharacterStats.instance.AddXp(1000);

                onlyonetime = false;
            }

        }
        else
        {
            GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().dialogText.text = "Lo siento aun no cumples los requisitos de la mision";
            GameObject.Find("Canvas(Clone)").GetComponent<ObjectsForDialogMan>().MissionFinishButtons.SetActive(false);
        }
    }
    /// <summary>
    /// Same as AvoidMission.
    /// </summary>
    public void NoDar()
    {
        AvoidMission();
    }
}
