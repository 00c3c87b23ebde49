using UnityEngine;

/// <summary>
/// Keeps clouds at the camera's height while their x stays fixed.
/// </summary>
public class PlatformClouds : MonoBehaviour
{

    

    // Start is called before the first frame update
    void Start()
    {
        transform.position = new Vector3(transform.position.x, Camera.main.transform.position.y, transform.position.z);
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = new Vector3(transform.position.x, Camera.main.transform.position.y, transform.position.z);
    }
}
