using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Escape toggles pause except in the Tutorial scene or after death. Pausing works by setting
/// Time.timeScale, so anything driven by scaled time stops with it.
/// </summary>
public class PauseMenu : MonoBehaviour
{
    public static bool isPaused;
    public GameObject pausePanel, cargarButton;
    public bool isDead;
    public static PauseMenu instance;
    // Start is called before the first frame update
    void Start()
    {
        // Each new PauseMenu replaces the static instance, so the most recently started one wins.
        instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        //Presionar esc para pausar el juego
        if(!isDead) {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (!SceneManager.GetActiveScene().name.Equals("Tutorial")) {
                    if (isPaused)
                    {
                        Resume();
                    } else
                    {
                        Pause();
                    }
                }
            }
        }

        // The load button is shown only while a save file exists, rechecked every frame the panel
        // is open so a fresh save appears at once.
        if (pausePanel.activeInHierarchy)
        {
            if (System.IO.File.Exists(Application.persistentDataPath + "/WarningDoNotOpenOrDelete.thorment"))
            {
                cargarButton.SetActive(true);
            }
            else
            {
                cargarButton.SetActive(false);
            }
        }
    }

   

    public void Resume()
    {
        //Quitar el panel de pausa
        pausePanel.SetActive(false);

        //Reanudar el tiempo de juego
        Time.timeScale = 1f;

        //Actualizar el valor de isPaused
        isPaused = false;
    }

    public void Pause()
    {
        //Desplegar el panel de pausa
        pausePanel.SetActive(true);
        
        //Quitar el tiempo de juego
        Time.timeScale = 0f;

        //Actualizar el valor de isPaused
        isPaused = true;
    }

    public void Save()
    {
        //Guardar la partida
        SaveAndLoad.instance.SaveData();

    }

    /// <summary>
    /// Time scale is restored before loading; otherwise the loaded game would start frozen at the
    /// paused value of 0.
    /// </summary>
    public void Load()
    {
        //Si tiene un archivo de guardado, cargar la partida de ese archivo
        if (System.IO.File.Exists(Application.persistentDataPath + "/WarningDoNotOpenOrDelete.thorment"))
        {
            Resume();
            SaveAndLoad.instance.LoadData();
        }
    }

    /// <summary>
    /// The menu scene would inherit a timeScale of 0 if it were not reset here.
    /// </summary>
    public void Menu()
    {
        Resume();
        SceneManager.LoadScene("MenuScene");
    }
}
