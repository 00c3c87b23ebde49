using UnityEngine;

/// <summary>
/// The trigger handlers are empty, so a collision has no effect here.
/// </summary>
public class LoadOnCollide : MonoBehaviour
{
    private ObjectActivator activator;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
      
    }
    private void OnTriggerStay2D(Collider2D collision)
    {
        
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        
    }
}
