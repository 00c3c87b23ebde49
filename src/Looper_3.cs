/*
 * Electric looper whose Attack hovers at a point stoppingDistance minus 0.1 above the player and
 * runs a bolt cycle through flags and coroutines: charge for delayAttacks, fire a bolt for
 * attackDuration, then wait coolDown before charging again. Charging particles appear once the
 * looper reaches the hover point; if it drifts away while charged, dischargeCo drops the charge
 * after dischargeTime.
 */
using System.Collections;
using NaughtyAttributes;
using UnityEngine;

public class Looper_3 : Looper
{
    private bool thunderReady = true;
    [BoxGroup("Attack")]
    public GameObject particlesFromLooper;
    [BoxGroup("Attack")]
    public GameObject shockThunder;
    [BoxGroup("Attack")]
    [Range(-10, 10)]
    public float attackOffsetX;
    [BoxGroup("Attack")]
    [Range(-10, 10)]
    public float attackOffsetY;
    [BoxGroup("Attack")]
    [Range(0, 60)]
    public float delayAttacks;
    [BoxGroup("Attack")]
    [Range(0, 60)]
    public float coolDown;
    [BoxGroup("Attack")]
    [Range(0, 60)]
    public float shockTime;
    [BoxGroup("Attack")]
    [Range(0, 100)]
    public float shockPorcentage;
    [BoxGroup("Attack")]
    [Range(0, 300)]
    public float attackDuration;
    [BoxGroup("Attack")]

    [Range(0, 300)]
    public float dischargeTime;
    private GameObject particlesInstance;

    private GameObject shockThunderInstance;
    private bool thunderChargeReady;
    private bool thunderCharging;
    private bool thunderDischarging;

    void Start()
    {
        base.Start();
        movement = LooperMovementType.patrol;
    }
    void Update()
    {
        base.Update();
    }
    public override void Attack()
    {
        // Steers toward the hover point on every call; HaveArrived with a 0.7 tolerance gates all
        // charging and firing.
        MoveToDirection(new Vector2(PlayerController.instance.transform.position.x, PlayerController.instance.transform.position.y + stoppingDistance - 0.1f));
        if (HaveArrived(new Vector2(PlayerController.instance.transform.position.x, PlayerController.instance.transform.position.y + stoppingDistance - 0.1f), .7f))
        {
            if (thunderReady)
            {
                // Particles stay until the bolt ends or the charge is discharged; both of those
                // paths destroy them.
                if (!particlesInstance)
                {
                    particlesInstance = Instantiate(particlesFromLooper, new Vector3(transform.position.x + attackOffsetX, transform.position.y + attackOffsetY, 0f), Quaternion.identity, transform);
                }
                // A bolt fires only after delayAttacks has passed since the charge began; one charge
                // coroutine runs at a time.
                if (!shockThunderInstance && thunderChargeReady)
                {
                    // The bolt settings are written to the prefab before Instantiate, so the new
                    // copy starts with them.
                    shockThunder.GetComponent<ElectricBolt>().shockTime = shockTime;
                    shockThunder.GetComponent<ElectricBolt>().shockForcePorcentage = shockPorcentage;
                    shockThunderInstance = Instantiate(shockThunder, new Vector3(transform.position.x + attackOffsetX, transform.position.y + attackOffsetY, 0f), Quaternion.identity, transform);
                    // durationCo clears thunderReady and thunderChargeReady at once, so later
                    // calls neither refire nor recharge until thunderCooldown resets them.
                    StartCoroutine(durationCo());
                }
                else if (!thunderCharging)
                {
                    thunderCharging = true;
                    StartCoroutine(thunderChargeCo());
                }
            }
        }
        else if (thunderChargeReady && !thunderDischarging)
        {
            thunderDischarging = true;
            StartCoroutine(dischargeCo());
        }
    }
    IEnumerator thunderChargeCo()
    {
        yield return new WaitForSeconds(delayAttacks);
        thunderCharging = false;
        thunderChargeReady = true;
    }
    IEnumerator thunderCooldown()
    {
        yield return new WaitForSeconds(coolDown);
        thunderReady = true;
        // Resetting the charge here means a fresh delayAttacks wait is needed before the next
        // bolt.
        thunderChargeReady = false;
    }
    IEnumerator durationCo()
    {
        thunderChargeReady = false;
        thunderReady = false;

        yield return new WaitForSeconds(attackDuration);
        shockThunderInstance.GetComponent<ElectricBolt>().stop();
        // Clearing shockThunderInstance lets the null check in Attack pass for the next cycle's
        // bolt.
        shockThunderInstance = null;
        Destroy(particlesInstance);
        StartCoroutine(thunderCooldown());
    }
    IEnumerator dischargeCo()
    {
        yield return new WaitForSeconds(dischargeTime);
        thunderDischarging = false;
        // Rechecked after the wait because the looper may have returned and fired meanwhile, and
        // durationCo then already cleared the charge.
        if(thunderChargeReady)
        {
            thunderChargeReady = false;
            Destroy(particlesInstance);
        }
    }
}
