/*
 * Button-mash bar. While active, each press of the configured key adds addingPoints, and every
 * timeToRemove seconds removePoints is taken off, with fill kept between 0 and 1. Reaching 1
 * raises PressBarEnd with true, reaching 0 raises it with false, and either result ends the round.
 * Other code starts a round by setting active, and the UI is hidden on every inactive frame.
 */
using UnityEngine;
using UnityEngine.UI;
using NaughtyAttributes;

public class PressBar : MonoBehaviour
{
    public Image bar;
    public Image background;
    public GameObject text;

    [BoxGroup("Configuracion Inicio")]
    [Range(0, 1)]
    public float startFill;

    [BoxGroup("Configuracion Dificultad")]
    [Range(0, 1)]
    public float addingPoints;
    [BoxGroup("Configuracion Dificultad")]   
    [Range(0, 1)]
    public float removePoints;
    [BoxGroup("Configuracion Dificultad")]
    public float timeToRemove;

    [BoxGroup("Key")]
    public KeyCode keyCode;
    private KeyCode key;

    private float fill;
    private float timeCount;

    [HideInInspector]
    public bool active;
    private bool start;

    void Start()
    {
        Initialitation();
    }

    void Update()
    {
        if (active)
        {
            // start makes Initialitation run once per activation, which resets fill to startFill
            // and shows the UI.
            if (!start)
            {
                Initialitation();
                start = true;
            }
            
            if (Input.GetKeyDown(key))
            {
                // Example: fill 0.9 plus 0.2 is clamped to 1 rather than 1.1, which then ends the
                // round as a win below.
                if (fill + addingPoints > 1)
                    fill = 1;
                else
                    fill += addingPoints;
            }
            timeCount += Time.deltaTime;
            // timeCount is not reset by Initialitation, so it carries over from one round to the
            // next.
            if (timeCount >= timeToRemove)
            {
                timeCount = 0;
                if (fill - removePoints < 0)
                    fill = 0;
                else
                    fill -= removePoints;
            }
            bar.fillAmount = fill;
            // A startFill of 0 or 1 can end the round on its first active frame.
            if (fill >= 1)
            {
                StormBattleEvents.PressBarEnd.Invoke(true);
                start = false;
                active = false;
            }
            if (fill <= 0)
            {
                StormBattleEvents.PressBarEnd.Invoke(false);
                start = false;
                active = false;
            }
        }
        else
        {
            bar.enabled = false;
            background.enabled = false;
            text.SetActive(false);
            start = false;
        }
    }

    private void Initialitation()
    {
        bar.enabled = active;
        background.enabled = active;
        text.SetActive(active);
        fill = startFill;
        bar.fillAmount = fill;

        key = keyCode;

        // The label starts as A. Only A, S, D and W get their own letter, so any other key still
        // shows A.
        string keyText = "A";
        if (key == KeyCode.A)
            keyText = "A";
        if (key == KeyCode.S)
            keyText = "S";
        if (key == KeyCode.D)
            keyText = "D";
        if (key == KeyCode.W)
            keyText = "W";
        text.GetComponentInChildren<Text>().text = "Presiona la tecla " + keyText;
    }
}
