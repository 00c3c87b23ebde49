using UnityEngine;
using UnityEngine.SceneManagement;
using NaughtyAttributes;

/// <summary>
/// Scene door: on enter it records where the player stood relative to it and loads openScene; on
/// Start, the door whose entryNumber matches the stored one places the player at the same relative
/// spot.
/// </summary>
public class SceneTransition : MonoBehaviour
{
    public GameObject zone;
    [HideInInspector]
    public Vector3 Area;
    [BoxGroup("Configuracion del area")]
    public Color areaColor;
    [HideInInspector]
    public Vector3 center;
    string areaTransitionName;

    string sceneOn;

    [BoxGroup("Configuracion")]
    [Label("Numero de esta entrada")]
    public int entryNumber; // Numero de esta entrada, para que otras puedan saber a donde llegar al ser cargada

    [BoxGroup("Escena")]
    public string openScene;
    [BoxGroup("Escena")]
    [Label("Numero de entrada a abrir")]
    public int entryNumberToOpen; // Numero de a donde te lleva el trigger

    BoxCollider2D collider2D;
    /// <summary>
    /// Static so every door in the scene shares it; only the first door touched starts a load, and
    /// Start resets it on each new scene.
    /// </summary>
    static bool alreadyLoading;
    bool alreadyTriggered = false;
    /// <summary>
    /// Static so only one matching door per loaded scene places the player; cleared again when a
    /// door is entered.
    /// </summary>
    static bool found;

    float cont = 0;

    void Awake()
    {
        sceneOn = SceneManager.GetActiveScene().name;
        areaTransitionName = sceneOn + "-" + openScene;
    }

    // Start is called before the first frame update
    void Start()
    {
        alreadyLoading = false;
        alreadyTriggered = false;
        collider2D = GetComponent<BoxCollider2D>();
        collider2D.size = GetComponent<RectTransform>().sizeDelta;

        // Runs only on the door matching the entry number set by the previous scene's LoadScene
        // call.
        if (GameManager.instance.GetComponent<TransitionManager>().entryNumber == entryNumber && !found)
        {
            float fx = 0; //offsetx
            float fy = 0; //offsety
            
            // With no zone the door's own rect is the landing area; otherwise the zone's rect and
            // position are used, so the offset scales to a differently sized arrival area.
            if (!zone)
            {
                fx = GameManager.instance.GetComponent<TransitionManager>().offset.x;
                fy = GameManager.instance.GetComponent<TransitionManager>().offset.y;

                // Offset is stored as a percent of the width and height, so 25 on a 4 unit wide
                // door gives 25 * 4 / 100 = 1 unit.
                fx = fx * GetComponent<RectTransform>().sizeDelta.x;
                fx = fx / 100;
                fy = fy * GetComponent<RectTransform>().sizeDelta.y;
                fy = fy / 100;

                PlayerController.instance.transform.position = new Vector3(transform.position.x + fx, transform.position.y + fy, 0);
                Debug.Log("Transicionn no encontro Zone");
            }
            else
            {
                fx = GameManager.instance.GetComponent<TransitionManager>().offset.x;
                fy = GameManager.instance.GetComponent<TransitionManager>().offset.y;

                fx = fx * zone.GetComponent<RectTransform>().sizeDelta.x;
                fx = fx / 100;
                fy = fy * zone.GetComponent<RectTransform>().sizeDelta.y;
                fy = fy / 100;

                PlayerController.instance.transform.position = new Vector3(zone.transform.position.x + fx, zone.transform.position.y + fy, 0);
            }

            found = true;
            // When the boat made the crossing, the player is left inactive and the boat is moved
            // onto the arrival point.
            if (GameManager.instance.GetComponent<TransitionManager>().tag.Equals("Boat"))
            {
                PlayerController.instance.action = Actions.PlayerAction.DISACTIVE;
                GameObject.FindGameObjectWithTag("Boat").GetComponent<Transform>().position = PlayerController.instance.transform.position;
            } 
        }        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    // Cuando el jugador interactua con el trigger
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player" || collision.tag == "Boat")
        {
            // Que no se llame de nuevo cuando el trigger ya llamo la transicion
            if(alreadyTriggered == false)
            {
                // Que ya se haya Triggereado una vez
                alreadyTriggered = true;
                // Loockear si hay animales que llamar a llevarse en la siguiente escena
                try
                {
                    // A null reference here is swallowed so a scene with no animal data still
                    // changes scene.
                    lookForPet();
                }
                catch (System.NullReferenceException)
                {
                    Debug.Log("No Animals Objets in scene");
                }
                
                // Guardar la posicion del offset del target
                Vector2 offset = new Vector2(PlayerController.instance.transform.position.x - GetComponent<RectTransform>().position.x, PlayerController.instance.transform.position.y - GetComponent<RectTransform>().position.y);
                // Stored as a percent of this door's size, e.g. 1 unit right of centre on a 4 unit
                // door gives 25; a zero size width or height makes this divide by zero.
                GameManager.instance.GetComponent<TransitionManager>().offset.x = offset.x * 100 / GetComponent<RectTransform>().sizeDelta.x;
                GameManager.instance.GetComponent<TransitionManager>().offset.y = offset.y * 100 / GetComponent<RectTransform>().sizeDelta.y;

                // Pasa la tag del target que activo la transicion
                GameManager.instance.GetComponent<TransitionManager>().tag = collision.tag;

                // Lets a door in the next scene claim the arrival.
                found = false;

                // Si es el barco, guardar algunos datos especiales
                if (collision.tag == "Boat")
                {
                    // The boat survives the load so Start in the next scene can move it.
                    DontDestroyOnLoad(GameObject.FindGameObjectWithTag("Boat"));
                    OpenSeaTransition transition;
                    TryGetComponent<OpenSeaTransition>(out transition);
                    // Sea data is copied only when an active OpenSeaTransition sits on this same
                    // object.
                    if (transition && transition.active)
                    {
                        GameManager.instance.GetComponent<TransitionManager>().side = transition.side;
                        GameManager.instance.GetComponent<TransitionManager>().lastScene = sceneOn;
                        GameManager.instance.GetComponent<TransitionManager>().lastNumberEntrie = entryNumber;
                        GameManager.instance.GetComponent<TransitionManager>().entryRotation = GetComponent<RectTransform>().rotation;
                        GameManager.instance.GetComponent<TransitionManager>().sceneToOpen = transition.openScene;
                        GameManager.instance.GetComponent<TransitionManager>().entranceToOpen = transition.entranceNumber;
                    }
                }
                
                // Cambiar la escena (el delay con las animaciones es en LodingScene.cs
                LoadScene();
            }            
        }
    }

