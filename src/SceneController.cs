/*
 * Sets up an area scene when it loads, using state held on the persistent GameManager and other
 * singletons. Awake turns the storm and day-night components back on and subscribes to the storm
 * and scene-leave events. Start then rebuilds this scene's saved structures, antennas, mission
 * text, chests and quantum stone. It then either restarts the enemy generator or spawns the looper
 * counts saved for the scene. SaveLoopers stores the loopers present when the scene is left in
 * ScenesStatus, and InstanciarEnemigos reads them back on the next visit. Last, the scene name is
 * shown for five seconds and first-visit experience is granted.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using UnityEngine.Tilemaps;
using NaughtyAttributes;

public class SceneController : MonoBehaviour
{
    [HideInInspector]
    public string scene;

    [BoxGroup("Configuracion")]
    [Range(0, 1500)]
    public int puntosRE;


    private GameObject text;
    private GameObject line;

    private void Awake()
    {
        GameManager.instance.darkness = false;
        GameManager.instance.gameObject.GetComponent<Tormenta>().enabled = true;
        GameManager.instance.gameObject.GetComponent<DayNightCycle>().enabled = true;

        // The name is cached here so that Start and the event handlers all key their ScenesStatus
        // lookups on the same string.
        scene = SceneManager.GetActiveScene().name;
        // Listeners stay registered on the shared events for this object's lifetime (OnDestroy
        // removes them); a storm while the area is open restarts it immediately instead of waiting
        // for the next visit.
        ThormentEvents.StormEvent.AddListener(Restart);

        // The loopers counted when sceneLeave fires are exactly what InstanciarEnemigos passes to
        // the generator on the next visit to this scene.
        ThormentEvents.sceneLeave.AddListener(SaveLoopers);
    }

    private void Start()
    {

        UpdateConstructionTile();
        UpdateAntenas();

        UpdateMisiones();

        UpdateCofres();
        UpdateAbilities();

        // The quantum stone is handled only when its recorded scene is this one. It is loaded if
        // it was already instantiated, and otherwise created on the tilemap of the object tagged
        // "Wrasp".
        if (GameManager.instance.GetComponent<QuantumStoneStatus>().scene.Equals(scene))
        {
            if (GameManager.instance.GetComponent<QuantumStoneStatus>().instancied)
            {
                GameManager.instance.GetComponent<QuantumStoneStatus>().LoadQuantumStone();

            }
            else
            {
                GameManager.instance.GetComponent<QuantumStoneStatus>().InstancieateQuantumStone(GameObject.FindGameObjectWithTag("Wrasp").GetComponent<Tilemap>());
            }
        }

        // The restart flag is raised for every area by the storm event in ScenesStatus. Restart
        // clears it for this scene, so later visits fall back to the saved looper counts. The two
        // branches are exclusive, so a restarted scene does not also spawn the saved loopers.
        if (GameManager.instance.GetComponent<ScenesStatus>().DoIRestart(this.scene))
        {
            Restart();
        }
        else {
            InstanciarEnemigos();
        }

        Initial();
    }

    private void OnDestroy()
    {
        ThormentEvents.StormEvent.RemoveListener(Restart);
        ThormentEvents.sceneLeave.RemoveListener(SaveLoopers);
    }

    private void UpdateAbilities()
    {

    }

    void UpdateAntenas()
    {
        foreach (var antena in AntenaTeleport.instance.antenas)
        {
            if (antena.escena.Equals(SceneManager.GetActiveScene().name))
            {
                AntenaTeleport.instance.InstantiateAntena(antena);
            }
        }

    }

    void UpdateCofres()
        {
            foreach (var item in ChestsStatus.instance.chests)
            {
                if (item.scene.Equals(SceneManager.GetActiveScene().name))
                {
                    ChestsStatus.instance.InstanciateChest(item);
                }
            }

        }

    void UpdateMisiones()
    {

            // Every active mission writes the same text field, so with several active the highest
            // index wins. Nothing is written while IsMissionActive is false.
            for (int i = 0; i < DialogMan.instance.misionesactivas.Length; i++)
            {
                if (DialogMan.instance.misionesactivas[i] && DialogMan.instance.IsMissionActive)
                {
                    ObjectsForDialogMan.instance.MissionText.text = DialogMan.instance.misiones[i];

                   


                }
            }
        }

        void UpdateConstructionTile()
    {
        // Only structures in this scene are rebuilt. The destroyed check that follows walks every
        // structure, whatever its scene.
        foreach(var item in BuildingsStatus.instance.estructuras)
        {
            if (item.IsInTheScene(scene))
            {
                LoadAtoms(item.atoms);
            }
        }
        DeleteStructuresDestroyedByStorm();
    }

    void DeleteStructuresDestroyedByStorm()
    {
        // The loop runs over a copy of the list, so it is unaffected if QuitarTiles changes
        // BuildingsStatus.instance.estructuras.
        foreach (var item in new List<Estructura>(BuildingsStatus.instance.estructuras))
        {
            if (item.GetDestruir())
            {
                item.QuitarTiles();
            }
        }
    }

    /// <summary>
    /// Each atom is first recorded in BuildingModeScript.atoms and then placed according to its
    /// type. An atom matching none of the four types is recorded but never placed.
    /// </summary>
    public void LoadAtoms(List<AtomStructure> atomStructures)
    {
        foreach (var item in atomStructures)
        {
            BuildingModeScript.instance.atoms.Add(item);
            if (item.GetType() == AtomStructure.TypeOfAtom.floor)
            {
                LoadFloor(item);
            }

            if (item.GetType() == AtomStructure.TypeOfAtom.wall)
            {
                LoadWall(item);
            }

            if (item.GetType() == AtomStructure.TypeOfAtom.roof)
            {
                LoadRoof(item);
            }

            if (item.GetType() == AtomStructure.TypeOfAtom.door)
            {
                LoadDoor(item);
            }

        }

    }

    private void LoadFloor(AtomStructure item)
    {
        BuildingModeScript.instance.AddFloorOrRoofOrDoors(item.GetLocation(), "floor", item.GetTileName(),false);

    }

    private void LoadWall(AtomStructure item)
    {
        BuildingModeScript.instance.AddWall(item.GetLocation(), item.GetTileName(),false);

    }

    private void LoadRoof(AtomStructure item)
    {
        BuildingModeScript.instance.AddFloorOrRoofOrDoors(item.GetLocation(), "roof", item.GetTileName(),false);

    }

    private void LoadDoor(AtomStructure item)
    {
        BuildingModeScript.instance.AddFloorOrRoofOrDoors(item.GetLocation(), "door", item.GetTileName(),false);

    }

    /// <summary>
    /// The restart flag is cleared before the generator is looked up, so it stays cleared even when
    /// no object tagged EnemyGeneratorManager exists. The resulting exception is swallowed by the
    /// empty catch.
    /// </summary>
    void Restart() {
        try
        {
            GameManager.instance.GetComponent<ScenesStatus>().AlreadyRestared(scene);

            EnemyGeneratorManager genMan = GameObject.FindGameObjectWithTag("EnemyGeneratorManager").GetComponent<EnemyGeneratorManager>();

            if (genMan)
            {
                genMan.Restart();
            }
        }
        catch { }

    }

    /// <summary>
    /// GetLoopers returns null for a scene name not listed in ScenesStatus, and that null is passed
    /// to Generar unchanged. Only NullReferenceException is caught, for example when no object is
    /// tagged EnemyGeneratorManager.
    /// </summary>
    void InstanciarEnemigos()
    {
        try{
            GameObject.FindGameObjectWithTag("EnemyGeneratorManager").GetComponent<EnemyGeneratorManager>().Generar(GameManager.instance.GetComponent<ScenesStatus>().GetLoopers(this.scene));
        }
        catch (NullReferenceException){ }
    }

    void Initial() {
        InstantiateText();
        GiveExp();

    }

    /// <summary>
    /// The prefab's text is set before each Instantiate so the copy carries it, which leaves the
    /// prefab itself holding the underline. For "Iceland" (7 characters) the underline is 13
    /// underscores. It is placed at x = Screen.width - 220 + 1, since 7/4 is integer division, and
    /// y = Screen.height/2 - 14.
    /// </summary>
    void InstantiateText() {
        GameManager.instance.textPrefab.GetComponent<Text>().text = scene;
        text = Instantiate(GameManager.instance.textPrefab,new Vector2(Screen.width-220,Screen.height/2),Quaternion.identity, GameObject.FindGameObjectWithTag("canvas").transform);
        String guion = "";
        for (int i = 0; i < scene.Length+6; i++)
        {
            guion += "_";
        }
            GameManager.instance.textPrefab.GetComponent<Text>().text = guion;

        line = Instantiate(GameManager.instance.textPrefab, new Vector2(Screen.width - 220+scene.Length/4, Screen.height / 2-(21- scene.Length)), Quaternion.identity, GameObject.FindGameObjectWithTag("canvas").transform);
        StartCoroutine(destroyText());
    }

    /// <summary>
    /// The first visit to an area gives 500 XP, but CrazyJungle gives only 50. A scene already
    /// marked discovered gives nothing.
    /// </summary>
    void GiveExp() {
        foreach (var item in GameManager.instance.GetComponent<ScenesStatus>().escenas)
        {
            if(item.name.Equals(scene))
                {
                if (!item.discovered && !item.name.Equals("CrazyJungle"))
                {
                    item.discovered = true;
                    CharacterStats.instance.AddXp(500);
                }
                else if(!item.discovered&& item.name.Equals("CrazyJungle"))
                {
                    item.discovered = true;
                    CharacterStats.instance.AddXp(50);
                }

            }

        }

    }

    /// <summary>
    /// Every object tagged "Looper" is counted by its Looper type, and the three totals are saved
    /// under this scene's name.
    /// </summary>
    void SaveLoopers() {
        int type1 = 0;
        int type2 = 0;
        int type3 = 0;
        foreach (var item in GameObject.FindGameObjectsWithTag("Looper"))
        {
            if(item.GetComponent<Looper>().type == Looper.LooperType.looper1)
            {
                type1++;
            }
            if (item.GetComponent<Looper>().type == Looper.LooperType.looper2)
            {
                type2++;
            }

            if (item.GetComponent<Looper>().type == Looper.LooperType.looper3)
            {
                type3++;
            }
        }

        LoopersControl loopersControl = new LoopersControl(type1, type2, type3);
        GameManager.instance.GetComponent<ScenesStatus>().SaveLoopers(scene, loopersControl);
    }
    /// <summary>
    /// After five seconds both the name label and its underline are destroyed.
    /// </summary>
    IEnumerator destroyText() {
        yield return new WaitForSeconds(5);
        Destroy(text);
        Destroy(line);
    }
}
