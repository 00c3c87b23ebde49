/*
 * Keeps CharacterStats' level and experience in step and shows them as a bar plus level text out
 * of 20. Every frame UpdateXpBar reads the next threshold from xpLevels and levels the player up
 * at most once per frame, carrying the excess over. On a level rise it shows Imagen with an
 * animation, which Update hides after 3.65 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class XpBarController : MonoBehaviour
{
    public Image currentXpBar;
    public Text ratioXpText;
    public GameObject Imagen;

    public float Xp;
    public float maxXp;
    public float xpToNextLevel;

    bool primera = true;

    public static XpBarController instance = null;



    public float tempLevel;
    public float tempPlayer;
    public Animator animator;
    private float timer;
    private bool timerReached;

    IEnumerator coroutine;
    void Start()
    {
        Imagen.SetActive(false);
        if (instance == null)
        {
            instance = this;
        }

    }

    void Update()
    {
        if (Imagen.activeSelf)
        {
            if (!timerReached)
            {
                timer += Time.deltaTime;
            }
            // The timer runs only while Imagen shows and is not reset by a further level-up, so a
            // second banner hides on the first one's schedule.
            if (!timerReached && timer > 3.65f)
            {
                Debug.Log(tempLevel);
                Imagen.SetActive(false);
                timer = 0;
                timerReached = false;
            }
        }
        

        UpdateXpBar();
    }
    

    void UpdateXpBar()
    {
        if (CharacterStats.instance.playerLevel == 20)
        {
            // Level 20 is the cap: the threshold becomes 10000000 and experience is zeroed every
            // frame.
            CharacterStats.instance.xpToNextLevel = 10000000;
           
            CharacterStats.instance.currentXp = 0;
        }
        else
        {
            // xpLevels needs an entry at playerLevel + 1. xpLeftToNextLevel is computed before any
            // level-up below, so it reflects a new level only on the next frame.
            CharacterStats.instance.xpToNextLevel = CharacterStats.instance.xpLevels[CharacterStats.instance.playerLevel + 1];
            CharacterStats.instance.xpLeftToNextLevel = CharacterStats.instance.xpToNextLevel - CharacterStats.instance.currentXp;

            CharacterStats.instance.timeToNext = false;
            if (CharacterStats.instance.playerLevel < 20)
            {
                // Needs strictly more than the threshold: level 3 with xpLevels[4] 100 and 130
                // experience becomes level 4 with 30 left and one more hability point.
                if (CharacterStats.instance.currentXp > CharacterStats.instance.xpToNextLevel)
                {
                    CharacterStats.instance.habilityPoints += 1;
                    CharacterStats.instance.playerLevel += 1;

                    CharacterStats.instance.currentXp = CharacterStats.instance.currentXp - CharacterStats.instance.xpToNextLevel;
                }
            }
            else if (CharacterStats.instance.playerLevel > 20)
            {
                CharacterStats.instance.xpToNextLevel = 10000000;
                CharacterStats.instance.playerLevel = 20;
            }
        }
        
        // The level is snapshotted on the first call and on the frame after each rise, and those
        // frames skip drawing the bar.
        if (primera)
        {
            tempLevel = CharacterStats.instance.xpToNextLevel;
            tempPlayer = CharacterStats.instance.playerLevel;
            primera = false;
        }
        else
        {
            float t_ratio;
            float xpToLevelUp = CharacterStats.instance.xpToNextLevel;

                // Fill is the share already earned: threshold 100 with 25 left gives 0.75.
                t_ratio = CharacterStats.instance.xpLeftToNextLevel / xpToLevelUp;

                t_ratio = 1 - t_ratio;
            currentXpBar.fillAmount = t_ratio;
            ratioXpText.text = CharacterStats.instance.playerLevel.ToString() + "/20";
            if (CharacterStats.instance.playerLevel > tempPlayer)
            {
                primera = true;
                Imagen.SetActive(true);
                animator.SetTrigger("ActivarImagen");
            }
            else
            {
                primera = false;
            }
        }
    }

   
}
