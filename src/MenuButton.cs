/*
 * Drives one main-menu entry. Each frame it compares its thisIndex with the controller's selected
 * index, sets the animator's selected and pressed flags, and runs its action while Submit reads
 * fully pressed. Index 0 replaces any existing GameManager with a new copy flagged to load and
 * kept across scenes. Index 1 discards the GameManager and loads the CrazyJungle scene, and index
 * 2 quits. Index 0 clears on, after which the button no longer responds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuButton : MonoBehaviour
{
    [SerializeField]
    private MenuButtonController menuButtonController;
    [SerializeField]
    private Animator animator;
    [SerializeField]
    private AnimatorFunctions animatorFunctions;
    [SerializeField]
    private int thisIndex;

    public GameObject gameManager;

    private bool on = true;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (on)
        {
            if (menuButtonController.index == thisIndex)
            {
                animator.SetBool("selected", true);

                if (Input.GetAxis("Submit") == 1)
                {
                    animator.SetBool("pressed", true);
                    ButtonAction(thisIndex);
                }
                else if (animator.GetBool("pressed"))
                {
                    animator.SetBool("pressed", false);
                    // Set when Submit is let go after a press, so AnimatorFunctions skips the next
                    // sound it is asked to play.
                    animatorFunctions.disableOnce = true;
                }

            }
            else
            {
                animator.SetBool("selected", false);
            }

        }

    }

    private void ButtonAction(int index)
    {
        if(on)
        {

        switch (thisIndex)
        {
            case 0:

                    if (this.isActiveAndEnabled)
                    {
                        // Cleared before the coroutine starts, so holding Submit over later frames
                        // cannot spawn a second GameManager.
                        on = false;
                        Debug.Log("HAHA");
                        CheckIfGm();

                        StartCoroutine(MyCoroutine());
                    }
                    break;
            case 1:
                    CheckIfGm();
                    SceneManager.LoadScene("CrazyJungle");
                    break;
            case 2:
                    CloseThorment();
                    break;

            }
        }

        
    }

    IEnumerator MyCoroutine()
    {
        // Runs half a second after the old GameManager was destroyed; DontDestroyOnLoad keeps the
        // new copy alive through later scene loads.
        yield return new WaitForSeconds(0.5f);
        var newGameManager = Instantiate(gameManager);
        newGameManager.GetComponent<GameManager>().load = true;
        DontDestroyOnLoad(newGameManager);
    }

    private void CheckIfGm()
    {
        try
        {
            // When no GameManager exists, FindObjectOfType returns null and this line throws; the
            // empty catch turns that case into a no-op.
            Destroy(FindObjectOfType<GameManager>().gameObject);
        }
        catch { }
    }

    private void CloseThorment()
    {
        Application.Quit();
    }
}
