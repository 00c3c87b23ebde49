/*
 * Tracks which skill-tree nodes the player owns, as seven branches of bool flags with matching
 * images, and applies unlocks to the player's stats. Each unlock method spends one CharacterStats
 * point only when the node is still locked and every earlier node in its branch is set. It then
 * whitens the node's image and refreshes the point label. The flags are handed to
 * AbilitiesReference on the sceneLeave event and read back from it in Start and on
 * abilitiesLoaded, after which abilitiesSystemLoaded is raised.
 */
using UnityEngine;
using UnityEngine.UI;

public class AbilitiesSystem : MonoBehaviour
{
    /// <summary>
    /// Assigned by the first instance to run Start; later instances never replace it.
    /// </summary>
    public static AbilitiesSystem instance;

    public GameObject PlayerUI;
    public GameObject QuickAccesBar;
    public GameObject skillsTree;
    public Text habilityPoints;

    //MINE
    public bool[] mine;
    /// <summary>
    /// Each Image array is indexed like its bool array and must be at least as long, since the
    /// unlock methods and loadAbilities access both with the same index.
    /// </summary>
    public Image[] mineI;

    //NATURAL RESOURCES
    public bool[] naturalR;
    public Image[] naturalRI;

    //MATERIALS
    public bool[] materials;
    public Image[] materialsI;
    public GameObject[] maderaReforzada;
    public GameObject[] piedraReforzada;

    //TOOLS
    public bool[] tools;
    public Image[] toolsI;
    public GameObject[] herramientasLVL2;
    public GameObject[] herramientasLVL3;

    //MICROCHIPS
    public bool[] microchips;
    public Image[] microchipsI;
    public GameObject[] microchipsLVL2;
    public GameObject[] microchipsLVL3;
    public GameObject[] microchipsLVLS;

    //OVERCLOCKING
    public bool[] overcloking;
    public Image[] overclokingI;

    //TANQUE DE ENERGIA
    public bool[] energyTank;
    public Image[] energyTankI;

    // -------------------------------------------
    private float[] miningLevelUp = new float[3] {1.25f, 1.45f, 1.85f };
    /// <summary>
    /// Like miningLevelUp above, this holds one value per node; unlocking writes the value over the
    /// old stat instead of adding to it.
    /// </summary>
    private float[] naturalLevelUp = new float[3] { 1.25f, 1.45f, 1.85f };
    /// <summary>
    /// Speed bonus for each of the four overclocking nodes.
    /// </summary>
    private float[] VelLevelUp = new float[4] { 2f, 3f, 4f, 5f};
    private int[] HPLevelUp = new int[3] { 150, 175, 200 };
    // -------------------------------------------

