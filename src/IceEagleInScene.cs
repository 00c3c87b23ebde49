/*
 * Starts the Ice-Eagle battle when the player stands in this trigger and releases the Y button, as
 * long as BattleStatus.OnixBattleAble is set. Entering plays a sound and shows a prompt, and
 * leaving hides the prompt. Starting sets the battle on the BattleResults prefab, spawns a
 * persistent copy, sets platform lives to 1 and calls StartBattle.
 */
using UnityEngine;

public class IceEagleInScene : MonoBehaviour
{
    public GameObject BattleResults;

    private GameObject instanceBattleResults;

    private AudioSource saw;

    bool dentro;
    /// <summary>
    /// Never reset, so this object starts at most one battle.
    /// </summary>
    bool alreadyLoading;
    void Start()
    {
        // FindObjectOfType returns the first AudioSource found in the scene, which need not be on
        // this object.
        saw = FindObjectOfType<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        // Once the flag is false the object deactivates itself and its Update stops running, so it
        // cannot turn itself back on.
        gameObject.SetActive(GameManager.instance.GetComponent<BattleStatus>().OnixBattleAble);


        if(dentro == true && InputManager.YButtonRelease() == true && alreadyLoading==false)
        {
            alreadyLoading = true;
            // Written on the prefab before Instantiate, so the spawned copy carries the value.
            BattleResults.GetComponent<BattleResult>().battle = BattleStatus.Battle.Onix;
            instanceBattleResults = Instantiate(BattleResults);
            // Keeps the spawned result object alive across the scene load StartBattle may trigger.
            DontDestroyOnLoad(instanceBattleResults);

            GameManager.instance.GetComponent<PlataformLifes>().plataformLives = 1;
            instanceBattleResults.GetComponent<BattleResult>().StartBattle("Ice-Eagle", 2);

            
        }
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            // The sound plays on every player entry, even when the battle is not available.
            saw.Play();
            if (GameManager.instance.GetComponent<BattleStatus>().OnixBattleAble == true)
            {
                GameObject.Find("Canvas(Clone)").GetComponent<InstructionsScript>().EnableInstructionsContainer("Presiona Q para iniciar la batalla");
                dentro= true;
            }
        }

    }


    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            GameObject.Find("Canvas(Clone)").GetComponent<InstructionsScript>().DisableInstructionsContainer();
            dentro = false;
        }

    }
}
