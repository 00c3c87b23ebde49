/*
 * Runs a Looper enemy with a melee punch, a charged earthquake and a weak point that the player
 * must hit to kill it. Attack punches when the player is within punchDistance and otherwise drives
 * the earthquake, which takes several calls: the first starts a cooldown and a charge coroutine
 * chain, and a later call, once that chain sets earthquakeChargeReady, spawns the wave and shakes
 * the camera. Each Update also moves or hides the weak point to match the animator's facing. Death
 * stops both attacks through the dying flag and the earthquake flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using NaughtyAttributes;

public class Looper2 : Looper
{
    #region Life
    [BoxGroup("Life")]
    public GameObject weakPoint;
    [BoxGroup("Life"), Range(1,20)]
    public int hitsToDestroy;
    #endregion

    #region FalconPunch
    [BoxGroup("FalconPunch"), Range(0f, 50f)]
    [Tooltip("Distancia para dar el golpe")]
    public float punchDistance;
    [BoxGroup("FalconPunch")]
    public GameObject punchSlash;
    [BoxGroup("FalconPunch"), MinMaxSlider(0f, 50f)]
    [Tooltip("Distancia del golpe")]
    public Vector2 punchDistanceFromBody;
    [BoxGroup("FalconPunch"), Range(0f, 100f)]
    public float damagePorcentagePunch;
    [BoxGroup("FalconPunch"), Range(0f, 100f)]
    [Tooltip("Tiempo de espera para el siguiente golpe")]
    public float punchWaitTime;
    #endregion

    #region Earthquake
    [BoxGroup("Earthquake")]
    public GameObject earthquake;
    [BoxGroup("Earthquake"), Range(0f, 50f)]
    public float earthquakeDistance;
    [BoxGroup("Earthquake"), Range(0f, 20f)]
    public float scale;
    [BoxGroup("Earthquake"), Range(0f, 100f)]
    public float shockForcePorcentage;
    [BoxGroup("Earthquake"), Range(0f, 20f)]
    public float delayBeforeEarthquake;
    [BoxGroup("Earthquake"), Range(0f, 20f)]
    public float earthquakeCoolDown;
    [BoxGroup("Earthquake")]
    public GameObject chargeParticles;
    [BoxGroup("Earthquake")]
    public bool canMoveWhileChargingEarthquake;
    [BoxGroup("Earthquake"), Range(0f, 60f)]
    public float shockTime;

    private GameObject instanciedEarthquake;
    private GameObject instancedPunchSlash;
    private GameObject instanciedChargeParticles;

    private float realentizacionJugadorAlChocar;
    private bool earthquakeReady = true;
    private bool earthquakeChargeReady = false;
    private bool beforeEarthquakeCoStarted = false;
    private bool earthquakeCharging = false;
    private bool punchReady = true;
    private bool dying = false;
    private LooperMovementType lastMovement;
    private bool cameraShakeCoStarted = false;
    #endregion

    // Start is called before the first frame update
    void Start()
    {
        base.Start();
        this.movement = LooperMovementType.patrol;
        // Pushes the configured hit count into the WeakPoint component, which decides when Death
        // is called.
        this.weakPoint.GetComponent<WeakPoint>().hitsToDestroy = this.hitsToDestroy;
    }

    // Update is called once per frame
    void Update()
    {
        base.Update();
        WeakPointController();
    }

    #region Attacks
    public override void Attack()
    {
        if (!dying)
        {
            // The punch is checked first, so while the player stays within punchDistance a
            // charging or charged earthquake is not released.
            if (Vector2.Distance(transform.position, PlayerController.instance.transform.position) <= punchDistance)
            {
                SuperPunch();
            }
            else if (Vector2.Distance(transform.position, PlayerController.instance.transform.position) <= earthquakeDistance
                    || earthquakeChargeReady
                    || beforeEarthquakeCoStarted
                    || earthquakeCharging)
            {
                // Also reached with the player beyond earthquakeDistance while any charge flag is
                // set, so a started earthquake is carried through.
                EarthquakeAttack();
            }
        }



    }

    private void SuperPunch()
    {
        if (!instancedPunchSlash && punchReady && !beforeEarthquakeCoStarted)
        {
            // Angle follows the animator's facing: left 0, down 90, right 180, up 270; any other
            // facing keeps 90.
            int angle = 90;
            if (animator.GetFloat("moveX") == -1 && animator.GetFloat("moveY") == 0)
            {
                angle = 0;
            }
            if (animator.GetFloat("moveX") == 0 && animator.GetFloat("moveY") == -1)
            {
                angle = 90;
            }
            if (animator.GetFloat("moveX") == 1 && animator.GetFloat("moveY") == 0)
            {
                angle = 180;
            }
            if (animator.GetFloat("moveX") == 0 && animator.GetFloat("moveY") == 1)
            {
                angle = 270;
            }

            // Example: 25 percent of a maxHP of 200 gives 50 damage, written onto the prefab's
            // PowerPunch so the new slash carries it.
            float maxLifePorcentage = (damagePorcentagePunch * CharacterStats.instance.maxHP) / 100;

            punchSlash.GetComponentInChildren<PowerPunch>().damage = maxLifePorcentage;
            // The slash is offset along the facing by the x and y of punchDistanceFromBody and
            // parented to this enemy; only one can exist and punchReady adds a cooldown of
            // punchWaitTime.
            instancedPunchSlash = Instantiate(punchSlash
                , transform.position + new Vector3(animator.GetFloat("moveX") * punchDistanceFromBody.x, animator.GetFloat("moveY") * punchDistanceFromBody.y, 0)
                , Quaternion.Euler(0, 0, angle)
                , this.transform);
            punchReady = false;
            StartCoroutine(PunchCoolDown());
        }
    }

    private void EarthquakeAttack()
    {
        // First phase: both the cooldown and the charge start here, so the cooldown counts from
        // the start of the charge, not from the release.
        if (!beforeEarthquakeCoStarted && earthquakeReady)
        {
            earthquakeReady = false;
            StartCoroutine(EarthquakeCoolDown());
            beforeEarthquakeCoStarted = true;
            StartCoroutine(beforeEarthquakeCo());
            this.earthquakeCharging = true;

            if (!canMoveWhileChargingEarthquake)
            {
                // Saves movement so attackMovement can be set back to it when the earthquake is
                // released.
                lastMovement = movement;
                this.attackMovement = LooperMovementType.idle;
            }
        }

        if (earthquakeChargeReady)
        {
            // Scale, shock strength and shock time are written onto the prefab before
            // instantiating so the new wave uses them.
            earthquake.transform.localScale = new Vector3(this.scale, this.scale, 1);
            earthquake.GetComponentInChildren<ExpansiveWave>().shockForcePorcentage = this.shockForcePorcentage;
            earthquake.GetComponentInChildren<ExpansiveWave>().shockTime = this.shockTime;
            instanciedEarthquake = Instantiate(earthquake, transform.position, Quaternion.identity);

            //VARIABLE SACUDIDA
            float distance = Vector2.Distance(transform.position, PlayerController.instance.transform.position);
            // Shake strength grows as the player gets closer: at distance 10 it is 100/10 = 10.
            // Beyond 20 there is no shake.
            distance = Mathf.Max(20 - distance, 0);
            
            earthquakeCharging = false;
            // Example: at 18 units the clamped value is 2, giving 2 * 2 / 10 = 0.4, so the shake
            // falls off quadratically toward 20 units.
            CameraShake.instance.StartCameraShake(0.5f, (distance * distance) / 10, 1f);
            earthquakeChargeReady = false;
            // Clearing these flags ends the cycle; a new charge can start once EarthquakeCoolDown
            // has also set earthquakeReady.
            beforeEarthquakeCoStarted = false;

            if (!canMoveWhileChargingEarthquake)
            {
                attackMovement = lastMovement;
            }
        }
    }
    #endregion

    #region WeakPoint
    private void WeakPointController()
    {
        if (weakPoint)
        {
            // Facing left shows the weak point 1.3 units to the right, facing right shows it 1.3
            // to the left, facing up shows it 0.61 above, and facing down hides it; other facings
            // leave it as it was.
            if (animator.GetFloat("moveX") == -1 && animator.GetFloat("moveY") == 0)
            {
                weakPoint.SetActive(true);
                weakPoint.transform.rotation = Quaternion.Euler(-10, 70, 0);
                weakPoint.transform.position = transform.position + new Vector3(1.3f, 0.5f, 0);
            }
            if (animator.GetFloat("moveX") == 0 && animator.GetFloat("moveY") == -1)
            {
                weakPoint.SetActive(false);
            }
            if (animator.GetFloat("moveX") == 1 && animator.GetFloat("moveY") == 0)
            {
                weakPoint.SetActive(true);
                weakPoint.transform.rotation = Quaternion.Euler(-10, -70, 0);
                weakPoint.transform.position = transform.position + new Vector3(-1.3f, 0.5f, 0);
            }
            if (animator.GetFloat("moveX") == 0 && animator.GetFloat("moveY") == 1)
            {
                weakPoint.SetActive(true);
                weakPoint.transform.rotation = Quaternion.Euler(0, 0, 0);
                weakPoint.transform.position = transform.position + new Vector3(0, 0.61f, 0);
            }
        }
    }
    #endregion

    #region Death
    public override void Death()
    {
        dying = true;
        // earthquakeReady false and beforeEarthquakeCoStarted true make the charge start condition
        // fail; Attack also checks dying, so a pending colorCo setting earthquakeChargeReady
        // releases nothing.
        this.earthquakeReady = false;
        this.beforeEarthquakeCoStarted = true;
        this.earthquakeChargeReady = false;
        Destroy(instanciedChargeParticles);
        this.cameraShakeCoStarted = false;
        PlayerController.instance.RegresarVelocidadJugador(realentizacionJugadorAlChocar);
        animator.SetTrigger("death");
        StartCoroutine(deathDelay(deathDelayTime));
    }


    #endregion

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player") || collision.gameObject.CompareTag("Looper"))
        {
            // Static while touching the player or another Looper, so the enemy cannot be pushed by
            // them; it turns Dynamic again on exit.
            this.rigidbody.bodyType = RigidbodyType2D.Static;
        }
    }
    private void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player") || collision.gameObject.CompareTag("Looper"))
        {
            this.rigidbody.bodyType = RigidbodyType2D.Dynamic;
        }
    }




    #region Coroutines
    /// <summary>
    /// Waits delayBeforeEarthquake with charge particles shown, then tints the sprite red and hands
    /// over to colorCo, which after 0.5 seconds turns it white and marks the charge ready.
    /// </summary>
    IEnumerator beforeEarthquakeCo()
    {
        if (chargeParticles && !instanciedChargeParticles)
        {
            instanciedChargeParticles = Instantiate(chargeParticles, transform.position, Quaternion.identity, transform);
        }

        yield return new WaitForSeconds(delayBeforeEarthquake);
        Destroy(instanciedChargeParticles);
        this.gameObject.GetComponent<SpriteRenderer>().color = Color.red;
        StartCoroutine(colorCo(0.5f));
    }

    IEnumerator colorCo(float time)
    {
        yield return new WaitForSeconds(time);
        this.gameObject.GetComponent<SpriteRenderer>().color = Color.white;
        this.earthquakeChargeReady = true;
    }

    IEnumerator EarthquakeCoolDown()
    {
        yield return new WaitForSeconds(this.earthquakeCoolDown);
        earthquakeReady = true;
    }

    IEnumerator PunchCoolDown()
    {
        yield return new WaitForSeconds(punchWaitTime);
        punchReady = true;
    }
    #endregion
}
