/*
 * One of several pedestals tagged "Spot"; each shows the Tech Stone at index nStone. The static
 * fields are shared by all spots: stoneSpots lists them, and alreadyInstantiate records whether
 * the stones are placed. When the player presses Q in a spot's trigger while holding five stones,
 * OpenDoor sets BattleStatus.FinalBattleAble, places the stones and fires
 * ThormentEvents.FinalBattleAble, which FinalDoor listens to. If the flag is already set when a
 * spot starts, that spot opens again at once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StoneSpot : MonoBehaviour
{
    /// <summary>
    /// Prefabs are kept in the same order as stones, so nStone must be a valid index in both lists.
    /// </summary>
    public List<GameObject> stonesObj;
    public int nStone;
    private List<string> stones;
    private static List<GameObject> stoneSpots;
    private static bool alreadyInstantiate = false;

    private bool triggerActive = false;
    private GameObject text;

    void Start()
    {
        stones = new List<string>();
        stones.Add("Quantumstone");
        stones.Add("Elderstone");
        stones.Add("Ozeanstone");
        stones.Add("Powerstone");
        stones.Add("Hiverstone");

        // Each spot's Start sets this from the saved flag, so a reloaded scene treats the stones
        // as already placed.
        alreadyInstantiate = GameManager.instance.GetComponent<BattleStatus>().FinalBattleAble;
        FindStoneSpots();
        if (GameManager.instance.GetComponent<BattleStatus>().FinalBattleAble) { OpenDoor(); };
    }

    // Update is called once per frame
    void Update()
    {
        if (triggerActive && Input.GetKeyDown(KeyCode.Q))
        {
            if (CanOpenDoor()) { OpenDoor(); }
            else
            {
                ChangeText("Consigue todas las Tech Stones");
            }


        }
    }

    private static void FindStoneSpots()
    {
        stoneSpots = new List<GameObject>(GameObject.FindGameObjectsWithTag("Spot"));
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag.Equals("Player"))
        {
            triggerActive = true;
            // No prompt is shown once the stones are placed, but Q still runs the check in Update.
            if (!alreadyInstantiate) { InstantiateText("Preciona Q para colocar las Tech Stones "); }
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag.Equals("Player"))
        {
            triggerActive = false;
            Destroy(text);
        }
    }

    private void InstantiateText(string msg)
    {
        GameManager.instance.textPrefab.GetComponent<Text>().text = msg;
        if (!text)
        {
            text = Instantiate(GameManager.instance.textPrefab, new Vector2(Screen.width / 2, Screen.height / 2), Quaternion.identity, GameObject.FindGameObjectWithTag("canvas").transform);
        }
    }

    /// <summary>
    /// Counts every held item whose name matches any stone, duplicates included. For example,
    /// holding "Powerstone" twice plus three other stones gives 5.
    /// </summary>
    private int CountPlayerStones()
    {
        int n = 0;
        foreach (string i in GameManager.instance.itemsHeld)
        {
            for (int j = 0; j < stones.Count; j++)
            {
                if (i.Equals(stones[j]))
                {
                    n++;
                }
            }
        }
        return n;
    }

    private void OpenDoor()
    {

        // The shake plays only on the first opening, not on a reload where the flag was already
        // saved as true.
        if (!GameManager.instance.GetComponent<BattleStatus>().FinalBattleAble){
            CameraShake.instance.StartCameraShake(3.1f, 6, 2);
        }
        // The flag is set before InstantiateStones, so each InstantiateStonesInPlace call takes
        // its stone out of the inventory.
        GameManager.instance.GetComponent<BattleStatus>().FinalBattleAble = true;
        Destroy(this.text);
        InstantiateStones();
        ThormentEvents.FinalBattleAble.Invoke();

    }

    private void InstantiateStones()
    {
        // On a reload every spot's own Start shows its stone; only the spot that opens the door
        // fills the others.
        bool reload = alreadyInstantiate;
        alreadyInstantiate = true;
        InstantiateStonesInPlace();
        foreach (GameObject obj in stoneSpots)
        {
            if (obj != this.gameObject && !reload)
            {
                obj.GetComponent<StoneSpot>().InstantiateStonesInPlace();
            }
        }
    }

    public void InstantiateStonesInPlace()
    {
        // Each placed stone removes one matching item from the inventory.
        if (GameManager.instance.GetComponent<BattleStatus>().FinalBattleAble)
        {
            GameManager.instance.DeleteItem(stones[nStone], 1);
        }
        BoxCollider2D prefabCollider;
        // The collider is turned off on the prefab itself before cloning, so the placed copy
        // starts with it disabled.
        stonesObj[nStone].TryGetComponent<BoxCollider2D>(out prefabCollider);
        if (prefabCollider)
        {
            prefabCollider.enabled = false;
        }

        Instantiate(stonesObj[nStone], this.transform.position, Quaternion.identity, this.transform);

    }

    private bool CanOpenDoor()
    {
        // The count must be exactly 5. A sixth matching item makes it 6 and keeps the door shut.
        return (CountPlayerStones() == 5);
    }

    private void ChangeText(string msg)
    {
        Destroy(this.text);
        // Destroy waits for the frame's end, so the reference is cleared for a new text to be made.
        this.text = null;
        InstantiateText(msg);
    }
}
