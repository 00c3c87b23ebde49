using UnityEngine;

public class Sun : MonoBehaviour
{

    /// <summary>
    /// Copies the cycle's intensity and colour onto this 2D light every frame.
    /// </summary>
    UnityEngine.Experimental.Rendering.LWRP.Light2D sun;
    // Start is called before the first frame update
    void Start()
    {
        sun = GetComponent<UnityEngine.Experimental.Rendering.LWRP.Light2D>();              
    }

    // Update is called once per frame
    void Update()
    {
        sun.intensity = GameManager.instance.GetComponent<DayNightCycle>().GetIntensity();
        sun.color = GameManager.instance.GetComponent<DayNightCycle>().GetColor();
    }
}
