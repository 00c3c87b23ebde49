using UnityEngine;
using UnityEngine.UI;

public class InstructionsScript : MonoBehaviour
{

    public static InstructionsScript instance;

    //Prefab del canvas de instrucciones, estara en un scrolbar
    public GameObject instructionsContainer;
    //Entrada de texto del prefab de instrucciones
    public Text instructions;


    // Start is called before the first frame update
    public void Start()
    {
        // The first instance to start wins; later copies remain but are not reachable through
        // instance.
        if(instance == null)
        {
            instance = this;
        }
    }

    /// <summary>
    /// Shows the container and replaces its text; both references must be assigned in the
    /// inspector.
    /// </summary>
    public void EnableInstructionsContainer(string text)
    {
        instructionsContainer.SetActive(true);
        instructions.text = text;
    }

    public void DisableInstructionsContainer()
    {
        instructionsContainer.SetActive(false);
    }
}
