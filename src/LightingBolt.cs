/*
 * While flag is set, Update fades the sprite's alpha down to near zero and back up to full,
 * stepping once per frame. When a fade-out ends, both state flags are reset so the cycle loops.
 * Clearing flag freezes alpha at its current value.
 */
using UnityEngine;

public class LightingBolt : MonoBehaviour
{
    SpriteRenderer spriteRenderer;
    
    float intensity;
    float maxFadedAlpha;

    Color colour;
    float alpha;
    bool fadedOut;
    bool fadedIn;

    [Header("FLAG FLASH")]
    public bool flag;
    // Start is called before the first frame update
    void Start()
    {
        spriteRenderer = this.gameObject.GetComponent<SpriteRenderer>();
        // The step size is applied per frame, so a full fade from 1 to below 0.01 takes about 20
        // frames and its speed depends on frame rate.
        intensity = +0.05f;
        maxFadedAlpha = +0.01f;

        alpha = 1.0f;
        colour = new Color(1.0f,1.0f,1.0f,alpha);

        fadedOut=true;
        fadedIn=false;

        // This overrides any Inspector value, so flashing begins only when flag is set after
        // Start.
        flag = false;
    }

    void FadeProcess(bool fadeIn)
    {
        if(fadeIn)
        {
            if(alpha <= 0.9999f)
            {
                alpha += intensity;
            }
            else
            {
                fadedIn = true;
            }
        }

        if(!fadeIn)
        {
            if(alpha >= maxFadedAlpha)
            {
                alpha -= intensity;
            }
            else
            {
                fadedOut = true;
            }
        }

        colour.a = alpha;
        spriteRenderer.color = colour;

    }

    // Update is called once per frame
    void Update()
    {
        if (flag)
        {
            if (!fadedIn)
            {
                FadeProcess(fadeIn: true);
            }
            else if (!fadedOut)
            {
                FadeProcess(fadeIn: false);
            }
            

            // The first flagged frame finds alpha already at 1, so it marks fadedIn and resets at
            // once. After that, each full fade-out resets both flags, which sends the next frame
            // back to fading in.
            if (fadedOut)
            {
                fadedOut = false;
                fadedIn = false;
            }
            

        } 
    }
}
