/*
 * Spawns the enemy types chosen in a flags field across every EnemyGenerator in the scene, scaling
 * the prefabs' stats by zone level first. Awake works out which types are active, gathers the
 * tagged generators, gives each prefab the tilemap and saves base stats; OnDestroy writes those
 * stats back. Each spawn goes to a randomly picked generator, with counts taken from the inspector
 * on Restart or from a LoopersControl. Stats are written onto the prefab assets, so every instance
 * created afterwards inherits them.
 */
using System.Collections.Generic;
using UnityEngine;
using NaughtyAttributes;
using System.Linq;


public class EnemyGeneratorManager : MonoBehaviour
{
    /// <summary>
    /// Single-bit values so the BitMask inspector can combine them; 0 selects none.
    /// </summary>
    public enum Loopers
    {
        Looper1 = 1 << 0,
        Looper2 = 1 << 1,
        Looper3 = 1 << 2
    }
    [BoxGroup("Configuracion")]
    public bool show;

    [BoxGroup("Configuracion")]
    [ShowIf("show")]
    public bool alwaysShow;

    [BoxGroup("Configuracion")]
    [ShowIf("show")]
    public Color color;


    /// <summary>
    /// Drive ShowIf for the amount fields and gate spawning; only LoopersChangedCallback sets them.
    /// </summary>
    bool activeLooper1, activeLooper2, activeLooper3;

    [BoxGroup("Loopers")]
    public UnityEngine.Tilemaps.Tilemap tilemap;
    [BoxGroup("Loopers")]
    [Dropdown("zoneLevels")]
    public int zoneLevel;
    [BoxGroup("Loopers")]
    [BitMask(typeof(Loopers))]
    [OnValueChanged("LoopersChangedCallback")]
    public Loopers loopers;

    [BoxGroup("Loopers")]
    [ShowIf("activeLooper1")]
    [Range(1,20)]
    public int Looper1Amount;
    [BoxGroup("Loopers")]
    [ShowIf("activeLooper2")]
    [Range(1,20)]
    public int Looper2Amount;
    [BoxGroup("Loopers")]
    [ShowIf("activeLooper3")]
    [Range(1,20)]
    public int Looper3Amount;


    [BoxGroup("Loopers prefab")]
    public GameObject Looper1Prefab;
    [BoxGroup("Loopers prefab")]
    public GameObject Looper2Prefab;
    [BoxGroup("Loopers prefab")]
    public GameObject Looper3Prefab;

    int[] zoneLevels = { 1,2,3,4,5 };

    /// <summary>
    /// Entry n applies to zone n + 1: zone 3 gives +20% damage, +15% life, shock 40 and 4 hits. The
    /// hits table is used as an absolute count, not a percent.
    /// </summary>
    int[] damageLevelsPorcentage = {0,10,20,50,85 };
    int[] lifeLevelsPorcentage = { 0, 0, 15, 25, 45 };
    int[] shockLevelsPorcentage = { 20, 30, 40, 55, 75 };
    int[] hitsToDestryLevelsPorcentage = {2, 3, 4, 5, 7 };

    Vector3 center;

    List<EnemyGenerator> enemyGenerators = new List<EnemyGenerator>();

    // The prefabs' own values, which the zone's raises start from and which go back at destroy.
    float looper1Life, looper1Damage, looper3Life;

    
    void Awake()
    {
        // Also computed here, so the flags match the saved value at runtime and not only after
        // inspector edits.
        LoopersChangedCallback();
        SearchForEnemyGenerators();
        // Set on the prefab assets, so every clone receives the tilemap.
        Looper1Prefab.GetComponent<Looper_1>().tilemap = tilemap;
        Looper2Prefab.GetComponent<Looper2>().tilemap = tilemap;
        Looper3Prefab.GetComponent<Looper_3>().tilemap = tilemap;
        looper1Life = Looper1Prefab.GetComponent<Looper_1>().life;
        looper1Damage = Looper1Prefab.GetComponent<Looper_1>().Damage;
        looper3Life = Looper3Prefab.GetComponent<Looper_3>().life;

    }

    void OnDestroy()
    {
        Looper1Prefab.GetComponent<Looper_1>().life = looper1Life;
        Looper1Prefab.GetComponent<Looper_1>().Damage = looper1Damage;
        Looper3Prefab.GetComponent<Looper_3>().life = looper3Life;
    }

    void Start()
    {
    }

    /// <summary>
    /// Works out to a test of each bit: the combined cases set pairs or all three, the last branch
    /// sets a single flag, and 0 leaves all false.
    /// </summary>
    void LoopersChangedCallback()
    {
        if (loopers == (Loopers.Looper1 | Loopers.Looper2 | Loopers.Looper3))
        {
            activeLooper1 = true;
            activeLooper2 = true;
            activeLooper3 = true;
        }
        else if(loopers == (Loopers.Looper1 | Loopers.Looper2))
        {
            activeLooper1 = true;
            activeLooper2 = true;
            activeLooper3 = false;
        }
        else if (loopers == (Loopers.Looper1 | Loopers.Looper3))
        {
            activeLooper1 = true;
            activeLooper2 = false;
            activeLooper3 = true;
        }
        else if (loopers == (Loopers.Looper2 | Loopers.Looper3))
        {
            activeLooper1 = false;
            activeLooper2 = true;
            activeLooper3 = true;
        }
        else
        {
            activeLooper1 = loopers == Loopers.Looper1;
            activeLooper2 = loopers == Loopers.Looper2;
            activeLooper3 = loopers == Loopers.Looper3;
        }


    }


