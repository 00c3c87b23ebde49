/*
 * Keeps a platform-level energy value in step with PlatformPlayerStats and shows it as a filled
 * panel with a percentage. Until finish is set, Update reloads energy from the stats every frame
 * and removes one point about each second through SubstractEnergy, which clamps at zero and writes
 * the new value back.
 */
using UnityEngine;
using UnityEngine.UI;

public class Healthcontroller : MonoBehaviour
{
    public Image currentHealthPanel;
    public Text Percentage;
    public float EnergyLeft = 100f;
    public float MaxEnergy = 100f;
    public static Healthcontroller instance = null;

    public bool finish=false;
    private float timer;
    private bool timerReached;
    void Start()
    {
        // Overwritten on every Start, so the most recently started controller is the one reached
        // through it.
        instance = this;
    }

    
    void Update()
    {
        if (!finish)
        {
            EnergyLeft = PlatformPlayerStats.instance.Energy;
            MaxEnergy = PlatformPlayerStats.instance.maxEnergy;
            if (!timerReached)
            {
                timer += Time.deltaTime * 1;
            }
            if (!timerReached && timer > 1.0f)
            {
                SubstractEnergy(1);
                timer = 0;
                timerReached = false;
            }
        }
    }

    void UpdateHealthPanel()
    {
        float t_ratio = EnergyLeft / MaxEnergy;
        currentHealthPanel.fillAmount = t_ratio;

        Percentage.text = (t_ratio * 100).ToString("0") + "%";
    }

    public void SubstractEnergy(float Damage)
    {
        if (EnergyLeft - Damage < 0)
        {
            if (EnergyLeft == 0)
            {
                Damage = 0;
            }
            else
            {
                Damage = EnergyLeft;
            }
        }

        EnergyLeft -= Damage;
        PlatformPlayerStats.instance.Energy = EnergyLeft;

        // Red at a fifth of the maximum or below, e.g. 20 of 100; AddEnergy does not restore the
        // color.
        if(EnergyLeft <= MaxEnergy / 5)
        {
            currentHealthPanel.color = Color.red;
        }
        UpdateHealthPanel();



    }

    public void AddEnergy(float heal)
    {
        // Clipped to the maximum: 90 of 100 plus 25 ends at 100.
        if(EnergyLeft + heal > MaxEnergy)
        {
            if(EnergyLeft == MaxEnergy)
            {
                heal = 0;
            }

            heal = MaxEnergy - EnergyLeft;
        }

        EnergyLeft += heal;
        PlatformPlayerStats.instance.Energy = EnergyLeft;
        UpdateHealthPanel();
    }


}
