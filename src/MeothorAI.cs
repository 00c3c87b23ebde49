/*
 * Runs a boss that stays centred on the main camera and, while idle, picks one of two attacks at
 * random every two seconds. Each attack sets isAttacking and the animator's AttackIdentifier to 1,
 * spawns projectiles from delayed coroutines, shakes the camera through the shared shake
 * component, and clears both values after a fixed delay. Setting finished stops new attacks and
 * stops the camera following.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MeothorAI : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, so it is null until then; other scripts reach the boss through it.
    /// </summary>
    public static MeothorAI instance;
    public GameObject MeothorBall;
    public GameObject Trail;
    public GameObject MeothorFist;
    public GameObject PointPrefab;
    public float respawnTime = 5.0f;
    public bool finished;
    public PlatformCameraShake shake;

    private float timer;
    public Animator anim;
    bool timerReached;
    private void Start()
    {
        instance = this;
        anim = this.GetComponent<Animator>();
        transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, 0);
    }

    // Update is called once per frame
    void Update()
    {
        if (!finished)
        {
        if (!isAttacking)
        {
        if (!timerReached)
        {
            // Time counts only while idle, so each two-second wait starts after the previous
            // attack ends.
            timer += Time.deltaTime * 1;
        }
        if (!timerReached && timer > 2)
        {
            // Random.value lies between 0 and 1, so each attack is picked about half the time;
            // timer is reset right away.
            if ((Random.value > 0.5))
            {
                SpawnBall();
            } else
            {
                StartCoroutine(WaitToFinish());
            }
            timer = 0;
            timerReached = false;
        }
        }
            
            transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, 0);
        }
    }

    public bool isAttacking;
    /// <summary>
    /// Ball attack: the camera shakes for 4 seconds, a ball drops after 1.6 seconds, and the boss
    /// goes idle after 4 seconds, because both coroutines run side by side.
    /// </summary>
    public void SpawnBall()
    {
        isAttacking = true;
        StartCoroutine(shake.CameraShake(4f, .1f));
        anim.SetInteger("AttackIdentifier", 1);
        StartCoroutine(waitforInstantiate1());
        StartCoroutine(wait1Anim());
    }

    /// <summary>
    /// Random.Range with ints excludes the upper bound, so direction is 1 to 4, one per side, and default
    /// is never reached.
    /// </summary>
    public void SpawnFist()
    {

        var direction = Random.Range(1, 5);
        GameObject fist;
        Vector3 where;
        switch (direction)
        {
            // Each case spawns the fist 25 units past one camera edge, at up to 10 units along
            // that edge. It sets the fist's z rotation for that side and puts a yellow marker 12
            // units inward on the fist's path.
            case 1:
                where = new Vector3((Camera.main.transform.position.x + (Random.Range(-10f, 10f))), (Camera.main.transform.position.y + 25), 0);
                fist = Instantiate(MeothorFist, where, Quaternion.identity);
                fist.transform.eulerAngles = new Vector3(0, 0, -90);
                fist.GetComponent<MeothorFist>().AttackFromUp();
                // For a camera at (0,0) and an offset of 3, the fist starts at (3,25), moves down
                // at 20 units per second, and the marker sits at (3,13).
                GameObject point1 = Instantiate(PointPrefab);
                point1.GetComponent<SpriteRenderer>().color = Color.yellow;
                point1.transform.position = new Vector2(fist.transform.position.x, fist.transform.position.y - 12);
                break;
            case 2:
                where = new Vector3((Camera.main.transform.position.x + (Random.Range(-10f, 10f))), (Camera.main.transform.position.y - 25), 0);
                fist = Instantiate(MeothorFist, where, Quaternion.identity);
                fist.transform.eulerAngles = new Vector3(0, 0, 90);
                fist.GetComponent<MeothorFist>().AttackFromDown();
                GameObject point2 = Instantiate(PointPrefab);
                point2.GetComponent<SpriteRenderer>().color = Color.yellow;
                point2.transform.position = new Vector2(fist.transform.position.x, fist.transform.position.y + 12);
                break;
            case 3:
                where = new Vector3((Camera.main.transform.position.x - 25), (Camera.main.transform.position.y + (Random.Range(-10f, 10f))), 0);
                fist = Instantiate(MeothorFist, where, Quaternion.identity);
                fist.transform.eulerAngles = new Vector3(0, 0, 0);
                fist.GetComponent<MeothorFist>().AttackFromLeft();
                GameObject point3 = Instantiate(PointPrefab);
                point3.GetComponent<SpriteRenderer>().color = Color.yellow;
                point3.transform.position = new Vector2(fist.transform.position.x + 12, fist.transform.position.y);
                break;
            case 4:
                where = new Vector3((Camera.main.transform.position.x + 25), (Camera.main.transform.position.y + (Random.Range(-10f, 10f))), 0);
                fist = Instantiate(MeothorFist, where, Quaternion.identity);
                fist.transform.eulerAngles = new Vector3(0, 0, 180);
                fist.GetComponent<MeothorFist>().AttackFromRight();
                GameObject point4 = Instantiate(PointPrefab);
                point4.GetComponent<SpriteRenderer>().color = Color.yellow;
                point4.transform.position = new Vector2(fist.transform.position.x - 12, fist.transform.position.y);
                break;
            default:
                break;
        }
    }

    IEnumerator waitforInstantiate1()
    {
        yield return new WaitForSeconds(1.6f);
        // The ball's x is a world value from -8 to 8, not offset by the camera, while its y is 15
        // above the camera.
        Vector3 where = new Vector3((Random.Range(-8f, 8f)), (Camera.main.transform.position.y + 15), 0);
        Instantiate(MeothorBall, where, Quaternion.identity);
    }

    IEnumerator wait1Anim()
    {
        yield return new WaitForSeconds(4f);
        anim.SetInteger("AttackIdentifier", 0);
        isAttacking = false;
    }

    /// <summary>
    /// The two SpawnFist calls roll their sides separately, so both fists can come from the same
    /// side.
    /// </summary>
    IEnumerator waitforInstantiate2()
    {
        yield return new WaitForSeconds(2f);
        StartCoroutine(shake.CameraShake(4f, .1f));
        SpawnFist();
        SpawnFist();
    }

    /// <summary>
    /// Fist attack: the 5-second wait runs alongside waitforInstantiate2, so the fists appear 2
    /// seconds in and the boss goes idle 3 seconds after that.
    /// </summary>
    IEnumerator WaitToFinish()
    {
        isAttacking = true;
        anim.SetInteger("AttackIdentifier", 1);
        StartCoroutine(waitforInstantiate2());
        yield return new WaitForSeconds(5f);
        anim.SetInteger("AttackIdentifier", 0);
        isAttacking = false;
    }
}
