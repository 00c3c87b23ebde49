using System.Collections.Generic;
using NaughtyAttributes;
using UnityEngine;
using UnityEngine.Tilemaps;

/// <summary>
/// Base for each mine scene: subclasses only choose which MinasStatus entry holds torches, ore and
/// the generated flag.
/// </summary>
public abstract class MinaScene : MonoBehaviour
{
    [BoxGroup("PlayerLight")]
    public GameObject playerPointLight;

    [BoxGroup("TorchLight")]
    public GameObject torchPointLight;

    Tilemap mineralesTilemap;

    public bool generatedMinerals;

    public abstract List<Vector3> getTorchesList();
    public abstract List<mineralesClass> getMineralesSpawned();

    public abstract bool getIfGenerated();

    public abstract void setGenerated();

    /// <summary>
    /// Requires objects tagged "Player" and named "Minerales", plus MinasStatus.instance already
    /// set, or Start throws.
    /// </summary>
    public void Start()
    {
        //Asigno al parent del pointLight al player.
        playerPointLight.transform.SetParent(GameObject.FindGameObjectWithTag("Player").transform);
        // Parenting alone keeps the old offset, so the light is also moved onto the player.
        playerPointLight.transform.position = GameObject.FindGameObjectWithTag("Player").transform.position;

        //Desactivo el ciclo de dia y noche y establezco el día como la noche.
        GameManager.instance.gameObject.GetComponent<DayNightCycle>().enabled = false;
        // The cycle is disabled first so it cannot overwrite darkness on its next update.
        GameManager.instance.darkness = true;

        //Cargo el tilemap de los minerales y los objetos.
        mineralesTilemap = GameObject.Find("Minerales").GetComponent<Tilemap>();
        // Saved torches and ore are rebuilt every time the scene starts, since the tilemap and
        // torch objects are not kept between visits.
        LoadTorches();
        LoadMinerales();
    }


    //Uso update para comprobar si tienes el item antorcha seleccionado y apretas Y.
    //Se crearia el item y el punto de luz de la antorcha.
    public void Update()
    {
        // The index Slot.selected - 1 or a missing sprite can throw; any exception is swallowed
        // and the frame does nothing.
        try
        {
            if (GameManager.instance.QAbuttons[Slot.selected - 1].buttonImage.sprite.name.Equals("Antorcha") && InputManager.YButton())
            {
                InstanciateTorch();
            }
        }
        catch{}
    }

    public void InstanciateTorch()
    {
        // With no movement on either animator axis the torch lands where the player stands.
        Vector3 pos = PlayerController.instance.transform.position;
        // Horizontal facing wins over vertical; the torch goes 1.8 units ahead, e.g. player at x=4
        // facing right gives x=5.8.
        if (PlayerController.instance.animator.GetFloat("moveX") > 0)
        {
            pos = new Vector3(PlayerController.instance.transform.position.x + 1.8f, PlayerController.instance.transform.position.y, PlayerController.instance.transform.position.z);
        }
        else if (PlayerController.instance.animator.GetFloat("moveX") < 0)
        {
            pos = new Vector3(PlayerController.instance.transform.position.x - 1.8f, PlayerController.instance.transform.position.y, PlayerController.instance.transform.position.z);
        }
        else if (PlayerController.instance.animator.GetFloat("moveY") > 0)
        {
            pos = new Vector3(PlayerController.instance.transform.position.x, PlayerController.instance.transform.position.y + 1.8f, PlayerController.instance.transform.position.z);
        }
        else if (PlayerController.instance.animator.GetFloat("moveY") < 0)
        {
            pos = new Vector3(PlayerController.instance.transform.position.x, PlayerController.instance.transform.position.y - 1.8f, PlayerController.instance.transform.position.z);
        }

        Item newTorch = Instantiate(GameManager.instance.GetItemDetails("Antorcha"), pos, Quaternion.identity, GameObject.Find("Wrasp").transform);
        // The collider is turned off so the placed torch cannot be collected again as an item.
        newTorch.GetComponent<CircleCollider2D>().enabled = false;
        Instantiate(torchPointLight, pos, Quaternion.identity, newTorch.transform).SetActive(true);
        GameManager.instance.DeleteItem("Antorcha", 1);

        // The world position is stored so LoadTorches can recreate it on the next visit.
        SaveTorch(pos);
    }



    /*---------------------------------------LOAD AND SAVE MINERALES SYSTEM--------------------------------------------------*/

    public void LoadMinerales()
    {
        mineralesTilemap = GameObject.Find("Minerales").GetComponent<Tilemap>();
        // Replays every saved ore tile; an empty list leaves the tilemap as authored.
        List<mineralesClass> list = getMineralesSpawned(); 
        for (int i = 0; i < list.Count; i++)
        {
            mineralesTilemap.SetTile(list[i].position, list[i].tile);
        }
    }

    public void SaveMineral(Vector3Int position, Tile tile)
    {
        List<mineralesClass> list = getMineralesSpawned();
        mineralesClass mineral = new mineralesClass(position, tile);
        list.Add(mineral);
    }

    public void RemoveMineral(Vector3Int position, Tile tile)
    {
        List<mineralesClass> list = getMineralesSpawned();
        // Matches by position only; the tile argument is unused, and if nothing matches Remove
        // gets null and removes nothing.
        list.Remove(list.Find(m => m.position == position));
    }


    /*---------------------------------------LOAD AND SAVE TORCK SYSTEM--------------------------------------------------*/


    public void LoadTorches()
    {
        foreach (Vector3 pos in getTorchesList())
        {
            // These settings are applied to the copy only, so the item that GetItemDetails returns
            // keeps its collider for torches dropped or spawned later.
            Item thisItem = GameManager.instance.GetItemDetails("Antorcha");
            Item posTorch = Instantiate(thisItem, pos, Quaternion.identity, GameObject.Find("Wrasp").transform);
            posTorch.GetComponent<SpriteRenderer>().sortingLayerName = "Background";
            posTorch.GetComponent<SpriteRenderer>().sortingOrder = 100;
            posTorch.GetComponent<CircleCollider2D>().enabled = false;
            Instantiate(torchPointLight, pos, Quaternion.identity, posTorch.transform).SetActive(true);
        }
    }


    public void SaveTorch(Vector3 position)
    {
        List<Vector3> list = getTorchesList();
        list.Add(position);
    }
}
