using UnityEngine;

/// <summary>
/// Moves the menu highlight with the vertical axis, one step per press, wrapping between 0 (1
/// while Continue is hidden) and maxIndex.
/// </summary>
public class MenuButtonController : MonoBehaviour
{
    public int index;
    [SerializeField]
    private int maxIndex = 2;
    [SerializeField]
    private bool keyDown;

    public GameObject Continue;
    public AudioSource audioSource;


    private void Awake()
    {

        // Continue is shown only when the save file exists in the persistent data folder.
        if (System.IO.File.Exists
    (Application.persistentDataPath + "/WarningDoNotOpenOrDelete.thorment"))
        {
            //if file exist
            Continue.SetActive(true);
        }
        else
        {
            Continue.SetActive(false);
        }

    }


    // Start is called before the first frame update
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetAxis("Vertical") !=0)
        {
            if(!keyDown)
            {
                if(Input.GetAxis("Vertical")< 0)
                {
                    //Down arrow
                    if(index < maxIndex)
                    {
                        index++;
                    }
                    else
                    {
                        // A hidden Continue (0) is skipped.
                        index = Continue.activeSelf ? 0 : 1;
                    }

                }else if(Input.GetAxis("Vertical") > 0)
                {
                    //Up arrow
                    if(index > (Continue.activeSelf ? 0 : 1))
                    {
                        index--;
                    }
                    else
                    {
                        index = maxIndex;
                    }
                }
                // Held axis moves the index only once until it returns to 0.
                keyDown = true;
            }

        }
        else
        {
            keyDown = false;
        }
        
    }

    
}