    void SearchForEnemyGenerators()
    {
        // Finds only active objects; each one tagged EnemyGenerator is expected to carry an
        // EnemyGenerator component.
        List<GameObject> generators = new List<GameObject>(GameObject.FindGameObjectsWithTag("EnemyGenerator"));

        foreach(GameObject g in generators)
        {
            enemyGenerators.Add(g.GetComponent<EnemyGenerator>());
        }

    }

    void Generar()
    {
        CalcularStats();

        if (activeLooper1)
        {
            for (int i = 0; i < Looper1Amount; i++)
            {
                // Integer Random.Range excludes the upper bound, so any generator can be picked;
                // an empty list throws on indexing.
                enemyGenerators[Random.Range(0, enemyGenerators.Count)].Generar(Looper1Prefab);
            }
        }

        if (activeLooper2)
        {
            for (int i = 0; i < Looper2Amount; i++)
            {
                enemyGenerators[Random.Range(0, enemyGenerators.Count)].Generar(Looper2Prefab);
            }
        }

        if (activeLooper3)
        {
            for (int i = 0; i < Looper3Amount; i++)
            {
                enemyGenerators[Random.Range(0, enemyGenerators.Count)].Generar(Looper3Prefab);
            }
        }
    }

    /// <summary>
    /// Like the parameterless Generar, but the counts come from loopersControl; inactive types
    /// still spawn nothing whatever their counts.
    /// </summary>
    public void Generar(LoopersControl loopersControl)
    {
        CalcularStats();
        if (activeLooper1)
        {
            for (int i = 0; i < loopersControl.looper1; i++)
            {
                enemyGenerators[Random.Range(0, enemyGenerators.Count)].Generar(Looper1Prefab);
            }
        }

        if (activeLooper2)
        {
            for (int i = 0; i < loopersControl.looper2; i++)
            {
                enemyGenerators[Random.Range(0, enemyGenerators.Count)].Generar(Looper2Prefab);
            }
        }

        if (activeLooper3)
        {
            for (int i = 0; i < loopersControl.looper3; i++)
            {
                enemyGenerators[Random.Range(0, enemyGenerators.Count)].Generar(Looper3Prefab);
            }
        }
    }

    /// <summary>
    /// Must run before instantiation, since Instantiate copies the prefab's current field values.
    /// </summary>
    void CalcularStats()
    {
        if(activeLooper1) { SetStatsLooper1(); }
        if(activeLooper2) { SetStatsLooper2(); }
        if(activeLooper3) { SetStatsLooper3(); }
    }

    void SetStatsLooper1()
    {
        // Raises the prefab's own values, so repeated calls stay the same: 100 life at 15% is 115.
        Looper1Prefab.GetComponent<Looper_1>().life = looper1Life + Porcentage(looper1Life, lifeLevelsPorcentage[zoneLevel-1]);
        Looper1Prefab.GetComponent<Looper_1>().Damage = looper1Damage + Porcentage(looper1Damage, damageLevelsPorcentage[zoneLevel-1]);
    }

    void SetStatsLooper2()
    {
        // Looper2 has no saved base, so hitsToDestroy is replaced outright, not raised.
        Looper2Prefab.GetComponent<Looper2>().hitsToDestroy = hitsToDestryLevelsPorcentage[zoneLevel-1];
    }

    void SetStatsLooper3()
    {
        Looper3Prefab.GetComponent<Looper_3>().life = looper3Life + Porcentage(looper3Life,lifeLevelsPorcentage[zoneLevel-1]);
        // Shock is also set rather than added: zone 5 gives 75.
        Looper3Prefab.GetComponent<Looper_3>().shockPorcentage = shockLevelsPorcentage[zoneLevel-1];
    }

    float Porcentage(float MaxValue, float porcentage)
    {
        // Returns porcentage percent of MaxValue: 200 at 20 gives 40.
        return (porcentage * MaxValue) / 100;
    }


    void DestroyAll()
    {
        foreach(GameObject l in GameObject.FindGameObjectsWithTag("Looper"))
        {
            Destroy(l);
        }
    }

    public void Restart()
    {
        // Destroy takes effect at frame end, so the old loopers still exist while Generar runs in
        // the same call.
        DestroyAll();
        Generar();
    }

    /// <summary>
    /// Both gizmo methods need show; alwaysShow chooses between drawing every frame and drawing
    /// only while selected.
    /// </summary>
    void OnDrawGizmos()
    {

        if (alwaysShow && show)
        {
            CalcularCentro();
            Gizmos.color = color;
            Gizmos.DrawWireSphere(center, 0.5f);
        }

    }

    void OnDrawGizmosSelected()
    {
        if (!alwaysShow && show)
        {
            CalcularCentro();
            Gizmos.color = color;
            Gizmos.DrawWireSphere(center, 0.5f);
        }
    }

    /// <summary>
    /// Takes this object's x and y with z flattened to 0, for the gizmo sphere.
    /// </summary>
    public void CalcularCentro()
    {
        center.x = transform.position.x;
        center.y = transform.position.y;
        center.z = 0;
    }

}
