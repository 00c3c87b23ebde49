/*
 * Watches the player's HP. When it reaches exactly 0, it plays death music and starts a coroutine
 * that stops time, disables the player and shows the game-over panel. VolverAJugar restores 100 HP
 * and respawns the player at (390, 420) in CrazyJungle, loading that scene if needed. Salir
 * restores the same state and loads MenuScene. alreadyStarted keeps the coroutine from starting
 * twice, and isDead ends the HP check once the panel is up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class GameOverSelectionScript : MonoBehaviour
{
    public static GameOverSelectionScript instance;
    bool hasChanged;
    public bool isDead;
    bool alreadyStarted = false;
    public AudioSource deathMusic;

    private void Start()
    {
        // Always overwritten by the most recent Start, unlike the null-checked singletons
        // elsewhere.
        instance = this;
    }

    private void Update()
    {
       


        // Only a value equal to 0 triggers this. A value below 0 does not.
        if (CharacterStats.instance.currentHP == 0 && isDead == false)
        {
            deathMusic.volume = 0.5f;
            deathMusic.Play();


            if (alreadyStarted == false)
            {
                alreadyStarted=true;
                StartCoroutine(DEATHCO());
            }
            

            
        }
    }

    public void VolverAJugar()
    {
        deathMusic.Stop();
        GameObject.FindGameObjectWithTag("canvas").GetComponent<GameOverCanvas>().gameOverPanel.SetActive(false);
        // HP is set to a fixed 100 here, not to maxHP.
        CharacterStats.instance.currentHP = 100;
        HealthBarController.instance.hitPoint = 100;
        if (!SceneManager.GetActiveScene().name.Equals("CrazyJungle"))
        {
            // When the player is in another scene, TeleportedScene carries the target scene and
            // position across the load. In CrazyJungle the player is moved directly instead.
            TeleportedScene.instance.sceneToTeleport = "CrazyJungle";
            TeleportedScene.instance.positionToTeleport = new Vector3(390, 420, 0);
            TeleportedScene.instance.isTeleporting = true;
            GameObject.FindGameObjectWithTag("canvas").GetComponent<LoadingScene>().LoadLevel("CrazyJungle", 0.1f);
        }
        else
        {
            PlayerController.instance.transform.position = new Vector3(390, 420, 0);
        }
        // DEATHCO set timeScale to 0. The loading screen waits with WaitForSeconds, which uses
        // scaled time, so timeScale has to be 1 again.
        Time.timeScale = 1;
        hasChanged = false;
        PauseMenu.instance.isDead = false;
        alreadyStarted = false;
        PlayerController.instance.action = Actions.PlayerAction.caminar;
        isDead = false;
    }

    public void Salir()
    {

        deathMusic.Stop();
        CharacterStats.instance.currentHP = 100;
        HealthBarController.instance.hitPoint = 100;
        PlayerController.instance.action = Actions.PlayerAction.caminar;
        alreadyStarted = false;
        Time.timeScale = 1;
        GameObject.FindGameObjectWithTag("canvas").GetComponent<GameOverCanvas>().gameOverPanel.SetActive(false);
        PauseMenu.instance.isDead = false;
        GameObject.FindGameObjectWithTag("canvas").GetComponent<LoadingScene>().LoadLevel("MenuScene", 0.01f);
        isDead = false;
    }

    IEnumerator DEATHCO()
    {
        try
        {
            // Throws a NullReferenceException when no STORM-tagged object exists. The catch lets
            // the death sequence go on.
            GameObject.FindGameObjectWithTag("STORM").GetComponent<StormMovement>().InstantVanish();
        }
        catch (System.NullReferenceException) { }
        // This wait still runs at normal speed, because timeScale is set to 0 only afterwards.
        yield return new WaitForSeconds(0.2f);
        // Moves the player's body 2 units down before disabling the player.
        PlayerController.instance.rigidbody.position = new Vector2(PlayerController.instance.rigidbody.position.x, PlayerController.instance.rigidbody.position.y - 2);
        PlayerController.instance.action = Actions.PlayerAction.DISACTIVE;
        GameObject.FindGameObjectWithTag("canvas").GetComponent<GameOverCanvas>().gameOverPanel.SetActive(true);
        PauseMenu.instance.isDead = true;
        Time.timeScale = 0;
        isDead = true;

        if (GameObject.FindGameObjectWithTag("canvas").GetComponent<GameOverCanvas>().gameOverPanel.activeSelf == true && hasChanged == true)
        {
            CharacterStats.instance.currentHP = CharacterStats.instance.maxHP;
            HealthBarController.instance.hitPoint = CharacterStats.instance.maxHP;
            Time.timeScale = 1;
            GameObject.FindGameObjectWithTag("canvas").GetComponent<GameOverCanvas>().gameOverPanel.SetActive(false);
        }
        // Raised at the end of the sequence whether or not the panel was closed just above.
        ThormentEvents.GameOver.Invoke();
    }
}
