using UnityEngine;
using UnityEngine.UI;
using NaughtyAttributes;

/// <summary>
/// Holds the scene's dialog panel references for the tutorial to read in its Start.
/// </summary>
public class TutorialDialogController : MonoBehaviour
{
    #region public variables
    
    [BoxGroup("Configuracion")]
    public Canvas panelCanvas;     
    [BoxGroup("Configuracion")]
    public Image panelImage;
    [BoxGroup("Configuracion")]
    public Text panelText;
    public static TutorialDialogController instance;
    #endregion

    #region monobehaviour callbacks

    void Awake()
    {
        // Set in Awake, so it is in place before any Start reads it. The first instance is kept;
        // later ones leave it untouched.
        if(instance == null)
        {
            instance = this;
        }
    }
    #endregion

}
