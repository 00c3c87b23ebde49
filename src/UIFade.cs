/*
 * Fades a full-screen image in or out over timeFade seconds by cross-fading its alpha.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class UIFade : MonoBehaviour
{


    [Header("Image settings")]
    public Image fadeScreen;

    [Range(1, 25)]
    public float timeFade;


    [Range(0, 10)]
    public float delay;

    public bool fade = true;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void FadeFromBlack()
    {
        // The alpha is set first so the fade always starts fully opaque; CrossFadeAlpha uses
        // scaled time here, so a timeScale of 0 stalls it.
        fadeScreen.canvasRenderer.SetAlpha(1.0f);
        fadeScreen.CrossFadeAlpha(0.0f,timeFade,false);
    }

    public void FadeToBlack()
    {
        fadeScreen.canvasRenderer.SetAlpha(0.0f);
        fadeScreen.CrossFadeAlpha(1.0f,timeFade,false);
    }

    IEnumerator delayCo()
    {
        // Waits delay seconds of scaled time before fading in.
        yield return new WaitForSeconds(delay);
        FadeFromBlack();
    }

}
