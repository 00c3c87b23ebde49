using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Mirrors the storm timer from Tormenta each frame and sets the Animator's "restarting" bool while
/// the total time is at or below zero.
/// </summary>
public class StormClock : MonoBehaviour
{
    Text clock;
    // Start is called before the first frame update
    void Start()
    {
        clock = GetComponentInChildren<Text>();
        clock.text = GameManager.instance.GetComponent<Tormenta>().GetTime();
    }

    // Update is called once per frame
    void Update()
    {
        clock.text = GameManager.instance.GetComponent<Tormenta>().GetTime();

        if(GameManager.instance.GetComponent<Tormenta>().GetTotalTime() <= 0)
        {
            GetComponent<Animator>().SetBool("restarting", true);
        } else
        {
            GetComponent<Animator>().SetBool("restarting", false);
        }
    }
}
