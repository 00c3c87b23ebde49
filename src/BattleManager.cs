/*
 * Runs the player's side of a battle. Protection drains every frame at a set rate, and once it
 * hits zero all remaining life is taken, which ends the battle as a loss through BattleResult.
 * Start attaches PlayerBattleBehaviours to the player, reads max HP from CharacterStats, finds the
 * bars and labels by tag, and equips the first hoover among the held items. Other scripts call
 * TakeDamage, AddHealth, AddProtection and ChangeDamagePerSecond, and each change redraws its bar
 * through UpdateHealthBar or UpdateProtectionBar.
 */
using UnityEngine;
using UnityEngine.UI;
using NaughtyAttributes;

public class BattleManager : MonoBehaviour
{
    [BoxGroup("Configiracion Proteccion")]
    [Range(0f, 100f)]
    public float damagePerSecondPorcentage;

    public GameObject Hoover1;
    public GameObject Hoover2;
    public GameObject Hoover3;

    private Image health;
    private Image proteccion;
    private Image hooverImage;
    private Text healthTxt;
    private Text proteccionTxt;

    private int maxHealth;
    private int maxProtection;

    private float currentLife;
    private float currentProtection;

    [HideInInspector]
    public bool playerAlive;

    private float damagePerSecond;

    private void Start()
    {
        PlayerController.instance.gameObject.AddComponent<PlayerBattleBehaviours>();
        playerAlive = true;
        // Must be set before damagePerSecond is derived from it below.
        maxProtection = 100;
        maxHealth = GameManager.instance.GetComponent<CharacterStats>().maxHP;
        currentLife = maxHealth;
        currentProtection = maxProtection;
        hooverImage = GameObject.FindGameObjectWithTag("Image").GetComponent<Image>();
        proteccion = GameObject.FindGameObjectWithTag("Proteccion").GetComponent<Image>();
        health = GameObject.FindGameObjectWithTag("HP").GetComponent<Image>();
        healthTxt = GameObject.FindGameObjectWithTag("healthTxt").GetComponent<Text>();
        proteccionTxt = GameObject.FindGameObjectWithTag("ProteccionTxt").GetComponent<Text>();
        proteccion.fillAmount = 1;
        health.fillAmount = 1;
        damagePerSecond = GetAmount(damagePerSecondPorcentage, maxProtection);
        // Runs after hooverImage is found, since Equip writes its sprite.
        EquipHoover();
    }

    void Update()
    {
        if (playerAlive)
        {
            // Scaled by frame time so the rate is per second. The drain stops once UpdateHealthBar
            // clears playerAlive.
            TakeProtectionDamage(damagePerSecond * Time.deltaTime);
        }
    }

    private void EquipHoover()
    {
        // Walks the held items in order and equips the first hoover found, whatever its level.
        // With no hoover held, the tool and icon are left as they were.
        foreach (string item in GameManager.instance.itemsHeld)
        {
            if (item == "Hoover LV1")
            {
                Equip(Hoover1);
                break;
            }
            if (item == "Hoover LV2")
            {
                Equip(Hoover2);
                break;
            }
            if (item == "Hoover LV3")
            {
                Equip(Hoover3);
                break;
            }
        }
    }

    private void Equip(GameObject item)
    {
        PlayerController.instance.tool = item.GetComponent<Item>().prefabInScene;
        hooverImage.sprite = item.GetComponent<Item>().itemSprite;
    }

    /// <summary>
    /// Truncates to an int, e.g. 37.6 of 80 gives 3760 / 80 = 47.
    /// </summary>
    public static int GetPorcentage(float currentValue, float maxValue)
    {
        return (int)(currentValue * 100 / maxValue);
    }

    public static float GetAmount(float porcentage, float value)
    {
        return (porcentage * value) / 100;
    }

    public void TakeDamage(float Damage)
    {
        // Damage that would take life below zero sets it to exactly zero instead. If life is
        // already zero, nothing changes.
        if (currentLife - Damage < 0)
        {
            if (currentLife == 0)
            {
                Damage = 0;
            }
            else
            {
                Damage = 0;
                currentLife = 0;
            }
        }
        currentLife -= Damage;

        // Integer division: with maxHealth 103 the threshold is 20, so the bar turns red at 20
        // life or less.
        if (currentLife <= (maxHealth / 5))
        {
            health.color = Color.red;
        }

        UpdateHealthBar();
    }

    public void TakeProtectionDamage(float Damage)
    {
        if (currentProtection - Damage < 0)
        {
            if (currentProtection == 0)
            {
                Damage = 0;
            }
            else
            {
                Damage = 0;
                currentProtection = 0;
            }
        }
        currentProtection -= Damage;

        if (currentProtection <= (maxProtection / 5))
        {
            proteccion.color = Color.red;
        }

        UpdateProtectionBar();
    }

    public void AddProtection(float value)
    {
        if (currentProtection + value > maxProtection)
        {
            currentProtection = maxProtection;
        }
        else
        {
            currentProtection += value;
        }

        UpdateProtectionBar();
    }

    public void AddHealth(float value)
    {
        if (currentLife + value > maxHealth)
        {
            currentLife = maxHealth;
        }
        else
        {
            currentLife += value;
        }

        UpdateHealthBar();
    }

    private void UpdateHealthBar()
    {
        healthTxt.text = (GetPorcentage(currentLife, maxHealth)).ToString() + "%";
        // Uses the truncated percentage, so the fill moves in steps of 0.01.
        health.fillAmount = GetPorcentage(currentLife, maxHealth) / 100f;

        if (currentLife <= 0)
        {
            playerAlive = false;
            GameObject.FindGameObjectWithTag("BattleResult").GetComponent<BattleResult>().BattleEnds(false);
        }
    }

    private void UpdateProtectionBar()
    {
        proteccionTxt.text = (GetPorcentage(currentProtection, maxProtection)).ToString() + "%";
        proteccion.fillAmount = GetPorcentage(currentProtection, maxProtection) / 100f;

        // Empty protection costs all remaining life. That runs UpdateHealthBar, which clears
        // playerAlive and reports the loss.
        if (currentProtection <= 0)
        {
            TakeDamage(currentLife);
        }
    }

    public void ChangeDamagePerSecond(float nexPorcentage)
    {
        // The new percentage is taken of maxProtection, as in Start.
        damagePerSecond = GetAmount(nexPorcentage, maxProtection);
    }
}
