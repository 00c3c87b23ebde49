using UnityEngine;

/// <summary>
/// This class holds no behaviour.
/// </summary>
public class LevelManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
