/*
 * Drives a boss that hovers 11 units above the camera at the followed body's x position. Every 5
 * seconds of hovering it picks, at random, either dropping a projectile or a chain of dives. In a
 * dive, flyAttack aims at a marker beside the target, MoveTopoint1 launches after 1.3 s, and
 * MoveTopoint2 either dives again or hands over to TeleportingAnim, which returns the boss to
 * hovering through PosicionOriginal. isAttacking pauses the timer, the hovering and the facing
 * updates for the whole chain. Touching the player applies a four-second slow, and that slow is
 * shared with IceEagleAI through realentizadoHasta.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IceEagleAI : MonoBehaviour
{
    [Header("Parametros de Inteligencia de Aguila")]
    [SerializeField][Range(0,5)] public int numeroDeAtaquesVoladores = 2;

    public GameObject proyectilPrefab;
    public GameObject PointPrefab;
    public Rigidbody2D objectToFollow;
    [SerializeField] [Range(0,10)]public float respawnTime;

    Rigidbody2D thisRb;
    float inicio;
    float timer = 0;
    private bool timerReached;
    Vector3 originalScale;
    Animator anim;

    bool isAttacking;
    int contadorataques;

    public static IceEagleAI instance;

    /// <summary>
    /// PlatformHivernStone sets this on a win. From then on Update does nothing, but FixedUpdate
    /// still flips the sprite.
    /// </summary>
    public bool finished = false;

    void Start()
    {
        instance = this;
        anim = GetComponent<Animator>();
        originalScale = transform.localScale;
        thisRb = GetComponent<Rigidbody2D>();

    }

    // Update is called once per frame
    void Update()
    {
        if (finished)
        {

        }
        else
        {
            if (!isAttacking)
            {
                if (!timerReached)
                {
                    // The timer only advances while the eagle is not attacking, so time spent
                    // diving does not count toward the next attack.
                    timer += Time.deltaTime * 1f;
                }
                if (!timerReached && timer > 5f)
                {
                    // The odds are even: a Random.value above 0.5 drops a projectile, and anything
                    // else starts a dive chain.
                    if (Random.value > 0.5)
                    {
                        spawnAttack();
                    }
                    else
                    {
                        flyAttack();
                    }
                    // The timer is reset as soon as an attack starts. A projectile attack leaves
                    // isAttacking false, so the next 5 seconds are counted while it plays out.
                    timer = 0;
                    timerReached = false;
                }
                // Snaps to the hover spot every frame while idle. During a dive this is skipped,
                // so the rigidbody's velocity moves the eagle.
                transform.position = new Vector2(objectToFollow.transform.position.x, Camera.main.transform.position.y + 11);
            }
        }
    }

    private void FixedUpdate()
    {
        // Faces right while the hero is at x ≤ 0 and the eagle is idle, otherwise left; a dive
        // keeps the facing that flyAttack chose.
        if (objectToFollow.transform.position.x <= 0 && !isAttacking)
        {
            VoltearALaDerecha();
        }
        else if (!isAttacking)
        {
            VoltearALaIzquierda();
        }
    }
    void spawnAttack()
    {
        anim.SetInteger("AttackIdentifier", 1);
        // The projectile appears one second later at the eagle's position, and the animation
        // identifier returns to 0 half a second after that.
        StartCoroutine(Attack1Wave());
        StopCoroutine(Attack1Wave());
    }

    IEnumerator Attack1Wave()
    {
        yield return new WaitForSeconds(1);
        Instantiate(proyectilPrefab).transform.position = new Vector2(transform.position.x, transform.position.y);
        StartCoroutine(Wait());
    }

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(0.5f);
        anim.SetInteger("AttackIdentifier", 0);
    }
    
    /// <summary>
    /// Each contact starts one of these. Four seconds later it ends the slow and destroys every
    /// object tagged realentizadoparticles.
    /// </summary>
    IEnumerator EsperarANoRealentizar()
    {
        yield return new WaitForSeconds(4);
        // A later hit keeps the hero slowed for its own four seconds.
        if (Time.time < IceEagleAttack1.realentizadoHasta)
            yield break;
        PlatformPlayerController.instance.realentizado = false;

        foreach (GameObject item in GameObject.FindGameObjectsWithTag("realentizadoparticles"))
        {
            Destroy(item);
        }
    }

    /// <summary>
    /// Picks a side at random, drops a marker 4 to 6 units to that side of the target at the
    /// target's height, turns to face it, tilts along the line to it, and then starts the timed
    /// dive.
    /// </summary>
    void flyAttack()
    {
        isAttacking = true;
        float offSetx = 0;

        if (Random.value > 0.5)
        {
            offSetx = Random.Range(4f, 6f);
            VoltearALaIzquierda();
        }
        else
        {
            offSetx = Random.Range(-4f, -6f);
            VoltearALaDerecha();
        }
        // For example, with the target at x 10 and offSetx 5, the marker goes to x 5, on the
        // target's left, which matches the left flip above. A negative offset puts the marker on
        // the right.
        Vector3 point = new Vector3(objectToFollow.transform.position.x - offSetx, objectToFollow.transform.position.y, objectToFollow.transform.position.z);
        GameObject clone =  Instantiate(PointPrefab);
        clone.transform.position = point;

        // This is the angle of the vector from the eagle to the marker. It is used as the z
        // rotation so the sprite points along the dive.
        var angle = AnguloEntreDosPuntos.CalcularAngulo(point, transform.position);
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, angle);
        StartCoroutine(MoveTopoint1(clone.transform.position));
    }

    IEnumerator StartAnimation()
    {
        yield return new WaitForSeconds(0.5f);
        anim.SetInteger("AttackIdentifier", 2);
    }
    /// <summary>
    /// Timeline of one dive: animation identifier 2 at 0.5 s, launch at 1.3 s, then MoveTopoint2
    /// another 1.2 s later.
    /// </summary>
    IEnumerator MoveTopoint1(Vector3 point)
    {
        StartCoroutine(StartAnimation());
        yield return new WaitForSeconds(1.3f);
        // Aims from wherever the eagle is after the wind-up, at 50 units per second.
        thisRb.velocity = (point - transform.position).normalized * 50;
        StartCoroutine(MoveTopoint2());
    }

    IEnumerator MoveTopoint2()
    {
        yield return new WaitForSeconds(1.2f);

        anim.SetInteger("AttackIdentifier", 0);

        // With numeroDeAtaquesVoladores at 2, the count goes 0 to 1 to 2 over the first two
        // follow-ups, so there are three dives before teleporting. In general a chain has
        // numeroDeAtaquesVoladores plus one dives.
        if (contadorataques < numeroDeAtaquesVoladores)
        {
            flyAttack();
            contadorataques++;
        }
        else
        {
            StartCoroutine(TeleportingAnim());
            // Resetting the count here gives the next chain the same number of dives.
            contadorataques = 0;
        }

    }
    IEnumerator LastWait()
    {
        yield return new WaitForSeconds(0.1f);
        anim.SetInteger("AttackIdentifier", 3);
    }
    /// <summary>
    /// Clears the dive tilt at once, sets identifier 3 after 0.1 s, and after 1 s returns to
    /// hovering.
    /// </summary>
    IEnumerator TeleportingAnim()
    {
        anim.SetInteger("AttackIdentifier", 0);
        StartCoroutine(LastWait());
        transform.eulerAngles = new Vector3(0, 0, 0);
        yield return new WaitForSeconds(1f);
        PosicionOriginal();
    }
    /// <summary>
    /// Flipping works from the scale captured in Start, so the prefab's own size is kept and only
    /// the sign of x changes.
    /// </summary>
    public void VoltearALaDerecha()
    {
        transform.localScale = new Vector3(originalScale.x, originalScale.y, originalScale.z);
    }
    public void VoltearALaIzquierda()
    {
        transform.localScale = new Vector3(-originalScale.x, originalScale.y, originalScale.z);
    }

    /// <summary>
    /// Leaves a red marker at the hover spot and clears isAttacking, so the next Update snaps the
    /// eagle back there and the 5-second timer starts counting again.
    /// </summary>
    public void PosicionOriginal()
    {
        var clone = Instantiate(PointPrefab);
        clone.GetComponent<SpriteRenderer>().color = Color.red;
        clone.transform.position = new Vector2(objectToFollow.transform.position.x, Camera.main.transform.position.y + 11);
        anim.SetInteger("AttackIdentifier", 0);
        isAttacking = false;
    }

    /// <summary>
    /// Contact with the eagle's body only slows the player; unlike the projectile, it takes no
    /// energy.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Platform Player")
        {
            PlatformPlayerController.instance.realentizado = true;
            PlatformPlayerController.instance.startRealentizadoParticles();
            // The new end time is written before the timer starts, so any older timer from either
            // script sees that a later hit is pending and leaves the slow on.
            IceEagleAttack1.realentizadoHasta = Time.time + 4;
            StartCoroutine(EsperarANoRealentizar());
            StopCoroutine(EsperarANoRealentizar());
        }
    }
}
