/*
 * Drives a step-by-step tutorial. An index into a table of dialog strings moves forward on a left
 * click, or, at chosen indices, only when Update sees a gameplay condition met: trees felled, menu
 * windows opened, items crafted or used up, a boat placed, a building finished, an animal tamed.
 * Next moves the index and shows the matching text on the panel taken from
 * TutorialDialogController, and the missions flags keep each condition from firing twice.
 * RemoveWalls opens the next area at set steps. The Tormenta on the GameManager stays disabled
 * until the building step, and the storm-end event completes the step that waits for the storm.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Tilemaps;

public class tutorialScript : MonoBehaviour
{
    #region public variables
    Canvas panelCanvas;
    Image panelImage;
    Text panelText;
    /// <summary>
    /// The value set in the inspector is replaced in Start by FindObjectOfType, which only finds
    /// active objects, so the clock must be active when the scene starts.
    /// </summary>
    public StormClock stormClock;
    public GameObject talables;
    public GameObject picables;
    /// <summary>
    /// Consumed three cells at a time by RemoveWalls, so the list must be ordered gate by gate.
    /// Five calls in Update need fifteen entries.
    /// </summary>
    public List<Vector3Int> removableWalls;
    public Tilemap wallsTilemap;
    /// <summary>
    /// Only checked at index 32; a destroyed looper is handled by the catch there.
    /// </summary>
    public Looper_1 looper1;
    #endregion

    #region private variables
    /// <summary>
    /// Dialog text by index. Indices 1 to 71 are filled and index 0 stays null, which matches index
    /// starting at 0 before the first Next.
    /// </summary>
    private string[] scripts;
    /// <summary>
    /// Current dialog step. It is raised by Next, by the auto-advance at 9 and 35, and lowered by
    /// HideUnhidePanel.
    /// </summary>
    private int index;
    /// <summary>
    /// Per-step completion flags. Slots 0 to 25 belong to ordinary steps. Slots 99 and 100 are
    /// extra flags that let index 33 and the first phase of index 32 run once, which is why the
    /// array has 101 entries.
    /// </summary>
    public bool[] missions;
    #endregion

    #region awake & start & update

    private void Awake()
    {
        // tormentaFinalizada is how the tutorial learns a storm has ended. Tormenta.restartStorm
        // invokes this event.
        ThormentEvents.StormEvent.AddListener(tormentaFinalizada);
    }
    private void OnDestroy()
    {
        // The event is static, so without removing the listener it would keep calling into this
        // destroyed component.
        ThormentEvents.StormEvent.RemoveListener(tormentaFinalizada);
    }
    private void Start()
    {
        // A finished tutorial is recorded at index 68 with this same key and value, so later runs
        // go to the menu.
        if (PlayerPrefs.GetString("tutorial").Equals("completado"))
        {
            SceneManager.LoadScene("MenuScene");
        }
        // Sets a static flag, so it holds for other scripts that read it.
        DayNightCycle.isDay = true;

        //se setean los scripts que se utilizaran a lo largo del tutorial
        missions = new bool[101];
        // Length 100 with index 0 unused. Calling Next after 71 reaches null entries.
        scripts =new string[100];
        scripts[1] = "Este eres tu, un androide que acaba de despertar de una profunda siesta que duro mas de 100 siglos.";
        scripts[2] = "Puedes moverte utilizando las teclas de desplazamiento, o bien, con las teclas W, A, S y D. Tambien puedes dar una pirueta con SPACE.";
        scripts[3] = "En la parte inferior central de la pantalla podras encontrar el menu de acceso rapido, en el cual se encuentran los items que puedes utilizar.";
        scripts[4] = "Al inicio del juego comenzaras con las herramientas esenciales: un Hacha, un Pico, una Aspiradora de Energia (Hoover) y un Extractor de ADN.";
        scripts[5] = "Puedes seleccionar cualquiera de los items equipados en la barra de acceso rapido por medio del teclado numerico, o bien, dando un click en el item.";
        scripts[6] = "El hacha te sirve para talar arboles y recolectar madera. Para poder talar un arbol, tienes que estar al lado de el, tener el hacha seleccionada y presionar el click izquierdo";
		scripts[7] = "Selecciona el hacha y tala los arboles en el mapa manteniendo presionado el click izquierdo";
        scripts[8] = "Enhorabuena! Has aprendido a talar arboles. Cada arbol te ha proporcionado Madera y Fiberflex, estos te serviran para poder fabricar muchos otros items.";
		scripts[9] = "Camina hacia la zona siguiente";
		scripts[10] = "El pico te sirve para picar hielo, arena, pasto y lo mas importante, minerales.";
		scripts[11] = "Selecciona el pico y destruye todos los objetos de la escena presionando el click izquierdo.";
        scripts[12] = "Enhorabuena! Has picado todos los objetos, ahora cuentas con mas items en tu inventario.";
        scripts[13] = "Tambien ganaste experiencia. Picar y talar te otorgan experiencia, la cual puedes utilizar para adquirir habilidades.";
        scripts[14] = "En el circulo ubicado en la parte inferior izquierda de la pantalla puedes observar tu nivel actual de experiencia y tu energia.";
		scripts[15] = "Si tu energia se agota, te desactivaras y apareceras en el lugar donde apareciste por primer vez.";
        scripts[16] = "Puedes recargarte energia consumiendo Baterias, Celulas de Energia y Compuestos Electroorganicos.";
        scripts[17] = "Para poder ver todos los items de tu inventario, accede al menu del juego presionando la tecla 'I' y despues presiona el boton 'Items'";
		scripts[18] = "Aqui puedes ver todos los items que tienes. Puedes cambiarlos de posicion o llevarlos al menu de acceso rapido arrastrandolos con el mouse.";
        scripts[19] = "Selecciona el boton de Habilidades que se encuentra en el menu";
		scripts[20] = "Aqui puedes desbloquear habilidades que te permitiran desplazarte mas rapido, obtener mas minerales, etc. ";
        scripts[21] = "Selecciona el boton de Misiones que se encuentra en el menu";
		scripts[22] = "Durante todo el juego tendras que completar misiones que te ayudaran a avanzar en el juego, en esta seccion podras revisarlas";
        scripts[23] = "Selecciona el boton de Crafting que se encuentra en el menu";
		scripts[24] = "En el menu de crafting puedes fabricar una gran cantidad de items y adquirir mejoras para tus herramientas.";
        scripts[25] = "Vamos a fabricar un consumible, selecciona el boton 'Consumibles' y da click en el martillo al item 'Compuesto Electro Organico'";
        scripts[26] = "Enhorabuena! Acabas de fabricar un Compuesto Electro Organico!";
        scripts[27] = "Cierra el menu presionando la tecla I";
        scripts[28] = "En thorment existen androides renegados llamados Loopers, los cuales evitaran a toda costa que destruyas a la tormenta.";
        scripts[29] = "Para poder evitar a los loopers, tienes que absorberlos por medio de la Aspiradora de Energia (Hoover)";
        scripts[30] = "Selecciona el Hoover y manten presionado el click izquierdo";
        scripts[31] = "Como puedes ver, ha salido una carga de energia del jugador. Con el mouse puedes controlar la direccion de esta carga. El objetivo es hacerla llegar hacia los looper ";
        scripts[32] = "Avanza a la zona siguiente y absorbe al looper utilizando el Hoover, presionando el click izquierdo y apuntando hacia el Looper.";
        scripts[33] = "Enhorabuena! Has absorbido al looper. Consume tu Compuesto Electro Organico para recuperar tu energia perdida, seleccionandola y presionando 'Q'.";
        scripts[34] = "Encontraras muchos loopers como este a lo largo de tu travesia, algunos mas fuertes o con habilidades diferentes. Siempre tendras que desactivarlos con el Hoover";
        //navegar
        scripts[35] = "Avanza a la zona siguiente.";
        scripts[36] = "Oh no! No puedes pasar por el agua. La unica manera de poder pasar por el agua es navegando con un bote";
        scripts[37] = "Recoge los items al final de la zona, accede al menu de crafting, selecciona el boton 'Herramientas' y fabrica un bote";
        scripts[38] = "Ahora tienes el bote en tu inventario, arrastralo a tu menu de acceso rapido, seleccionalo y presiona el click izquierdo mientras estes cerca del agua.";
        scripts[39] = "Acercate al bote y subete a el presionando la tecla Q";
        scripts[40] = "Enhorabuena! Ahora navega derecho hasta el otro extremo, pero ten cuidado, que en el agua hay Sharkwers que si te disparan te invertiran tus controles. Para bajarte del bote presiona Q";
        //construccion
        scripts[41] = "Para protegerte de la tormenta tienes que estar dentro de una estructura, de lo contrario la tormenta te quitara toda tu energia.";
        scripts[42] = "Presiona la tecla M para habilitar el modo construccion";
        scripts[43] = "Como puedes observar han ocurrido algunos cambios.";
        scripts[44] = "Se te han agregado a tu inventario los items necesarios para que puedas construir una estructura";
        scripts[45] = "Estos items los puedes conseguir fabricandolos en el menu de crafting.";
        scripts[46] = "Ahora controlas la camara, el mapa se ha pintado de verde y rojo y tu menu de acceso rapido ha cambiado.";
        scripts[47] = "Las zonas pintadas en verde indican los espacios en los que puedes construir, y las zonas pintadas en rojo indican los que no.";
        scripts[48] = "Una estructura se compone de pisos, paredes, techos y una puerta.";
        scripts[49] = "Coloca todos los pisos que tienes en tu inventario en el cuadrado VERDE";
        scripts[50] = "Muy bien!, Ahora coloca todas las paredes en las orillas del piso";
        scripts[51] = "Muy bien!, Ahora coloca una puerta por encima de la pared.";
        scripts[52] = "Y por ultimo, coloca todos los techos que tienes en tu inventario por encima del piso y de las paredes.";
        scripts[53] = "Excelente, has construido una casa que te protegera para la tormenta.";
        scripts[54] = "En la parte superior de la pantalla se muestra la cantidad de puntos RE necesarios para que una estructura sobreviva.";
        scripts[55] = "Y en la parte superior de tu estructura puedes ver los puntos RE que tiene esa estructura.";
        scripts[56] = "Si tu estructura no cuenta con los puntos necesarios, ni tu estructura ni tu se salvaran de la tormenta.";
        scripts[57] = "Presiona M para cerrar el Modo Construccion.";
        scripts[58] = "En el reloj ubicado en la parte inferior derecha de la pantalla puedes observar el tiempo restante para que ocurra la tormenta.";
        scripts[59] = "Cuidado! La tormenta llegara en 15 segundos, quedate dentro de tu casa y no salgas hasta que haya pasado la tormenta.";
        scripts[60] = "Felicidades! Has aprendido a construir y a evitar la tormenta.";
        //animals
        scripts[61] = "Avanza a la zona siguiente y recoge los items del cofre";
        scripts[62] = "Durante todo el juego encontraras animales, los cuales puedes domesticar para poder montarlos o hacer uso de habilidades especiales.";
        scripts[63] = "Para poder domesticar un animal tienes que recolectar el ADN del animal por medio del Extractor de ADN.";
        scripts[64] = "Posteriormente tienes que fabricar en el Menu de Crafting el Enlace Neuronal que corresponda al animal que quieras domesticar.";
        scripts[65] = "Y por ultimo le colocas al animal el enlace neuronal.";
        scripts[66] = "Selecciona el Extractor de ADN y extrae el ADN del Caballo presionando el click izquierdo mientras estes al lado de el.";
        scripts[67] = "Accede al Menu de Crafting, selecciona el boton 'Enlaces' y fabrica un enlace neuronal para Hest.";
        scripts[68] = "Colocale el enlace neuronal al Hest presionando la tecla E mientras estes al lado de el.";
        scripts[69] = "Enhorabuena! Has domando a un Hest, Ahora puedes montarlo presionando el click izquierdo mientras estas al lado de el.";
        scripts[70] = "De la misma manera puedes domar otros animales que te ayudaran a conseguir las Tech Stones que necesitaras para enfrentar a la tormenta.";
        scripts[71] = "Enhorabuena, Has concluido el tutorial! Mucha suerte en tu aventura.";


        // Shown again when the dialog reaches index 3 in the click branch.
        QuickAccessInv.instance.gameObject.SetActive(false);
        // Fifteen seconds matches the warning text at index 59. The countdown does not run yet,
        // because the component is disabled just below until index 57 enables it.
        GameManager.instance.gameObject.GetComponent<Tormenta>().totalTime = 15;
        stormClock = FindObjectOfType<StormClock>();
        stormClock.gameObject.SetActive(false);
        GameManager.instance.gameObject.GetComponent<Tormenta>().enabled = false;

        //se obtienen las referencias del panel de dialogo
        panelCanvas = TutorialDialogController.instance.panelCanvas;
        panelImage = TutorialDialogController.instance.panelImage;
        panelText = TutorialDialogController.instance.panelText;
        // The dialog canvas must be active for the first click's text to be seen. HideUnhidePanel
        // toggles it later.
        panelCanvas.gameObject.SetActive(true);

    }

    private void Update()
    {
        // Past x = 341 the tutorial ends. The GameManager object, which carries Tormenta, is
        // destroyed before the menu loads, and the return keeps the rest of Update from using it.
        if (PlayerController.instance.transform.position.x > 341)
        {
            Destroy(GameManager.instance.gameObject);
            SceneManager.LoadScene("MenuScene");
            return;
        }
        // Each branch waits on one condition at one index. Indices without a branch fall through
        // to the final else, which advances on a click, so gameplay steps cannot be skipped by
        // clicking.
        if (index == 7 && !missions[0])
        {
            if (TalarMission())
            {
                Next();
            }
        }
        else if (index == 11 && !missions[1])
        {
            if (PicarMission())
            {
                Next();
            }
        }
        else if (index == 17 && !missions[2])
        {
            //esconder panel
            BajarPanel(true);
            // windows[0] to windows[3] are checked at indices 17, 19, 21 and 23 in that order.
            // Opening the right window is what advances each step.
            if (GameMenu.instance.windows[0].activeInHierarchy)
            {
                missions[2] = true;
                Next();
            }
        }
        else if (index == 19 && !missions[3])
        {
            if (GameMenu.instance.windows[1].activeInHierarchy)
            {
                missions[3] = true;
                Next();
            }
        }
        else if (index == 21 && !missions[4])
        {
            if (GameMenu.instance.windows[2].activeInHierarchy)
            {
                missions[4] = true;
                Next();
            }
        }
        else if (index == 23 && !missions[5])
        {
            if (GameMenu.instance.windows[3].activeInHierarchy)
            {
                missions[5] = true;

                //desaparecer panel
                BajarPanel(true);
                Next();
            }
        }
        else if (index == 25 && !missions[6])
        {
            // itemsHeld is matched by item name, so the step completes once the crafted item
            // appears.
            if (GameManager.instance.itemsHeld.Contains("Compuesto Electro Organico"))
            {
                missions[6] = true;
                Next();
            }
        }
        else if (index == 27 && !missions[7])
        {
            // Advances once the whole game menu is closed, then calls BajarPanel(false), the
            // reverse of index 17.
            if (!GameMenu.instance.theMenu.gameObject.activeInHierarchy)
            {
                //mostrar panel
                BajarPanel(false);
                missions[7] = true;
                Next();
            }
        }
        else if (index == 30 && !missions[8])
        {
            if (PlayerController.instance.action.Equals(Actions.PlayerAction.atacar))
            {
                missions[8] = true;
                Next();
            }
        }
        else if (index == 32 && !missions[100])
        {
            // Index 32 runs in two phases. The first frame opens the walls and sets slot 100;
            // later frames fall to the next branch and wait for the looper.
            RemoveWalls();
            missions[100] = true;
        }
        else if (index == 32 && !missions[9])
        {
            // A destroyed looper makes the gameObject access throw. The catch advances anyway, and
            // moving to index 33 keeps this branch from running again even though slot 9 stays
            // false.
            try
            {
                if (!looper1.gameObject.activeInHierarchy)
                {
                    Next();
                    missions[9] = true;
                }
            }
            catch
            {
                Next();
            }
           
        }
        else if (index == 33 && !missions[99])
        {
            // Completes when the name is gone from itemsHeld, meaning the player used the crafted
            // consumable.
            if (!GameManager.instance.itemsHeld.Contains("Compuesto Electro Organico"))
            {
                Next();
                missions[99] = true;
            }
        }
        else if (index == 37 && !missions[10])
        {
            //ocultar panel
            BajarPanel(true);
            if (GameManager.instance.itemsHeld.Contains("Bote"))
            {
                missions[10] = true;
                Next();
            }
        }
        else if (index == 38 && !missions[11])
        {
            //mostrar panel
            BajarPanel(false);
            // Any active BoatScript in the scene counts as the boat having been placed.
            if (FindObjectOfType<BoatScript>())
            {
                missions[11] = true;
                Next();
            }
        }
        else if (index == 39 && !missions[12])
        {
            // The step waits for the player's action state to become DISACTIVE.
            if (PlayerController.instance.action.Equals(Actions.PlayerAction.DISACTIVE))
            {
                missions[12] = true;
                Next();
            }
        }
        else if (index == 40 && !missions[13])
        {
            //darle recompensa por llegar
            if(PlayerController.instance.transform.position.x>254 && !PlayerController.instance.action.Equals(Actions.PlayerAction.DISACTIVE))
            {
                //se le da recompensa al player
                GameManager.instance.AddItem("Piso de Madera", 36);
                GameManager.instance.AddItem("Pared de Madera", 20);
                GameManager.instance.AddItem("Puerta de Madera", 1);
                GameManager.instance.AddItem("Techo de Madera", 36);
                missions[13] = true;
                Next();
            }
        }
        else if (index == 42 && !missions[14])
        {
            if (BuildingModeScript.instance.buildingMode)
            {
                missions[14] = true;
                Next();
            }
        }
        else if (index == 49 && !missions[15])
        {
            // Indices 49 to 52 each finish once every unit of one building item has left
            // itemsHeld, so a single leftover piece blocks the step.
            if (!GameManager.instance.itemsHeld.Contains("Piso de Madera"))
            {
                missions[15] = true;
                Next();
            }
        }
        else if (index == 50 && !missions[16])
        {
            if (!GameManager.instance.itemsHeld.Contains("Pared de Madera"))
            {
                missions[16] = true;
                Next();
            }
        }
        else if (index == 51 && !missions[17])
        {
            if (!GameManager.instance.itemsHeld.Contains("Puerta de Madera"))
            {
                missions[17] = true;
                Next();
            }
        }
        else if (index == 52 && !missions[18])
        {
            if (!GameManager.instance.itemsHeld.Contains("Techo de Madera"))
            {
                missions[18] = true;
                Next();
            }
        }
        else if (index == 57 && !missions[19])
        {
            //mostrar panel
            BajarPanel(false);
            // Leaving building mode starts the storm countdown left at 15 seconds in Start. The
            // clock and Tormenta are enabled together so the shown time matches the running timer.
            if (!BuildingModeScript.instance.buildingMode)
            {
                //se activa el reloj
                stormClock.gameObject.SetActive(true);
                GameManager.instance.gameObject.GetComponent<Tormenta>().enabled = true;
                missions[19] = true;
                Next();
            }
        }
        else if (index ==59 && !missions[20])
        {
            //cuando se descativa la tormenta y no ha terminado el dialogo
        }
        else if (index==61 && !missions[21])
        {
            // Same two-phase pattern as index 32. The walls open once (slot 21), then the step
            // waits for x > 300.
            RemoveWalls();
            missions[21] = true;
        }
        else if (index == 61 && !missions[22])
        {
            if (PlayerController.instance.transform.position.x>300)
            {
                missions[22] = true;
                Next();
            }
        }
        else if (index == 66 && !missions[23])
        {
            if (GameManager.instance.itemsHeld.Contains("ADN Hest"))
            {
                missions[23] = true;
                Next();
            }
        }
        else if (index == 67 && !missions[24])
        {
            if (GameManager.instance.itemsHeld.Contains("Enlace Neuronal Hest"))
            {
                missions[24] = true;
                Next();
            }
        }
        else if (index == 68 && !missions[25])
        {
            // Any animal in the list counts as tamed. The storm timer is pushed to 3600 seconds,
            // since Tormenta counts down by Time.deltaTime, and the PlayerPrefs key is saved so
            // Start sends later runs to the menu.
            if(Animals.instance.animals.Count > 0)
            {
                RemoveWalls();
                missions[25] = true;
                GameManager.instance.gameObject.GetComponent<Tormenta>().totalTime = 3600;
                Next();
                PlayerPrefs.SetString("tutorial", "completado");
            }
        }
        else
        {
            // "Walk to the next area" steps advance by themselves. index rises without Next, so
            // the panel keeps its current text until the next Next call.
            if(index==9 || index == 35)
            {
                index++;
                RemoveWalls();
                return;
            }
            // Called every frame while index is 54, on top of the click handling below.
            if(index == 54)
            {
                //ocultar panel
                BajarPanel(true);
            }

            //avanza el dialogo al presionar el click izquierdo
            if (Input.GetMouseButtonDown(0))
            {
                // bajar starts true, so the first click in the tutorial also calls
                // BajarPanel(true). After that the flag stays false.
                if (bajar)
                {
                    BajarPanel(true);
                    bajar = false;
                }
                Next();
                // Index 3 is where the quick-access menu text begins, so the bar is revealed at
                // that moment.
                if(index==3)
                {
                    BajarPanel(false);
                    QuickAccessInv.instance.gameObject.SetActive(true);
                }
            }
        }
    }
    #endregion

    #region other functions
    //cuando lo que puede dañar al playert se activa, la tormenta termina y debe avanzar al siguiente checkpoint
    private void tormentaFinalizada()
    {
        // The index-59 branch in Update is empty and comes before the click branch, so clicks
        // cannot pass this step. Only a storm-end event with the player active does. Setting
        // stormActive false stops Tormenta from calling storm again when its timer reaches zero.
        if (index == 59 && !missions[20] && PlayerController.instance.gameObject.activeInHierarchy)
        {
            missions[20] = true;
            GameManager.instance.gameObject.GetComponent<Tormenta>().stormActive = false;
            Next();
        }
    }

    //baja y sube el panel de scripts
    void BajarPanel(bool option)
    {
        // Both animator bools are always set as opposites, so the animator never sees both true.
        // Calling it every frame, as some Update branches do, just sets the same values again.
        panelCanvas.GetComponent<Animator>().SetBool("bajar", option);
        panelCanvas.GetComponent<Animator>().SetBool("subir", !option);
    }

    //elimina las primeras 3 paredes en la lista de paredes
    void RemoveWalls()
    {
        // Clears the first three cells of removableWalls from the tilemap, then drops them so the
        // next call opens the next gate. It throws if fewer than three entries remain.
        for (int i = 0; i < 3; i++)
        {
            this.wallsTilemap.SetTile(removableWalls[i], null);
        }
        removableWalls.RemoveRange(0, 3);
    }

    //empieza en el script 0, se pasa a 1, y va cambiando de script hasta que se acaban
    public void Next()
    {
        // Increments before reading, so from index 0 the first call shows scripts[1]. There is no
        // upper bound check against the 100-entry array.
        this.index++;
        panelText.text = scripts[index];
    }
    //se verifica que todos los arboles 'talables' sean talados por el player
    bool TalarMission()
    {
        // Done when every child of talables is gone, so felled trees must be removed from under
        // that parent.
        if (talables.transform.childCount == 0)
        {
            this.missions[0] = true;
            return true;
        }
        return false;
    }
    //se verifica que todas las piedras sean picadas por el player
    bool PicarMission()
    {
        // Same rule as TalarMission, using the children of picables and slot 1.
        if (picables.transform.childCount == 0)
        {
            this.missions[1] = true;
            return true;
        }
        return false;
    }
    //se agregan herramientas 
    void AddTools()
    {
        // Gives one of each starting tool by item name. The names must match the GameManager item
        // entries exactly, including case.
        GameManager.instance.AddItem("hacha lv1",1);
        GameManager.instance.AddItem("Pico LV1",1);
        GameManager.instance.AddItem("Hoover LV1",1);
        GameManager.instance.AddItem("Extractor de ADN Vacio",1);
    }

    //esconde y muestra el panel de scripts
    public void HideUnhidePanel()
    {
        // Lowering index means the next Next call shows the current entry again instead of
        // skipping one.
        index--;
        panelCanvas.gameObject.SetActive(!panelCanvas.gameObject.activeInHierarchy);
    }
    #endregion

    #region private variables
    /// <summary>
    /// Read and cleared only in the click branch of Update.
    /// </summary>
    private bool bajar = true;
    #endregion
}
