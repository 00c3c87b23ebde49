using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class HooverAudio : MonoBehaviour
{

    public AudioSource musicIntro;
    public AudioSource musicLoop;

    // Start is called before the first frame update
    void Start()
    {
        musicIntro.Play();
        // The loop starts after the intro clip's length, so the two play back to back.
        musicLoop.PlayDelayed(musicIntro.clip.length);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
