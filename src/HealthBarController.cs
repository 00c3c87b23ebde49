/*
 * Mirrors the player's hit points from CharacterStats every frame and drives the on-screen bar
 * from them. Update runs a one-second tick that drains points while the player is overclocking. It
 * also runs a shared accumulator that heals in daylight while the player stands still and drains
 * at night or in darkness. TakeDamage and HealDamage clamp each change, write the result back to
 * CharacterStats and refresh the bar, so CharacterStats keeps the stored value.
 */
using NaughtyAttributes;
using UnityEngine;
using UnityEngine.UI;

public class HealthBarController : MonoBehaviour
{
    public Image currentHealthbar;
    public Text ratioText;
    public float hitPoint;
    private float maxHitPoint;
    /// <summary>
    /// Set in Start only while null, so the first instance to start keeps it; PlayerController
    /// reaches TakeDamage and HealDamage through it.
    /// </summary>
    public static HealthBarController instance = null;


    private float waitTime;
    public float startWaitTime;
    private void Start()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
    void Update()
    {
        //======================================Daño=por=overcloking===============================================
        hitPoint = CharacterStats.instance.currentHP;
        maxHitPoint = CharacterStats.instance.maxHP;


        if (!timerReached)
        {
            timer += Time.deltaTime;
        }
        // The leftover fraction past one second is dropped on reset, so ticks land slightly over a
        // second apart. With maxHP 100 the drain continues only while currentHP exceeds 10; after
        // that overclocking and its bonus are switched off.
        if (!timerReached && timer > 1.0f)
        {
            if (PlayerController.instance.overcloking)
            {
                if (CharacterStats.instance.currentHP > CharacterStats.instance.maxHP / 10)
                {
                    TakeDamage(2);
                }
                else
                {
                    PlayerController.instance.overcloking = false;
                    PlayerController.instance.overclokingBonus = 0;
                }
            }
            timer = 0;
            timerReached = false;
        }
        //=====================generacion=de=vida======================
        if (DayNightCycle.isDay && !GameManager.instance.darkness && PlayerController.instance.movement.x == 0 && PlayerController.instance.movement.y == 0)
        {
            cont += Time.deltaTime;
            if (cont >= tiempoDeRestauracionDeEnergia)
            {
                cont = 0;
                HealDamage(energiaRestauradaPorSol);
            }
        }

        // Both energy branches share cont, and their conditions never hold in the same frame, so
        // time built up under one carries into the other after a switch; while the player moves in
        // daylight neither runs and cont holds.
        if (!DayNightCycle.isDay || GameManager.instance.darkness)
        {
            cont += Time.deltaTime;
            if (cont >= tiempoDePerdidaDeEnergia)
            {
                TakeDamage(energiaPerdidaPorOscuridad);
                cont = 0;
            }
        }

    }

    public void UpdateHealthBar()
    {
        if (GameOverSelectionScript.instance != null && !GameOverSelectionScript.instance.isDead)
        {
            // e.g. 42 of 60 gives fill 0.7 and the text 70%.
            float t_ratio = hitPoint / maxHitPoint;
            currentHealthbar.fillAmount = t_ratio;

            ratioText.text = (t_ratio * 100).ToString("0") + "%";

        }

    }
    public void TakeDamage(float Damage)
    {
        if (GameOverSelectionScript.instance != null && !GameOverSelectionScript.instance.isDead)
        {
            // Damage is clipped to the remaining points: hitPoint 1 hit for 2 ends at 0, never
            // below.
            if (hitPoint - Damage < 0)
            {
                if (hitPoint == 0)
                {
                    Damage = 0;
                }
                else
                {
                    Damage = hitPoint;
                }
            }

            hitPoint -= Damage;
            CharacterStats.instance.currentHP = hitPoint;
            UpdateHealthBar();


        }

    }
    public void HealDamage(float heal)
    {
        // Healing is clipped to the gap below the maximum: 95 of 100 healed by 10 ends at 100.
        if (hitPoint + heal > maxHitPoint)
        {
            if (hitPoint == maxHitPoint)
            {
                heal = 0;
            }
            heal = maxHitPoint - hitPoint;
        }

        hitPoint += heal;
        CharacterStats.instance.currentHP = hitPoint;
        UpdateHealthBar();
    }

    [BoxGroup("Energia")][Range(0f, 100f)] public int energiaRestauradaPorSol;
    [BoxGroup("Energia")][Range(0f, 100f)] public float tiempoDeRestauracionDeEnergia;
    [BoxGroup("Energia")][Range(0f, 100f)] public int energiaPerdidaPorOscuridad;
    [BoxGroup("Energia")][Range(0f, 100f)] public float tiempoDePerdidaDeEnergia;
    private float cont;
    private float timer;
    private bool timerReached;
}
