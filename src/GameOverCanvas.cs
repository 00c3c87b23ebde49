/*
 * Game-over button handlers that pass through to GameOverSelectionScript.instance to retry or quit
 * to the menu.
 */
using UnityEngine;

public class GameOverCanvas : MonoBehaviour
{
    public GameObject gameOverPanel;

    public void PlayAgain()
    {
        GameOverSelectionScript.instance.VolverAJugar();
    }

    public void Bye()
    {
        GameOverSelectionScript.instance.Salir();
    }
}
