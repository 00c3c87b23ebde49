using UnityEngine;

/// <summary>
/// Lives for the final platform stage. StormIA sets this to 3 before loading it.
/// </summary>
public class PlataformLifes : MonoBehaviour
{

    public int plataformLives =1;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
