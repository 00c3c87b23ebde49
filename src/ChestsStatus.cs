/*
 * On game over, packs the player's non-tool inventory into a ChestData record at the death point,
 * clears those items from GameManager and spawns a chest prefab holding them. While the player is
 * on a boat, the position and scene passed with the OnBoat event are used instead of the player's
 * current ones, until OutTheBoat clears the flag. Every record created this way is kept in the
 * chests list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using NaughtyAttributes;

public class ChestsStatus : MonoBehaviour
{
    public static ChestsStatus instance;

    public ChestScript chest;

    [BoxGroup("Lista de Cofres")]
    public List<ChestData> chests;

    private bool onBoat;

    private Vector2 lastPosition;

    private string lastScene;


    private void Awake() 
    {                
        if(instance == null)
        {
            instance = this;

        }

        // Awake replaces the list, so any records assigned in the Inspector are discarded.
        chests = new List<ChestData>();

        ThormentEvents.GameOver.AddListener(GameOver);
        
        ThormentEvents.OnBoat.AddListener(OnBoat);

        ThormentEvents.OutTheBoat.AddListener(OutTheBoat);

        
    }

    private void GameOver(){
        ChestData chest;

        
        // onBoat is set only by the event handlers below, so before any OnBoat event the player's
        // current position and scene are used.
        if(!onBoat){
            chest = new ChestData(PlayerController.instance.transform.position, SceneManager.GetActiveScene().name);
        }
        else{
            chest = new ChestData(lastPosition, lastScene);
        }


        // Items are copied before DeleteItems blanks them in the inventory; swapping these two
        // calls would leave the chest empty.
        chest.SaveItems();

        GameManager.instance.DeleteItems();

        chests.Add(chest);

        InstanciateChest(chest);
    }

    public void InstanciateChest(ChestData chestData){
        // The spawned chest takes its position from the record and is given the record's item
        // names and counts.
        ChestScript c = Instantiate(chest, chestData.position, Quaternion.identity);

        c.itemsHeld = chestData.itemsHeld;
        c.numberOfItems = chestData.numberOfItems;
    }

    private void OnBoat(Vector2 pos, string scene){
        lastPosition = pos;
        lastScene = scene;
        onBoat = true;

    }

    private void OutTheBoat(){
        onBoat = false;
    }

    [System.Serializable]
    public struct ChestData
    {        

        [ReadOnly]
        public List<string> itemsHeld;
        [ReadOnly]
        public List<int> numberOfItems;
        [ReadOnly]
        public Vector2 position;
        [ReadOnly]
        public string scene;

        public ChestData(Vector2 position, string scene)
        {
            this = default(ChestData);
            this.position = position;
            this.scene = scene;
        }

        /// <summary>
        /// Tools stay with the player: only entries whose catalogue item is not a tool are copied,
        /// in order, with their counts. Empty or unknown names make GetItemDetails return null, and
        /// the resulting exception skips that entry.
        /// </summary>
        public void SaveItems(){
            itemsHeld = new List<string>();
            numberOfItems = new List<int>();

            for (int i = 0; i < GameManager.instance.itemsHeld.Count; i++)
            {
                try
                {
                    if(!GameManager.instance.GetItemDetails(GameManager.instance.itemsHeld[i]).isTool)
                    {
                        itemsHeld.Add(GameManager.instance.itemsHeld[i]);
                        numberOfItems.Add(GameManager.instance.numberOfItems[i]);
                    }
                }
                catch (System.NullReferenceException)
                {
                }

            }

            int boats = 0;
            int hidrojets = 0;
            int yachts = 0;

            // Each BoatScript found is counted by its boatType and added to the chest as an item
            // of that name; for example two "Bote" and one "Yate" add Bote 2 and Yate 1.
            var boatsinScene = Object.FindObjectsOfType<BoatScript>();

            foreach (var boat in boatsinScene)
            {
                if(boat.boatType.Equals("Bote")){
                        boats++;
                }                                
                else if(boat.boatType.Equals("Yate")){
                        yachts++;
                }
                else if(boat.boatType.Equals("Hidrojet")){
                        hidrojets++;
                }
            }

            if(boats>0)AddItem("Bote", boats);
            if(hidrojets>0)AddItem("Hidrojet", hidrojets);
            if(yachts>0)AddItem("Yate", yachts);
        }

        /// <summary>
        /// Merges into an existing entry with the same name; an unknown name is appended with its
        /// amount.
        /// </summary>
        public void AddItem(string item, int amount){
        for (int i = 0; i < itemsHeld.Count; i++)
        {
            if (itemsHeld[i] == item)
            {
                numberOfItems[i] += amount;
                return;
            }
        }
        itemsHeld.Add(item);
        numberOfItems.Add(amount);
    }
    }
}
