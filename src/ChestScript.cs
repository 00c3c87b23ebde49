using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ChestScript : MonoBehaviour
{
    public static ChestScript instance;

    public List<string> itemsHeld = new List<string>();
    public List<int> numberOfItems = new List<int>();

    private float distance;

    private Animator animator;

    //Los siguientes valores sirven para reconocer la posicion del cofre y comparar en la eliminacion o agregado
    public Vector2 position;
    public string scene;

    // Start is called before the first frame update
    void Start()
    {
        // Every chest fetches its own animator; only the first chest to start is stored as
        // instance.
        if (instance == null)
        {
            instance = this;
            animator = GetComponent<Animator>();
        }
        else { animator = GetComponent<Animator>(); }
    }

    // Update is called once per frame
    void Update()
    {
        distance = Vector2.Distance(transform.position, PlayerController.instance.transform.position);
        // Within 2 world units of the player the prompt shows and the open animation plays; on
        // leaving that range both are turned off once, so a far chest leaves a near one's prompt be.
        if (distance <= 2.0f)
        {
            // Relies on a scene object named exactly Canvas(Clone) carrying InstructionsScript;
            // otherwise Find returns null.
            GameObject.Find("Canvas(Clone)").GetComponent<InstructionsScript>().instructionsContainer.gameObject.SetActive(true);
            GameObject.Find("Canvas(Clone)").GetComponent<InstructionsScript>().instructions.text = "Presiona Q para abrir el cofre";

            animator.SetBool("opened", true);

            if (InputManager.YButton() == true)
            {
                GameObject.Find("Canvas(Clone)").GetComponent<InstructionsScript>().instructionsContainer.gameObject.SetActive(false);
                // Items are added and the saved record dropped before the chest object is
                // destroyed.
                TakeItems();
                Destroy(gameObject);
            }                
        }
        else if (animator.GetBool("opened"))
        {
            GameObject.Find("Canvas(Clone)").GetComponent<InstructionsScript>().instructionsContainer.gameObject.SetActive(false);
            animator.SetBool("opened", false);
        }           
    }

    public void TakeItems()
    {
        // itemsHeld and numberOfItems are parallel lists; numberOfItems must be at least as long
        // as itemsHeld.
        for(int i=0; i<itemsHeld.Count; i++)
        {
            GameManager.instance.AddItem(itemsHeld[i], numberOfItems[i]);
        }

        // Vector2 == compares approximately, so saved chests at this position are removed.
        ChestsStatus.instance.chests.RemoveAll(c => c.position == (Vector2)transform.position);
    }
}
