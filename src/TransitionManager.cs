/*
 * Holds scene-transition data in hidden public fields. Awake starts them at "none", -1, the active
 * scene name and a zero offset. Transition acts only when tag is "Boat": it sets the player to
 * DISACTIVE and moves the boat object to the player's position.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TransitionManager : MonoBehaviour
{
    [HideInInspector]
    public string areaTransitionName;
    [HideInInspector]
    public string sceneOn;
    [HideInInspector]
    public int entryNumber;

    [HideInInspector]
    public Vector2 offset;
    [HideInInspector]
    public string tag;
    [HideInInspector]
    public OpenSeaTransition.Side side;
    [HideInInspector]
    public string lastScene;
    [HideInInspector]
    public int lastNumberEntrie;




    [HideInInspector]
    public Quaternion entryRotation;
    [HideInInspector]
    public int entranceToOpen;
    [HideInInspector]
    public string sceneToOpen;
    void Awake()
    {
        areaTransitionName = "none";
        entryNumber = -1;
        sceneOn = SceneManager.GetActiveScene().name;
        offset = new Vector2(0,0);
    }

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Transition()
    {
        // This reads the class's own tag field, which hides Component.tag, not the GameObject's
        // tag.
        if (tag.Equals("Boat"))
        {
            PlayerController.instance.action = Actions.PlayerAction.DISACTIVE;

            GameObject.FindGameObjectWithTag("Boat").GetComponent<Transform>().position= PlayerController.instance.transform.position;
        }

    }
}
