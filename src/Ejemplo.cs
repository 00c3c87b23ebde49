using UnityEngine;

public class Ejemplo : MonoBehaviour
{
    // The tool's object, set in the Inspector.
    public GameObject tool;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Calls the tool's Accion on every frame that AButton reports true.
        if (InputManager.AButton() == true)
        {
            tool.GetComponent<ITool>().Accion();
        }
    }
}
