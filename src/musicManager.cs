/*
 * A coroutine plays random playlist tracks forever, with half of a random gap before each track
 * and the rest after it. Update mutes playback in some scenes and after death, and restores volume
 * 0.1 everywhere else.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class musicManager : MonoBehaviour
{
    
    public AudioClip[] musicPlaylist;

    public AudioSource musicPlayer;

    public int musicIndex;

    public int midTime;

    public string sceneName;

    public bool siDeberiaSonar;
    // Start is called before the first frame update

    void Start()
    {
        


        musicPlayer = GetComponent<AudioSource>();

        musicPlayer.volume = 0.1f;

        StartCoroutine("SwitchSong");
    }

    // Update is called once per frame
    void Update()
    {
        sceneName = SceneManager.GetActiveScene().name;
        // The checks use Contains, so any scene whose name includes one of these strings is muted
        // too.
        if(!sceneName.Contains("Ice-Eagle") && !sceneName.Contains("Meothor") && !sceneName.Contains("FinalStorm") && !sceneName.Contains("MenuScene") && !GameOverSelectionScript.instance.isDead)
        {
            siDeberiaSonar = true;
            musicPlayer.volume = 0.1f;
        } else
        {
            siDeberiaSonar = false;
            musicPlayer.volume = 0;
        }
    }

    private IEnumerator SwitchSong()
    {
        while (true)
        {
            musicIndex = Random.Range(0, musicPlaylist.Length);

            // A null slot is skipped without waiting, and a new index is drawn in the same frame.
            if (musicPlaylist[musicIndex] != null)
            {
                musicPlayer.clip = musicPlaylist[musicIndex];

                // midTime runs from 5 to 299 seconds. Integer division halves it: with 7, play
                // starts after 3 seconds and the next track follows 3 seconds after the clip ends.
                midTime = Random.Range(5, 300);

                yield return new WaitForSeconds(midTime /2);

                musicPlayer.Play();


                yield return new WaitForSeconds((midTime/2) + musicPlaylist[musicIndex].length);
            }

        }
    }
}
