/*
 * Door to the final battle. It plays its "Open" animation when ThormentEvents.FinalBattleAble
 * fires. While the "Player" stands in its trigger with BattleStatus.FinalBattleAble set, it shows
 * a prompt, and pressing Q starts the final battle through a BattleResult object kept across scene
 * loads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FinalDoor : MonoBehaviour
{
    public GameObject BattleResults;

    private GameObject instanceBattleResults;
    private GameObject text;
    private bool active = false;
    private bool alreadyLoading = false;

    private void Awake()
    {
        ThormentEvents.FinalBattleAble.AddListener(OpenDoor);
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // alreadyLoading is never cleared here, so only the first Q press starts the battle.
        if (active && Input.GetKeyDown(KeyCode.Q) && !alreadyLoading)
        {
            alreadyLoading = true;
            // This is set on the prefab before Instantiate, so the copy carries the Final battle
            // type.
            BattleResults.GetComponent<BattleResult>().battle = BattleStatus.Battle.Final;
            instanceBattleResults = Instantiate(BattleResults);
            // The BattleResult instance is kept alive across scene loads, so it outlives this
            // scene.
            DontDestroyOnLoad(instanceBattleResults);
            instanceBattleResults.GetComponent<BattleResult>().StartBattle("BatallaFinal", 2f);
        }
    }

    private void OpenDoor()
    {
        this.GetComponent<Animator>().SetBool("Open", true);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag.Equals("Player") && GameManager.instance.GetComponent<BattleStatus>().FinalBattleAble)
        {
            InstantiateText("Preciona Q para entrar");
            active = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag.Equals("Player"))
        {
            Destroy(text);
            active = false;
        }
    }

    private void InstantiateText(string msg)
    {
        // The shared prefab's text is changed before cloning. If a prompt already exists, the new
        // message is not applied to it.
        GameManager.instance.textPrefab.GetComponent<Text>().text = msg;
        if (!text)
        {
            text = Instantiate(GameManager.instance.textPrefab, new Vector2(Screen.width / 2, Screen.height / 2), Quaternion.identity, GameObject.FindGameObjectWithTag("canvas").transform);
        }
    }
}