    /// <summary>
    /// Only resets cont; entering again does nothing because alreadyTriggered stays set.
    /// </summary>
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Player" || collision.tag == "Boat")
        {
            cont = 0;
        }
    }

    void LoadScene()
    {
        if (!alreadyLoading)
        {
            alreadyLoading = true;
            ThormentEvents.sceneLeave.Invoke();
            // Destination info is written just after the load is requested; this relies on
            // LoadLevel delaying the actual load, as the comment above says.
            GameObject.FindGameObjectWithTag("canvas").GetComponent<LoadingScene>().LoadLevel(openScene, 2);
            GameManager.instance.GetComponent<TransitionManager>().areaTransitionName = areaTransitionName;
            GameManager.instance.GetComponent<TransitionManager>().entryNumber = entryNumberToOpen;
            GameManager.instance.VaciarSlotsQA();
            GameManager.instance.ShowItemsInQA();
            GameManager.instance.ShowItemsInMenu();
        }
    }

    // Loockear si hay mascotas con el player, si si, las activa para que viajen entre zonas
    void lookForPet()
    {
        // Si pancho entra a la mina, solo se puede llevar a los animales que estan bajo tierra
        if (SceneManager.GetActiveScene().name.Contains("_Mina") || openScene.Contains("_Mina") )
        {
            // Mine trips carry tamed pets that follow the player through the scene's own data;
            // other trips sit every follower and stop it following.
            for (int i = 0; i < Animals.instance.actualScene.animalsData.Count; i++)
            {        
                if (Animals.instance.actualScene.animalsData[i].targetPlayer && Animals.instance.actualScene.animalsData[i].tamed)                                       
                {                    
                    Animals.instance.actualScene.sceneChange(openScene, Animals.instance.actualScene.animalPosition[i], Animals.instance.actualScene.animalsData[i]);
                }
            }
        }
        else
        {
            for (int i = 0; i < Animals.instance.animals.Count; i++)
            {
                // Desactiva al pet
                if (Animals.instance.animals[i].targetPlayer)
                {
                    Animals.instance.animals[i].animalSit();
                }

                // Deja de perseguir a pancho
                Animals.instance.animals[i].targetPlayer = false;
            }
        }
    }

    private void OnDrawGizmos()
    {
        DrawBox();
    }

    void DrawBox()
    {
        // Runs in the editor too, so the cube always matches the current rect size.
        CalcularCentro();

        Area.x = GetComponent<RectTransform>().sizeDelta.x;
        Area.y = GetComponent<RectTransform>().sizeDelta.y ;

        
        Gizmos.matrix = transform.localToWorldMatrix;
        Gizmos.color = areaColor;
        Gizmos.DrawCube(Vector3.zero, Area);
    }

    public void CalcularCentro()
    {
        center.x = transform.position.x;
        center.y = transform.position.y;
        center.z = transform.position.z;

        // Area dentro del trigger sin duplicar espacios
        Area.x = GetComponent<RectTransform>().sizeDelta.x;
        Area.y = GetComponent<RectTransform>().sizeDelta.y;
    }
}
