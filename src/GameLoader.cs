/*
 * Sets up each scene's shared objects: for each singleton still null it instantiates a prefab or
 * takes a component from this object, otherwise the existing one is kept. A GameManager carried
 * over from an earlier scene is rebound to this scene's quick-access buttons and redrawn instead
 * of being created. The camera is then made to follow the player, and the player is moved to the
 * start zone only when the TransitionManager's areaTransitionName is "none".
 */
using System;
using UnityEngine;

public class GameLoader : MonoBehaviour
{
    public GameObject player_UI;
    public GameObject player;
    public GameObject camera;
    public GameObject gameManager;
    public InitialPlayerZone initialPlayerZone;

    public InstructionsScript instructionsScript;

    private void Awake()
    {
        if (PlayerController.instance == null)
        {
            PlayerController.instance = Instantiate(player).GetComponent<PlayerController>();
        }
        if (XpBarController.instance == null)
        {
            XpBarController.instance = GetComponent<XpBarController>();
        }
        if (AbilitiesSystem.instance == null)
        {
            AbilitiesSystem.instance = GetComponent<AbilitiesSystem>();
        }
        if (HealthBarController.instance == null)
        {
            HealthBarController.instance = Instantiate(player_UI).GetComponent<HealthBarController>();
            
        }
        if (InstructionsScript.instance == null)
        {
            // Read from the UI in the scene, not from the prefab asset.
            InstructionsScript.instance = HealthBarController.instance.GetComponentInChildren<InstructionsScript>();
        }
        if (CameraScritp.instance == null)
        {
            CameraScritp cameraScript = Instantiate(camera).GetComponent<CameraScritp>();
            CameraScritp.instance = cameraScript;
            // The new camera keeps its x and y, but its z is set to 0.
            cameraScript.transform.position = new Vector3(cameraScript.transform.position.x, cameraScript.transform.position.y, 0);
        }
        if (GameManager.instance == null)
        {
            // A newly created manager is marked to survive scene loads here; GameManager.Start
            // marks it again.
            DontDestroyOnLoad(GameManager.instance = Instantiate(gameManager).GetComponent<GameManager>());
        }
        else
        {

            GameManager.instance.LoadSceneMode();
            GameManager.instance.ShowItemsInQA();
        }
        // Both components are enabled on every scene load, whether the manager was just created or
        // carried over.
        GameManager.instance.gameObject.GetComponent<Tormenta>().enabled=true;
        GameManager.instance.gameObject.GetComponent<DayNightCycle>().enabled = true;
        CameraScritp.instance.virtual_Camera.Follow = PlayerController.instance.transform;

        PlacePlayer(GameManager.instance.GetComponent<TransitionManager>().areaTransitionName.Equals("none"));

    }

    void PlacePlayer(bool placeAtZone = true)
    {
        if(placeAtZone){
        // Any exception from the zone, such as an unassigned initialPlayerZone, is swallowed and
        // the player keeps its current position.
        try{
            initialPlayerZone.CalcularCentro();
            PlayerController.instance.transform.position = initialPlayerZone.center;
        }
        catch{
            
        }
        }
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
