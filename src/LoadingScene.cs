/*
 * Loads a scene asynchronously behind a loading screen, showing the progress as a percentage.
 * After the load it waits a given number of seconds before hiding the screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingScene : MonoBehaviour
{
    [SerializeField] private Text percentText;
    [SerializeField] private Image progressImage;
    public GameObject LoadingScreen;
    public void LoadLevel(string levelToLoad, float segundosAEsperarDespuesDeCarga)
    {
        // The fill is set to 1 at the start and the end and is not updated during loading.
        progressImage.fillAmount = 1;
        StartCoroutine(LoadScene(levelToLoad, segundosAEsperarDespuesDeCarga));
    }

    IEnumerator LoadScene(string levelToLoad, float segundosAEsperarDespuesDeCarga)
    {

       LoadingScreen.SetActive(true);
        AsyncOperation loading = SceneManager.LoadSceneAsync(levelToLoad, LoadSceneMode.Single);
        // While activation is held back, Unity stops progress at 0.9 and isDone stays false.
        loading.allowSceneActivation = false;
        while (!loading.isDone)
        {    
            // Example: a progress of 0.45 shows "45%".
            percentText.text = string.Format("{0}%", loading.progress * 100);

            if (loading.progress >= 0.9f)
            {
                // Allowing activation at 0.9 lets the load finish, so the loop can end.
                loading.allowSceneActivation = true;
            }

            yield return null;
        }
        percentText.text = "100%";
        progressImage.fillAmount = 1;
        StartCoroutine(Wait3SecondsToSeeJohnWick(loading,segundosAEsperarDespuesDeCarga));
    }

    IEnumerator Wait3SecondsToSeeJohnWick(AsyncOperation loading, float segundosAEsperarDespuesDeCarga)
    {
        // WaitForSeconds uses scaled time, so the screen stays up for as long as timeScale is 0.
        yield return new WaitForSeconds(segundosAEsperarDespuesDeCarga);
        loading.allowSceneActivation = true;
        LoadingScreen.SetActive(false);
    }
}
