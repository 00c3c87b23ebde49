/*
 * Lets the mouse wheel change the global game speed in 0.1 steps, capped at 1.0 and bounded below
 * near 0.1. Each change also rescales the physics step and shows the value on this object's
 * TextMeshPro label, if present. Quitting restores the default speed and step.
 */
using TMPro;
using UnityEngine;

public class AdjustTimeScale : MonoBehaviour
{

    TextMeshProUGUI textMesh;

    // Start is called before the first frame update
    void Start()
    {
        textMesh = GetComponent<TextMeshProUGUI>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetAxis("Mouse ScrollWheel") > 0)
        {
            if (Time.timeScale < 1.0f)
            {
                Time.timeScale += 0.1f;
            }
            // 0.02 times timeScale keeps about 50 physics steps per real second, e.g. 0.5 gives
            // 0.01.
            Time.fixedDeltaTime = 0.02f * Time.timeScale;
            if (textMesh != null)
            {
                // Rounding to two decimals hides float drift from repeated 0.1 steps.
                textMesh.text = "Time Scale : " + System.Math.Round(Time.timeScale, 2);
            }
        }
        else if (Input.GetAxis("Mouse ScrollWheel") < 0)
        {
            if (Time.timeScale >= 0.2f)
            {
                Time.timeScale -= 0.1f;
            }
            Time.fixedDeltaTime = 0.02f * Time.timeScale;
            if (textMesh != null)
            {
                textMesh.text = "Time Scale : " + System.Math.Round(Time.timeScale, 2);
            }



        }
    }

    void OnApplicationQuit()
    {
        Time.timeScale = 1;
        Time.fixedDeltaTime = 0.02f;
    }
}
