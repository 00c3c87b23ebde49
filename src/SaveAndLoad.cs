/*
 * Saves the game's progress to one binary file plus PlayerPrefs, and reads it back. SaveData fills
 * a DatosAGuardar from the singletons, serializes it to a file under persistentDataPath, and
 * stores player stats, position and clock values in PlayerPrefs. LoadData deserializes the file
 * through DatosBinder, pushes most of the data into components on its own GameObject, keeps the
 * result in datos and loads the saved scene with the load flag set. Player, QA and ability data
 * are applied later by listeners on ThormentEvents. LoadAbilities clears the flag, so the player
 * and QA listeners act only if their events come first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine.Tilemaps;

/// <summary>
/// A mineral cell stored as its coordinates plus the name of its tile. LoadMina finds the Tile
/// again by that name in MinasStatus.tilesReferences.
/// </summary>
[Serializable]
public class SerializableMinerales : Vector3Structure
{
    private string tileName;

    public string TileName { get => tileName; set => tileName = value; }

    [SerializeField]
    public SerializableMinerales(int x, int y, int z, string tileName)
    {
        this.x = x;
        this.y = y;
        this.z = z;
        this.tileName = tileName;
    }
}
/// <summary>
/// A plain float triple used by every save class here to hold a position inside the binary file.
/// </summary>
[Serializable]
public class Vector3Structure
{
    public float x;
    public float y;
    public float z;
    
    public Vector3Structure()
    { }
}
/// <summary>
/// Both constructors only copy components. The Vector3 one keeps fractional parts, so torch
/// positions are saved exactly as given.
/// </summary>
[Serializable]
public class SerializeVector3Int : Vector3Structure
{
    public SerializeVector3Int(Vector3Int vector3Int)
    {
        this.x = vector3Int.x;
        this.y = vector3Int.y;
        this.z = vector3Int.z;
    }

    public SerializeVector3Int(Vector3 vector3)
    {
        this.x = vector3.x;
        this.y = vector3.y;
        this.z = vector3.z;
    }
}
/// <summary>
/// Expects DialogMan, MinasStatus, BuildingsStatus, BattleStatus, AntenaTeleport, DayNightCycle,
/// Tormenta and Animals on the same GameObject, since LoadData reaches them through
/// this.gameObject.GetComponent.
/// </summary>
public class SaveAndLoad : MonoBehaviour
{
    public static SaveAndLoad instance;
    /// <summary>
    /// LoadData sets this when a save file exists. LoadPlayer and LoadQA act only while it is true,
    /// and LoadAbilities resets it once abilities are restored.
    /// </summary>
    public bool load;
    /// <summary>
    /// The deserialized save, kept after LoadData returns so LoadAbilities can read it when its
    /// event fires later.
    /// </summary>
    DatosAGuardar datos;
    /// <summary>
    /// The stream opened by the last LoadData. SaveData opens a local stream of its own instead.
    /// </summary>
    FileStream files;
    /// <summary>
    /// Listeners are added on every Awake, whether or not a load is pending; each listener checks
    /// load itself.
    /// </summary>
    public void Awake()
    {
        //subscribe to player loaded event
        ThormentEvents.playerLoaded.AddListener(LoadPlayer);
        ThormentEvents.QALoaded.AddListener(LoadQA);
        ThormentEvents.abilitiesSystemLoaded.AddListener(LoadAbilities);
    }

    /// <summary>
    /// Copies every ability flag array back into AbilitiesReference index by index. Each loop runs
    /// to the length of the live array, so the saved arrays, sized 3, 3, 2, 2, 3, 4 and 3 by
    /// SaveAbilities, must be at least that long.
    /// </summary>
    private void LoadAbilities()
    {
        if (load)
        {
            for (int i = 0; i < AbilitiesReference.instance.energyTank.Length; i++)
            {
                AbilitiesReference.instance.energyTank[i] = datos.abilitiesSystem.energyTank[i];
            }
            
            for (int i = 0; i < AbilitiesReference.instance.materials.Length; i++)
            {
                AbilitiesReference.instance.materials[i] = datos.abilitiesSystem.materials[i];
            }
            for (int i = 0; i < AbilitiesReference.instance.microchips.Length; i++)
            {
                AbilitiesReference.instance.microchips[i] = datos.abilitiesSystem.microchips[i];
            }
            for (int i = 0; i < AbilitiesReference.instance.mine.Length; i++)
            {
                AbilitiesReference.instance.mine[i] = datos.abilitiesSystem.mine[i];
            }
            for (int i = 0; i < AbilitiesReference.instance.naturalR.Length; i++)
            {
                AbilitiesReference.instance.naturalR[i] = datos.abilitiesSystem.naturalR[i];
            }
            for (int i = 0; i < AbilitiesReference.instance.overcloking.Length; i++)
            {
                AbilitiesReference.instance.overcloking[i] = datos.abilitiesSystem.overcloking[i];
            }
            for (int i = 0; i < AbilitiesReference.instance.tools.Length; i++)
            {
                AbilitiesReference.instance.tools[i] = datos.abilitiesSystem.tools[i];
            }
            // Clearing load ends the load pass: LoadPlayer and LoadQA do nothing after this until
            // LoadData runs again, so their events must be raised before abilitiesSystemLoaded.
            load = false;
            // abilitiesLoaded is raised only after all seven arrays are copied and load is
            // cleared.
            ThormentEvents.abilitiesLoaded.Invoke();
            files.Close();

        }

    }

    /// <summary>
    /// Rebuilds the QA slots from GameManager's item lists, which LoadData refilled from the save
    /// right after starting the scene load.
    /// </summary>
    private void LoadQA()
    {
        if (load)
        {
            GameManager.instance.VaciarSlotsQA();
            GameManager.instance.ShowItemsInQA();
        }
    }

    private void LoadPlayer()
    {
        if (load)
        {
            // These read the keys SaveData wrote. PlayerPrefs returns 0 for a missing key, so if
            // the keys were never written the player lands at the origin with zeroed stats.
            PlayerController.instance.transform.position = new Vector3(PlayerPrefs.GetFloat("Player_position_x"), PlayerPrefs.GetFloat("Player_position_y"), PlayerPrefs.GetFloat("Player_position_z"));
            CharacterStats.instance.playerVel = PlayerPrefs.GetFloat("Player_vel");
            CharacterStats.instance.bonusVelOvercloking = PlayerPrefs.GetFloat("Player_overclocking");
            CharacterStats.instance.miningLuck = PlayerPrefs.GetFloat("Player_miningluck");
            CharacterStats.instance.naturalRLuck = PlayerPrefs.GetFloat("Player_naturalRLuck");
            CharacterStats.instance.playerLevel = PlayerPrefs.GetInt("Player_playerLevel");
            CharacterStats.instance.currentXp = PlayerPrefs.GetInt("Player_currentXp");
            CharacterStats.instance.xpToNextLevel = PlayerPrefs.GetInt("Player_xpToNextLevel");
            CharacterStats.instance.habilityPoints = PlayerPrefs.GetInt("Player_habilityPoints");
            CharacterStats.instance.currentHP = PlayerPrefs.GetFloat("Player_currentHP");
            CharacterStats.instance.maxHP = PlayerPrefs.GetInt("Player_maxHP");
            CharacterStats.instance.habilityPoints = PlayerPrefs.GetInt("Player_habilityPoints");
        }
    }

    /// <summary>
    /// The save file's name. GetFilePath joins it to persistentDataPath, and both SaveData and
    /// LoadData use it.
    /// </summary>
    private string file = "WarningDoNotOpenOrDelete.thorment";
    /// <summary>
    /// Builds a new DatosAGuardar section by section and writes it with one Serialize call. Only
    /// after that file is closed are the player and clock values mirrored into PlayerPrefs.
    /// </summary>
    public void SaveData()
    {
        Debug.Log(Application.persistentDataPath);

        //Serializamos los datos en binario y se guardan en un archivo
        BinaryFormatter formatter = new BinaryFormatter();
        // File.Create overwrites any earlier save, so the file holds only this call's data.
        FileStream files = File.Create(GetFilePath(file));
        DatosAGuardar datosAGuardar = new DatosAGuardar();

        // LoadData later passes this name to SceneManager.LoadScene.
        datosAGuardar.Escena = SceneManager.GetActiveScene().name;

        SaveMissions(datosAGuardar);
        SaveEstructures(datosAGuardar);

        SaveMinas(datosAGuardar);

        SaveAbilities(datosAGuardar);

        SaveBattles(datosAGuardar);

        SaveItems(datosAGuardar);

        SaveAntenas(datosAGuardar);

        SaveChests(datosAGuardar);

        SaveAnimals(datosAGuardar);

        // Serialize records the type name of each object it writes, and DatosBinder must accept
        // every one of those names when loading.
        formatter.Serialize(files, datosAGuardar);
        files.Close();

        //guardar cosas en PlayerPrefs
        if (PlayerController.instance.playerPosBeforeBoat != Vector3.zero)
        {
            // A non-zero playerPosBeforeBoat is saved instead of the live position. Exactly
            // Vector3.zero counts as unset, so in that case the live position in the else branch
            // is saved.
            PlayerPrefs.SetFloat("Player_position_x", PlayerController.instance.playerPosBeforeBoat.x);
            PlayerPrefs.SetFloat("Player_position_y", PlayerController.instance.playerPosBeforeBoat.y);
            PlayerPrefs.SetFloat("Player_position_z", PlayerController.instance.playerPosBeforeBoat.z);
        }
        else
        {
            PlayerPrefs.SetFloat("Player_position_x", PlayerController.instance.transform.position.x);
            PlayerPrefs.SetFloat("Player_position_y", PlayerController.instance.transform.position.y);
            PlayerPrefs.SetFloat("Player_position_z", PlayerController.instance.transform.position.z);
        }
        PlayerPrefs.SetFloat("Player_vel", CharacterStats.instance.playerVel);
        PlayerPrefs.SetFloat("Player_overclocking", CharacterStats.instance.bonusVelOvercloking);
        PlayerPrefs.SetFloat("Player_miningluck", CharacterStats.instance.miningLuck);
        PlayerPrefs.SetFloat("Player_naturalRLuck", CharacterStats.instance.naturalRLuck);
        PlayerPrefs.SetInt("Player_playerLevel", CharacterStats.instance.playerLevel);
        PlayerPrefs.SetInt("Player_currentXp", CharacterStats.instance.currentXp);
        PlayerPrefs.SetInt("Player_xpToNextLevel", CharacterStats.instance.xpToNextLevel);
        PlayerPrefs.SetInt("Player_habilityPoints", CharacterStats.instance.habilityPoints);
        PlayerPrefs.SetFloat("Player_currentHP", CharacterStats.instance.currentHP);
        PlayerPrefs.SetInt("Player_maxHP", CharacterStats.instance.maxHP);
        PlayerPrefs.SetInt("Player_habilityPoints", CharacterStats.instance.habilityPoints);
        // Clock values go to PlayerPrefs, not to the file. LoadData reads timeCount and Tormenta
        // back before anything else it restores.
        PlayerPrefs.SetFloat("timeCount", GameManager.instance.GetComponent<DayNightCycle>().timeCount);
        PlayerPrefs.SetFloat("Tormenta", GameManager.instance.GetComponent<Tormenta>().totalTime);

    }

    /// <summary>
    /// Stores one entry per chest with its position, scene and contents. LoadData rebuilds only the
    /// x and y of the position.
    /// </summary>
    private void SaveChests(DatosAGuardar datosAGuardar)
    {
        datosAGuardar.cofres = new List<DatosAGuardar.SerializableCofre>();
        foreach (ChestsStatus.ChestData data in ChestsStatus.instance.chests)
        {
            datosAGuardar.cofres.Add(new DatosAGuardar.SerializableCofre(new SerializeVector3Int(data.position), data.scene, data.itemsHeld, data.numberOfItems));
        }
    }

    /// <summary>
    /// Each antenna keeps its name, scene and position. List order is preserved, and LoadData
    /// rebuilds the antennas in the same order.
    /// </summary>
    private void SaveAntenas(DatosAGuardar datosAGuardar)
    {
        datosAGuardar.antenas = new List<DatosAGuardar.SerializableAntena>();
        foreach (AntenaData data in AntenaTeleport.instance.antenas)
        {
            datosAGuardar.antenas.Add(new DatosAGuardar.SerializableAntena(new SerializeVector3Int(data.posicion), data.nombre, data.escena));
        }
    }

    /// <summary>
    /// itemsHeld and numberOfItems are parallel lists, so numberOfItems needs at least as many
    /// entries as itemsHeld. For example, itemsHeld [A, B] with counts [5, 1] gives Items(A, 5)
    /// then Items(B, 1).
    /// </summary>
    private void SaveItems(DatosAGuardar datosAGuardar)
    {
        datosAGuardar.items = new List<DatosAGuardar.Items>();
        for (int i = 0; i < GameManager.instance.itemsHeld.Count; i++)
        {
            datosAGuardar.items.Add(new DatosAGuardar.Items(GameManager.instance.itemsHeld[i], GameManager.instance.numberOfItems[i]));
        }
    }

    /// <summary>
    /// The mission lists are assigned as they are and are written out when SaveData serializes the
    /// save object.
    /// </summary>
    private void SaveMissions(DatosAGuardar datosAGuardar)
    {
        datosAGuardar.isMissionActive = DialogMan.instance.IsMissionActive;
        datosAGuardar.misionesactivas = DialogMan.instance.misionesactivas;
        datosAGuardar.misionescompletadas = DialogMan.instance.misionescompletadas;
    }

    /// <summary>
    /// Copies six flags, an able flag and a completed flag for each of three battles. LoadBattles
    /// writes them back one for one.
    /// </summary>
    private void SaveBattles(DatosAGuardar datosAGuardar)
    {
        datosAGuardar.battles = new DatosAGuardar.Battles();
        datosAGuardar.battles.OnixBattleAble = BattleStatus.instance.OnixBattleAble;
        datosAGuardar.battles.OnixBattleCompleted = BattleStatus.instance.OnixBattleCompleted;
        datosAGuardar.battles.MeotorBattleAble = BattleStatus.instance.MeotorBattleAble;
        datosAGuardar.battles.MeotorBattleCompleted = BattleStatus.instance.MeotorBattleCompleted;
        datosAGuardar.battles.FinalBattleAble = BattleStatus.instance.FinalBattleAble;
        datosAGuardar.battles.FinalBattleCompleted = BattleStatus.instance.FinalBattleCompleted;
    }

    /// <summary>
    /// Flattens each Estructura into its required points, its scene and a list of atoms. Each atom
    /// keeps its tile name, points and location.
    /// </summary>
    private void SaveEstructures(DatosAGuardar datosAGuardar)
    {
        datosAGuardar.Estructuras = new List<DatosAGuardar.SerializableEstructura>();

        foreach (Estructura estructura in BuildingsStatus.instance.estructuras)
        {
            List<DatosAGuardar.SerializableAtomStructure> atoms = new List<DatosAGuardar.SerializableAtomStructure>();
            foreach (AtomStructure atom in estructura.atoms)
            {
                // The cast stores the atom type's numeric value, for example 2, and
                // LoadEstructures casts it back to TypeOfAtom. Renumbering that enum would change
                // the meaning of saves already on disk.
                atoms.Add(new DatosAGuardar.SerializableAtomStructure(atom.GetTileName(), atom.GetPuntosRE(), new SerializeVector3Int(atom.GetLocation()), (int)atom.GetType()));
            }
            datosAGuardar.Estructuras.Add(new DatosAGuardar.SerializableEstructura(estructura.puntosRENecesarios, estructura.getScene(), atoms));
        }
    }

    /// <summary>
    /// Reads AbilitiesSystem.instance into fresh arrays of fixed size: mine 3, naturalR 3,
    /// materials 2, tools 2, microchips 3, overcloking 4, energyTank 3. Each loop runs over the new
    /// array's length, so the live arrays need at least that many entries, and any extra entries
    /// are not saved. On load the values go into AbilitiesReference.instance.
    /// </summary>
    private void SaveAbilities(DatosAGuardar datosAGuardar)
    {
        datosAGuardar.abilitiesSystem.mine = new bool[3];
        for (int i = 0; i < datosAGuardar.abilitiesSystem.mine.Length; i++)
        {
            datosAGuardar.abilitiesSystem.mine[i] = AbilitiesSystem.instance.mine[i];
        }
        datosAGuardar.abilitiesSystem.naturalR = new bool[3];
        for (int i = 0; i < datosAGuardar.abilitiesSystem.naturalR.Length; i++)
        {
            datosAGuardar.abilitiesSystem.naturalR[i] = AbilitiesSystem.instance.naturalR[i];
        }
        datosAGuardar.abilitiesSystem.materials = new bool[2];
        for (int i = 0; i < datosAGuardar.abilitiesSystem.materials.Length; i++)
        {
            datosAGuardar.abilitiesSystem.materials[i] = AbilitiesSystem.instance.materials[i];
        }
        datosAGuardar.abilitiesSystem.tools = new bool[2];
        for (int i = 0; i < datosAGuardar.abilitiesSystem.tools.Length; i++)
        {
            datosAGuardar.abilitiesSystem.tools[i] = AbilitiesSystem.instance.tools[i];
        }
        datosAGuardar.abilitiesSystem.microchips = new bool[3];
        for (int i = 0; i < datosAGuardar.abilitiesSystem.microchips.Length; i++)
        {
            datosAGuardar.abilitiesSystem.microchips[i] = AbilitiesSystem.instance.microchips[i];
        }
        datosAGuardar.abilitiesSystem.overcloking = new bool[4];
        for (int i = 0; i < datosAGuardar.abilitiesSystem.overcloking.Length; i++)
        {
            datosAGuardar.abilitiesSystem.overcloking[i] = AbilitiesSystem.instance.overcloking[i];
        }
        datosAGuardar.abilitiesSystem.energyTank = new bool[3];
        for (int i = 0; i < datosAGuardar.abilitiesSystem.energyTank.Length; i++)
        {
            datosAGuardar.abilitiesSystem.energyTank[i] = AbilitiesSystem.instance.energyTank[i];
        }
    }

    /// <summary>
    /// Each of the seven mines gets a fresh SerializableMina, which SaveMina fills from the
    /// matching MinasStatus entry and hands back.
    /// </summary>
    private void SaveMinas(DatosAGuardar datosAGuardar)
    {
        datosAGuardar.minas = new DatosAGuardar.Minas();
        datosAGuardar.minas.minaIceland = new DatosAGuardar.SerializableMina();
        datosAGuardar.minas.minaCanyon = new DatosAGuardar.SerializableMina();
        datosAGuardar.minas.minaForest = new DatosAGuardar.SerializableMina();
        datosAGuardar.minas.minaJungle = new DatosAGuardar.SerializableMina();
        datosAGuardar.minas.minaMangrove = new DatosAGuardar.SerializableMina();
        datosAGuardar.minas.minaMountains = new DatosAGuardar.SerializableMina();
        datosAGuardar.minas.minaSavannah = new DatosAGuardar.SerializableMina();

        datosAGuardar.minas.minaIceland = SaveMina(MinasStatus.instance.minaIceland.generatedMinerals, MinasStatus.instance.minaIceland.minerales, MinasStatus.instance.minaIceland.torches, datosAGuardar.minas.minaIceland);
        datosAGuardar.minas.minaCanyon = SaveMina(MinasStatus.instance.minaCanyon.generatedMinerals, MinasStatus.instance.minaCanyon.minerales, MinasStatus.instance.minaCanyon.torches, datosAGuardar.minas.minaCanyon);
        datosAGuardar.minas.minaForest = SaveMina(MinasStatus.instance.minaForest.generatedMinerals, MinasStatus.instance.minaForest.minerales, MinasStatus.instance.minaForest.torches, datosAGuardar.minas.minaForest);
        datosAGuardar.minas.minaJungle = SaveMina(MinasStatus.instance.minaJungle.generatedMinerals, MinasStatus.instance.minaJungle.minerales, MinasStatus.instance.minaJungle.torches, datosAGuardar.minas.minaJungle);
        datosAGuardar.minas.minaMangrove = SaveMina(MinasStatus.instance.minaMangrove.generatedMinerals, MinasStatus.instance.minaMangrove.minerales, MinasStatus.instance.minaMangrove.torches, datosAGuardar.minas.minaMangrove);
        datosAGuardar.minas.minaMountains = SaveMina(MinasStatus.instance.minaMountains.generatedMinerals, MinasStatus.instance.minaMountains.minerales, MinasStatus.instance.minaMountains.torches, datosAGuardar.minas.minaMountains);
        datosAGuardar.minas.minaSavannah = SaveMina(MinasStatus.instance.minaSavannah.generatedMinerals, MinasStatus.instance.minaSavannah.minerales, MinasStatus.instance.minaSavannah.torches, datosAGuardar.minas.minaSavannah);

    }

    private void SaveAnimals(DatosAGuardar datosAGuardar)
    {
        // sceneLeave is raised before Animals.instance is read, so whatever its listeners record
        // is included in this copy.
        ThormentEvents.sceneLeave.Invoke();
        datosAGuardar.animals = new List<DatosAGuardar.AnimalsDataStruct>();
        for (int i = 0; i < Animals.instance.animalsGameObject.Count; i++)
        {
            DatosAGuardar.AnimalsDataStruct animalsDataStruct = new DatosAGuardar.AnimalsDataStruct();
            // Each position is copied component by component into a Vector3Structure. The name,
            // data, newAnimal flag and scene go in as they are.
            List<Vector3Structure> animalsPosition = new List<Vector3Structure>();
            for (int j = 0; j < Animals.instance.animalsGameObject[i].animalsPosition.Count; j++)
            {
                Vector3Structure vector3Structure = new Vector3Structure();
                vector3Structure.x = Animals.instance.animalsGameObject[i].animalsPosition[j].x;
                vector3Structure.y = Animals.instance.animalsGameObject[i].animalsPosition[j].y;
                vector3Structure.z = Animals.instance.animalsGameObject[i].animalsPosition[j].z;
                animalsPosition.Add(vector3Structure);
            }
            animalsDataStruct.animalsPosition = animalsPosition;
            animalsDataStruct.animalsName = Animals.instance.animalsGameObject[i].animalsName;
            animalsDataStruct.animalsData = Animals.instance.animalsGameObject[i].animalsData;
            animalsDataStruct.newAnimal = Animals.instance.animalsGameObject[i].newAnimal;
            animalsDataStruct.scene = Animals.instance.animalsGameObject[i].scene;
            datosAGuardar.animals.Add(animalsDataStruct);
        }
    }

    /// <summary>
    /// Fills the given mina in place and returns the same object. Minerals keep their integer cell
    /// and tile name, and torch positions pass through SerializeVector3Int's Vector3 constructor,
    /// which keeps fractions.
    /// </summary>
    private DatosAGuardar.SerializableMina SaveMina(bool generatedMinerals, List<mineralesClass> minerales, List<Vector3> torches, DatosAGuardar.SerializableMina mina)
    {
        mina.generatedMinerales = generatedMinerals;
        mina.minerales = new List<SerializableMinerales>();
        foreach (mineralesClass mine in minerales)
        {
            // The tile's name is the only key LoadMina has to find the tile again. There List.Find
            // takes the first entry with that name, so tiles sharing a name can't be told apart.
            SerializableMinerales serializableMine = new SerializableMinerales(mine.position.x, mine.position.y, mine.position.z, mine.tile.name);
            mina.minerales.Add(serializableMine);
        }
        mina.torches = new List<Vector3Structure>();
        foreach (Vector3 vector3 in torches)
        {
            mina.torches.Add(new SerializeVector3Int(vector3));
        }
        return mina;
    }

    /// <summary>
    /// Only logs when no save exists. Otherwise it reads the whole file, restores clock, missions,
    /// mines, structures, battles, animals, antennas and chests straight into components, starts
    /// loading the saved scene and refills the inventory. Player stats, QA and abilities wait for
    /// their events while load stays true.
    /// </summary>
    public void LoadData()
    {
        if (File.Exists(GetFilePath(file)))
        {
            load = true;
            BinaryFormatter formatter = new BinaryFormatter();
            // DatosBinder checks every type name in the file before an object of that type is
            // built. Any name outside its list makes Deserialize throw SerializationException.
            formatter.Binder = new DatosBinder();
            files = File.Open(GetFilePath(file), FileMode.Open);
            // finally closes the stream whether or not Deserialize throws, but an exception still
            // ends LoadData here.
            try
            {
                datos = (DatosAGuardar)formatter.Deserialize(files);
            }
            finally
            {
                files.Close();
            }

            Debug.Log("Ya existe una partida guardada, deserializando");
            this.gameObject.GetComponent<DayNightCycle>().timeCount = PlayerPrefs.GetFloat("timeCount");
            this.gameObject.GetComponent<Tormenta>().SetTime(PlayerPrefs.GetFloat("Tormenta"));
            // The saved timeCount is also turned into a percentage by GetPorcentage and passed to
            // UpdateTime.
            this.gameObject.GetComponent<DayNightCycle>().UpdateTime(this.gameObject.GetComponent<DayNightCycle>().GetPorcentage(PlayerPrefs.GetFloat("timeCount")));


            this.gameObject.GetComponent<DialogMan>().IsMissionActive = datos.isMissionActive;
            this.gameObject.GetComponent<DialogMan>().misionescompletadas = datos.misionescompletadas;
            this.gameObject.GetComponent<DialogMan>().misionesactivas = datos.misionesactivas;
            this.gameObject.GetComponent<DialogMan>().isLoading = true;

            LoadMinas(datos);

            LoadEstructures(datos);

            LoadBattles(datos);

            LoadAnimals(datos);

            // The antenna list is replaced rather than merged, so only the saved antennas remain.
            this.gameObject.GetComponent<AntenaTeleport>().antenas = new List<AntenaData>();
            foreach (DatosAGuardar.SerializableAntena antenas in datos.antenas)
            {
                AntenaData antenaData = new AntenaData(antenas.nombre, new Vector3(antenas.position.x, antenas.position.y, antenas.position.z), antenas.escena);
                this.gameObject.GetComponent<AntenaTeleport>().antenas.Add(antenaData);
            }

            // Each chest is built from its x, y and scene. Its contents are assigned afterwards,
            // and the saved z is not used.
            ChestsStatus.instance.chests = new List<ChestsStatus.ChestData>();
            foreach (DatosAGuardar.SerializableCofre cofre in datos.cofres)
            {
                ChestsStatus.ChestData chestData = new ChestsStatus.ChestData(new Vector2(cofre.position.x, cofre.position.y), cofre.scene);
                chestData.itemsHeld = cofre.itemsHeld;
                chestData.numberOfItems = cofre.numberOfItems;
                ChestsStatus.instance.chests.Add(chestData);
            }

            // SceneManager.LoadScene completes on a later frame, so the inventory filled below is
            // already in place when the new scene starts.
            SceneManager.LoadScene(datos.Escena);
            // Both lists are cleared and refilled together, so item i stays paired with count i as
            // SaveItems wrote them.
            GameManager.instance.itemsHeld.Clear();
            GameManager.instance.numberOfItems.Clear();
            foreach (DatosAGuardar.Items items in datos.items)
            {
                GameManager.instance.itemsHeld.Add(items.itemName);
                GameManager.instance.numberOfItems.Add(items.numberOfItems);
            }

        }
        else
        {
            Debug.Log("No hay datos guardados");
        }

    }

    /// <summary>
    /// Lets the save file name only DatosAGuardar and the types its fields hold (alone or in a
    /// List); any other type in the file is refused.
    /// </summary>
    class DatosBinder : SerializationBinder
    {
        /// <summary>
        /// The start of a generic List's type name. The element type's full name follows the double
        /// bracket.
        /// </summary>
        const string lista = "System.Collections.Generic.List`1[[";
        /// <summary>
        /// Every type the save may name; any other type is refused.
        /// </summary>
        static readonly List<Type> tipos = new List<Type> { typeof(DatosAGuardar), typeof(DatosAGuardar.Minas), typeof(DatosAGuardar.SerializableMina),
            typeof(DatosAGuardar.SerializableAntena), typeof(DatosAGuardar.SerializableCofre), typeof(DatosAGuardar.SerializableAtomStructure),
            typeof(DatosAGuardar.SerializableEstructura), typeof(DatosAGuardar.Items), typeof(DatosAGuardar.AnimalsDataStruct),
            typeof(DatosAGuardar.AbilitiesSystem), typeof(DatosAGuardar.Battles), typeof(Vector3Structure), typeof(SerializeVector3Int),
            typeof(SerializableMinerales), typeof(AnimalScript), typeof(string), typeof(int) };

        public override Type BindToType(string assemblyName, string typeName)
        {
            // A List's element type is named with its assembly inside the brackets.
            bool esLista = typeName.StartsWith(lista);
            // For a List, the element name is cut at its first comma, which drops the assembly
            // part. For example, "System.Collections.Generic.List`1[[DatosAGuardar+Items, …]]"
            // gives "DatosAGuardar+Items", the FullName of the nested Items class.
            string nombre = esLista ? typeName.Substring(lista.Length).Split(',')[0] : typeName;
            // Matching uses FullName only, so the assemblyName argument plays no part.
            Type tipo = tipos.Find(t => t.FullName == nombre);
            if (tipo == null)
            {
                throw new SerializationException("Tipo no permitido en la partida guardada: " + typeName);
            }
            // A List name comes back as List<T> over the allowed element type, so only lists of
            // listed types can be built.
            return esLista ? typeof(List<>).MakeGenericType(tipo) : tipo;
        }
    }

    /// <summary>
    /// Writes the six battle flags back onto the BattleStatus on this GameObject.
    /// </summary>
    private void LoadBattles(DatosAGuardar datos)
    {
        this.gameObject.GetComponent<BattleStatus>().OnixBattleAble = datos.battles.OnixBattleAble;
        this.gameObject.GetComponent<BattleStatus>().OnixBattleCompleted = datos.battles.OnixBattleCompleted;
        this.gameObject.GetComponent<BattleStatus>().MeotorBattleAble = datos.battles.MeotorBattleAble;
        this.gameObject.GetComponent<BattleStatus>().MeotorBattleCompleted = datos.battles.MeotorBattleCompleted;
        this.gameObject.GetComponent<BattleStatus>().FinalBattleAble = datos.battles.FinalBattleAble;
        this.gameObject.GetComponent<BattleStatus>().FinalBattleCompleted = datos.battles.FinalBattleCompleted;
    }

    /// <summary>
    /// Replaces BuildingsStatus.estructuras with a new list and rebuilds each Estructura with its
    /// atoms in saved order.
    /// </summary>
    private void LoadEstructures(DatosAGuardar datos)
    {
        this.gameObject.GetComponent<BuildingsStatus>().estructuras = new List<Estructura>();
        List<Estructura> estructuras = this.gameObject.GetComponent<BuildingsStatus>().estructuras;
        Estructura estructura;
        Vector3Int location;
        foreach (DatosAGuardar.SerializableEstructura estructuraData in datos.Estructuras)
        {
            estructura = new Estructura(estructuraData.puntosRENecesarios, estructuraData.scene);
            foreach (DatosAGuardar.SerializableAtomStructure atomStructureData in estructuraData.serializableAtoms)
            {
                // The float coordinates are cast back to int. They were whole numbers when saved,
                // so (3.0, -2.0, 0.0) returns as (3, -2, 0).
                location = new Vector3Int((int)atomStructureData.location.x, (int)atomStructureData.location.y, (int)atomStructureData.location.z);
                estructura.atoms.Add(new AtomStructure(atomStructureData.tileName, atomStructureData.puntosRE, location, (AtomStructure.TypeOfAtom)atomStructureData.type));
            }
            estructuras.Add(estructura);

        }
    }

    /// <summary>
    /// Each of the seven mines goes through LoadMina, which changes the existing minaEstructure,
    /// and the result is stored back into the same field.
    /// </summary>
    private void LoadMinas(DatosAGuardar datos)
    {
        this.gameObject.GetComponent<MinasStatus>().minaIceland = LoadMina(this.gameObject.GetComponent<MinasStatus>().minaIceland, datos.minas.minaIceland);
        this.gameObject.GetComponent<MinasStatus>().minaCanyon = LoadMina(this.gameObject.GetComponent<MinasStatus>().minaCanyon, datos.minas.minaCanyon);
        this.gameObject.GetComponent<MinasStatus>().minaForest = LoadMina(this.gameObject.GetComponent<MinasStatus>().minaForest, datos.minas.minaForest);
        this.gameObject.GetComponent<MinasStatus>().minaJungle = LoadMina(this.gameObject.GetComponent<MinasStatus>().minaJungle, datos.minas.minaJungle);
        this.gameObject.GetComponent<MinasStatus>().minaMangrove = LoadMina(this.gameObject.GetComponent<MinasStatus>().minaMangrove, datos.minas.minaMangrove);
        this.gameObject.GetComponent<MinasStatus>().minaMountains = LoadMina(this.gameObject.GetComponent<MinasStatus>().minaMountains, datos.minas.minaMountains);
        this.gameObject.GetComponent<MinasStatus>().minaSavannah = LoadMina(this.gameObject.GetComponent<MinasStatus>().minaSavannah, datos.minas.minaSavannah);
    }

    /// <summary>
    /// Replaces the mineral list with a new one, and adds the saved torch positions to mina.torches
    /// as it stands.
    /// </summary>
    private minaEstructure LoadMina(minaEstructure mina, DatosAGuardar.SerializableMina minaData)
    {
        mina.generatedMinerals = minaData.generatedMinerales;
        mina.minerales = new List<mineralesClass>();
        Tile tile; mineralesClass minerales;
        foreach (SerializableMinerales mineral in minaData.minerales)
        {
            // Every saved tile name must appear in tilesReferences, because only the name is in
            // the file.
            tile = this.gameObject.GetComponent<MinasStatus>().tilesReferences.Find(m => m.name == mineral.TileName).tile; ;
            minerales = new mineralesClass(new Vector3Int((int)mineral.x, (int)mineral.y, (int)mineral.z), tile);
            mina.minerales.Add(minerales);
        }
        foreach (Vector3Structure vector3 in minaData.torches)
        {
            mina.torches.Add(new Vector3(vector3.x, vector3.y, vector3.z));
        }
        return mina;
    }
    /// <summary>
    /// Adds one AnimalsData per saved entry to the Animals component's animalsGameObject, turning
    /// each stored position back into a Vector3.
    /// </summary>
    private void LoadAnimals(DatosAGuardar datos)
    {
        for (int i = 0; i < datos.animals.Count; i++)
        {
            AnimalsData animalsData = new AnimalsData();
            List<Vector3> animalsPosition = new List<Vector3>();
            for (int j = 0; j < datos.animals[i].animalsPosition.Count; j++)
            {
                Vector3 vector3 = new Vector3();
                vector3.x = datos.animals[i].animalsPosition[j].x;
                vector3.y = datos.animals[i].animalsPosition[j].y;
                vector3.z = datos.animals[i].animalsPosition[j].z;
                animalsPosition.Add(vector3);
            }
            animalsData.animalsPosition = animalsPosition;
            animalsData.animalsName = datos.animals[i].animalsName;
            animalsData.animalsData = datos.animals[i].animalsData;
            animalsData.newAnimal = datos.animals[i].newAnimal;
            animalsData.scene = datos.animals[i].scene;
            this.gameObject.GetComponent<Animals>().animalsGameObject.Add(animalsData);
        }
    }

    /// <summary>
    /// The save file sits directly under Application.persistentDataPath.
    /// </summary>
    private string GetFilePath(string fileName)
    {
        return Application.persistentDataPath + "/" + fileName;
    }

    void Start()
    {
        // Only the first SaveAndLoad to reach Start becomes instance. Any later ones have still
        // subscribed their listeners in Awake.
        if (instance == null)
        {
            instance = this;
        }
    }
}
