/*
 * Lets the player start the Meothor battle. Entering the trigger shows a prompt and sets dentro.
 * Releasing the Y button while inside spawns a BattleResults object that survives scene loads and
 * starts the battle. Update ties this object's active state to MeotorBattleAble every frame.
 */
using UnityEngine;

public class SceneElderStone : MonoBehaviour
{

    private bool dentro = false;
    public GameObject BattleResults;
    private GameObject instanceBattleResults = null;
    private bool alreadyLoading = false;
    public AudioClip saw;

    // Start is called before the first frame update
    void Start()
    {
        GetComponent<AudioSource>().playOnAwake = false;
        GetComponent<AudioSource>().clip = saw;
    }

    // Update is called once per frame
    void Update()
    {
        // Once this deactivates the object, its Update no longer runs, so it cannot reactivate
        // itself.
        gameObject.SetActive(GameManager.instance.GetComponent<BattleStatus>().MeotorBattleAble);

        if (dentro && InputManager.YButtonRelease() && !alreadyLoading)
        {
            // Nothing here resets alreadyLoading, so this component starts the battle at most
            // once.
            alreadyLoading = true;
            // The battle type is set on the prefab before Instantiate, so the new copy carries it.
            BattleResults.GetComponent<BattleResult>().battle = BattleStatus.Battle.Meotor;
            instanceBattleResults = Instantiate(BattleResults);
            DontDestroyOnLoad(instanceBattleResults);
            GameManager.instance.GetComponent<PlataformLifes>().plataformLives = 1;
            instanceBattleResults.GetComponent<BattleResult>().StartBattle("Meothor", 2f);

        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // The sound plays for any collider that enters, not only the player.
        GetComponent<AudioSource>().Play();
        if (collision.gameObject.CompareTag("Player"))
        {
            GameObject.Find("Canvas(Clone)").GetComponent<InstructionsScript>().EnableInstructionsContainer("Presiona Q para iniciar la batalla");
            dentro = true;

        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            GameObject.Find("Canvas(Clone)").GetComponent<InstructionsScript>().DisableInstructionsContainer();
            dentro = false;

        }
    }
}