    void Awake()
    {
        // Subscribed in Awake, so the listeners are in place before Start runs on objects loaded
        // together with this one.
        ThormentEvents.sceneLeave.AddListener(saveAbilities);
        ThormentEvents.abilitiesLoaded.AddListener(loadAbilities);
    }
    void Start()
    {
        if (instance == null)
        {
            instance = this;
        }

        if (PlayerUI)
        {
            PlayerUI.SetActive(true);
        }

        if (QuickAccesBar)
        {
            QuickAccesBar.SetActive(true);
        }

        //mine
        mine = new bool[3];
        //naturalR
        naturalR = new bool[3];
        //materials
        materials = new bool[2];
        //tools
        tools = new bool[2];
        //microchips
        microchips = new bool[3];
        //overclocking
        overcloking = new bool[4];
        //tanque de energia
        energyTank = new bool[3];
        // If AbilitiesReference.instance is null, loadAbilities leaves these fresh all-false
        // arrays in place.
        loadAbilities();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// The checks run in order and &amp;&amp; stops at the first failure, so a refused call spends
    /// nothing. Example: with mine = {true,false,false}, index 1 unlocks and index 2 is refused.
    /// </summary>
    public void SubirHabilidadMine(int habilidad)
    {
        if(CharacterStats.instance.habilityPoints > 0 && !mine[habilidad] && ComprobarAnteriores(mine, habilidad))
        {
            CharacterStats.instance.habilityPoints -= 1;
            mine[habilidad] = true;
            // Replaces miningLuck rather than adding to it: owning nodes 0 and 1 leaves it at
            // 1.45.
            CharacterStats.instance.miningLuck = miningLevelUp[habilidad];
            // Opaque white draws the node's sprite untinted; setImage applies the same colour on
            // load.
            mineI[habilidad].color = new Color32(255, 255, 255, 255);
            habilityPoints.text = "" + CharacterStats.instance.habilityPoints;
        }
    }

    /// <summary>
    /// Same rules as SubirHabilidadMine; naturalRLuck is set to naturalLevelUp[habilidad].
    /// </summary>
    public void SubirHabilidadNatural(int habilidad)
    {
        if (CharacterStats.instance.habilityPoints > 0 && !naturalR[habilidad] && ComprobarAnteriores(naturalR, habilidad))
        {
            CharacterStats.instance.habilityPoints -= 1;
            naturalR[habilidad] = true;
            CharacterStats.instance.naturalRLuck = naturalLevelUp[habilidad];
            naturalRI[habilidad].color = new Color32(255, 255, 255, 255);
            habilityPoints.text = "" + CharacterStats.instance.habilityPoints;
        }
    }

    /// <summary>
    /// Uses the same checks as the other branches, but only the flag, the image and the point label
    /// change and no stat is written here; the same holds for tools and microchips.
    /// </summary>
    public void SubirHabilidadMaterials(int habilidad)
    {
        if (CharacterStats.instance.habilityPoints > 0 && !materials[habilidad] && ComprobarAnteriores(materials, habilidad))
        {
            CharacterStats.instance.habilityPoints -= 1;
            materials[habilidad] = true;
            materialsI[habilidad].color = new Color32(255, 255, 255, 255);
            habilityPoints.text = "" + CharacterStats.instance.habilityPoints;
        }
    }

    public void SubirHabilidadTools(int habilidad)
    {
        if (CharacterStats.instance.habilityPoints > 0 && !tools[habilidad] && ComprobarAnteriores(tools, habilidad))
        {
            CharacterStats.instance.habilityPoints -= 1;
            tools[habilidad] = true;
            toolsI[habilidad].color = new Color32(255, 255, 255, 255);
            habilityPoints.text = "" + CharacterStats.instance.habilityPoints;
        }
    }

    public void SubirHabilidadMicrochips(int habilidad)
    {
        if (CharacterStats.instance.habilityPoints > 0 && !microchips[habilidad] && ComprobarAnteriores(microchips, habilidad))
        {
            CharacterStats.instance.habilityPoints -= 1;
            microchips[habilidad] = true;
            microchipsI[habilidad].color = new Color32(255, 255, 255, 255);
            habilityPoints.text = "" + CharacterStats.instance.habilityPoints;
        }
    }

    public void SubirHabilidadOvercloking(int habilidad)
    {
        if (CharacterStats.instance.habilityPoints > 0 && !overcloking[habilidad] && ComprobarAnteriores(overcloking, habilidad))
        {
            CharacterStats.instance.habilityPoints -= 1;
            overcloking[habilidad] = true;
            // The player leaves overclocking with a zero bonus before the new speed bonus is
            // stored; node 1 sets bonusVelOvercloking to 3.
            PlayerController.instance.overcloking = false;
            PlayerController.instance.overclokingBonus = 0;
            CharacterStats.instance.bonusVelOvercloking = VelLevelUp[habilidad];
            overclokingI[habilidad].color = new Color32(255, 255, 255, 255);
            habilityPoints.text = "" + CharacterStats.instance.habilityPoints;
        }
    }

    public void SubirHabilidadEnergyTank(int habilidad)
    {
        if (CharacterStats.instance.habilityPoints > 0 && !energyTank[habilidad] && ComprobarAnteriores(energyTank, habilidad))
        {
            CharacterStats.instance.habilityPoints -= 1;
            energyTank[habilidad] = true;
            // Maximum and current HP both take the table value, so node 1 sets them to 175 and
            // refills health; the bar is then redrawn.
            CharacterStats.instance.maxHP = HPLevelUp[habilidad];
            CharacterStats.instance.currentHP = HPLevelUp[habilidad];
            HealthBarController.instance.UpdateHealthBar();
            energyTankI[habilidad].color = new Color32(255, 255, 255, 255);
            habilityPoints.text = "" + CharacterStats.instance.habilityPoints;
        }
    }

    /// <summary>
    /// Returns true when node habilidad is already set or every node below it is set; node 0 has
    /// none below, so the loop is skipped and it passes. Example: with rama = {true,false,false},
    /// habilidad 2 finds rama[1] false and returns false.
    /// </summary>
    public bool ComprobarAnteriores(bool[] rama, int habilidad)
    {
        bool comprobar = true;
        if (!rama[habilidad])
        {
            for (int i = 0; i < habilidad; i++)
            {
                if (!rama[i])
                {
                    comprobar = false;
                }
            }
        }
        return comprobar;
    }
    
    /// <summary>
    /// Rewrites the label from CharacterStats without touching any flag.
    /// </summary>
    public void ActualizarPuntosHabilidad()
    {
        habilityPoints.text = "" + CharacterStats.instance.habilityPoints;
    }

    //recoger información del sistema de habilidades y conservarla
    public void saveAbilities()
    {
        // Array references are assigned, not copies, so AbilitiesReference and this component
        // share the same arrays afterwards.
        AbilitiesReference.instance.mine = mine;
        AbilitiesReference.instance.naturalR = naturalR;
        AbilitiesReference.instance.materials = materials;
        AbilitiesReference.instance.tools = tools;
        AbilitiesReference.instance.microchips = microchips;
        AbilitiesReference.instance.overcloking = overcloking;
        AbilitiesReference.instance.energyTank = energyTank;
    }

    /// <summary>
    /// indice must be a valid index into imagenes.
    /// </summary>
    public void setImage(Image[] imagenes, int indice)
    {
        imagenes[indice].color = new Color32(255,255,255,255);
    }

    /// <summary>
    /// Each branch is reset to its default length with all nodes locked, then replaced by the
    /// stored array when one exists, and every set flag whitens its image. When
    /// AbilitiesReference.instance is null, nothing changes.
    /// </summary>
    private void loadAbilities()
    {
        if (AbilitiesReference.instance != null)
        {
            mine = new bool[3];
            if (AbilitiesReference.instance.mine != null)
            {
                // The stored array's length, not the default one, decides how many nodes are read.
                mine = AbilitiesReference.instance.mine;
                for (int i = 0; i < mine.Length; i++)
                {
                    if (mine[i])
                    {
                        setImage(mineI, i);
                    }
                }
            }

            naturalR = new bool[3];
            if (AbilitiesReference.instance.naturalR != null)
            {
                naturalR = AbilitiesReference.instance.naturalR;
                for (int i = 0; i < naturalR.Length; i++)
                {
                    if (naturalR[i])
                    {
                        setImage(naturalRI, i);
                    }
                }
            }
            
            materials = new bool[2];
            if (AbilitiesReference.instance.materials != null)
            {
                materials = AbilitiesReference.instance.materials;
                for (int i = 0; i < materials.Length; i++)
                {
                    if (materials[i])
                    {
                        setImage(materialsI, i);
                    }
                }
            }
            
            tools = new bool[2];
            if (AbilitiesReference.instance.tools != null)
            {
                tools = AbilitiesReference.instance.tools;
                for (int i = 0; i < tools.Length; i++)
                {
                    if (tools[i])
                    {
                        setImage(toolsI, i);
                    }
                }
            }
            
            microchips = new bool[3];
            if(AbilitiesReference.instance.microchips != null)
            {
                microchips = AbilitiesReference.instance.microchips;
                for (int i = 0; i < microchips.Length; i++)
                {
                    if (microchips[i])
                    {
                        setImage(microchipsI, i);
                    }
                }
            }
            
            overcloking = new bool[4];
            if (AbilitiesReference.instance.overcloking != null)
            {
                overcloking = AbilitiesReference.instance.overcloking;
                for (int i = 0; i < overcloking.Length; i++)
                {
                    if (overcloking[i])
                    {
                        setImage(overclokingI, i);
                    }
                }
            }
            
            energyTank = new bool[3];
            if (AbilitiesReference.instance.energyTank != null)
            {
                energyTank = AbilitiesReference.instance.energyTank;
                for (int i = 0; i < energyTank.Length; i++)
                {
                    if (energyTank[i])
                    {
                        setImage(energyTankI, i);
                    }
                }
            }
        }
        // Raised whether or not anything was loaded.
        ThormentEvents.abilitiesSystemLoaded.Invoke();
    }
}
