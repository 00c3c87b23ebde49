/*
 * Singleton for a progress bar whose fill is the horizontal local scale of bar; the height stays
 * at 0.79.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ClickBar : MonoBehaviour
{
    public static ClickBar instance;
    public Image bar;
    public Image clickBar;

    private void Start() {
        bar.rectTransform.localScale = new Vector2(0.1f, 0.79f);
        if(instance == null){
            instance = this;
        }
    }

    /// <summary>
    /// There is no clamp, so any value is kept; callers pass the current x scale plus a step.
    /// </summary>
    public void SetSize(float sizeNormalized){
        bar.rectTransform.localScale = new Vector2(sizeNormalized, 0.79f);
    }
}
