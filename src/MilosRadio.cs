/*
 * Plays a playlist track while the player is inside this trigger and stops it when they leave.
 * Each entry moves to the next slot. On entry it also gives the first tier of each of three tool
 * lines whenever the player holds no tier of that line.
 */
using UnityEngine;

public class MilosRadio : MonoBehaviour
{
    public AudioClip[] musicPlaylist = new AudioClip[10];

    AudioSource musicPlayer;

    /// <summary>
    /// Starts at -1 so that the first entry increments it to 0 and plays the first slot.
    /// </summary>
    public int musicIndex = -1;

    public BoxCollider2D safeZone;
    // Start is called before the first frame update

    void Start()
    {
        musicPlayer = GetComponent<AudioSource>();

        musicPlayer.volume = 0;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            

            musicIndex++;

            // With 10 slots, the index wraps from 9 back to 0.
            if (musicIndex >= musicPlaylist.Length)
            {
                musicIndex = 0;
            }

            // An empty slot sends playback back to slot 0, not on to the next filled slot.
            if (musicPlaylist[musicIndex] == null)
            {
                   
                musicIndex = 0;
            }
            musicPlayer.clip = musicPlaylist[musicIndex];
            musicPlayer.volume = 0.5f;

            musicPlayer.Play();

            // Each check looks items up by name and adds the LV1 item only if none of its three
            // tiers is owned. Re-entering therefore never duplicates a tool the player holds at
            // any tier.
            if (!GameManager.instance.ContainsItems(GameManager.instance.GetItemDetails("Hoover LV1")) &&
                !GameManager.instance.ContainsItems(GameManager.instance.GetItemDetails("Hoover LV2")) &&
                !GameManager.instance.ContainsItems(GameManager.instance.GetItemDetails("Hoover LV3")))
            {
                GameManager.instance.AddItem("Hoover LV1", 1);
            }
            if (!GameManager.instance.ContainsItems(GameManager.instance.GetItemDetails("hacha lv1")) &&
                !GameManager.instance.ContainsItems(GameManager.instance.GetItemDetails("Motosierra")) &&
                !GameManager.instance.ContainsItems(GameManager.instance.GetItemDetails("Sable Laser")))
            {

                GameManager.instance.AddItem("hacha lv1", 1);
            }
            if (!GameManager.instance.ContainsItems(GameManager.instance.GetItemDetails("Pico LV1")) &&
                !GameManager.instance.ContainsItems(GameManager.instance.GetItemDetails("Pico Hidraulico")) &&
                !GameManager.instance.ContainsItems(GameManager.instance.GetItemDetails("Taladro")))
            {
                GameManager.instance.AddItem("Pico LV1", 1);
            }
        }
    }

    public void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            // Volume is zeroed as well as stopped, which matches Start, where the source stays
            // silent until the player enters.
            musicPlayer.volume = 0;
            musicPlayer.Stop();
        }
    }
}
