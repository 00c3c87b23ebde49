/*
 * Plays a menu sound through the controller's audio source, except that the first call after
 * disableOnce is set is skipped.
 */
using UnityEngine;

public class AnimatorFunctions : MonoBehaviour
{
    [SerializeField]
    private MenuButtonController menuButtonController;

    public bool disableOnce;

    private void PlaySound(AudioClip whichSound)
    {
        if (disableOnce)
            disableOnce = false;
        else
            menuButtonController.audioSource.PlayOneShot(whichSound);
    }
}
