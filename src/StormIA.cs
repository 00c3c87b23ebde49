/*
 * Runs the storm boss battle. After a 4.3-second opening, Update calls IntelligentAttacks whenever
 * ableAttack is set; each call starts one round and clears the flag. A round ends in AttacksDelay,
 * which spawns a weak point; attacks are re-enabled 3 seconds after that weak point's lifetime, so
 * the cycle is round, weak point, next round. DeathRayBlender spawns death rays from preset
 * DeathRayBlenderData entries, while wind attacks push the player until a PressBar result or a
 * fall ends them. Damage comes in through TakeDamage: at half life the mountain transition starts,
 * and at 15 or less the platform final battle loads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using NaughtyAttributes;


public class StormIA : MonoBehaviour
{
    #region Reference Variables
    /// <summary>
    /// The kinds of attack handed to StormAttack components and dispatched by InstantiateAttack.
    /// </summary>
    public enum Attacks
    {
        WindAttack,
        DeathRayAttack
    };
    public Animator MountainAnimator;

    [BoxGroup("Prefabs")]
    public GameObject WindAttackPrefab;
    [BoxGroup("Prefabs")]
    public GameObject DeathRayPrefab;
    private GameObject WindInstance;
    private List<GameObject> DeathRayInstances;
    [BoxGroup("Prefabs")]
    public GameObject WeakPointPrefab;

    [BoxGroup("Life")]
    public float maxLife;
    public float currentLife;


    /// <summary>
    /// windActive holds the player at unit speed against windDirection. impulse throws the player
    /// at 21 times that speed for about 0.17 seconds.
    /// </summary>
    private bool windActive=false;
    private bool impulse=false;
    /// <summary>
    /// A unit vector chosen from the current wind attack's key, for example (-1, 0) for A. The
    /// player is pushed the opposite way.
    /// </summary>
    private Vector2 windDirection;

    /// <summary>
    /// A fixed spawn position, z rotation and key for each of the four wind directions.
    /// </summary>
    private List<WindAttackData> windAttackDatas;

    /// <summary>
    /// The death ray patterns that rounds after the second draw from by index.
    /// </summary>
    private List<DeathRayBlenderData> deathRayBlenderDatas;

    private bool ableAttack;
    private float maxDamagePerWeakPoint;
    private float TimeBettwenAttacks;
    private float roundAttackTotalTime;
    #endregion

    #region Nuevos Ataques
    /// <summary>
    /// Time built up during an impulse; reaching 0.17 ends the impulse.
    /// </summary>
    private float cont=0;
    /// <summary>
    /// Counts the rounds started by IntelligentAttacks. Rounds 0 and 1 are fixed; later rounds are
    /// random and their target level grows with this value.
    /// </summary>
    private int round = 0;
    /// <summary>
    /// Indexes into deathRayBlenderDatas that make up the current round's sequence.
    /// </summary>
    private List<int> indexes;
    private int currentIndex = 0;
    /// <summary>
    /// Makes sure the final-phase transition starts only once.
    /// </summary>
    private bool fase3 = false;

    #endregion

    #region Initialize
    /// <summary>
    /// Listeners are added in Awake, so they are in place before Start begins the battle.
    /// </summary>
    void Awake()
    {
        StormBattleEvents.PressBarEnd.AddListener(WindAttackResult);
        StormBattleEvents.PlayerFelt.AddListener(StopWindAttack);
    }
    void Start()
    {
        currentLife = maxLife;
        windDirection = new Vector2(0, 0);
        windAttackDatas = new List<WindAttackData>();
        windAttackDatas.Add(new WindAttackData(new Vector2(330, 560), 270, KeyCode.A));
        windAttackDatas.Add(new WindAttackData(new Vector2(390, 560), 90, KeyCode.D));
        windAttackDatas.Add(new WindAttackData(new Vector2(360, 530), 0, KeyCode.S));
        windAttackDatas.Add(new WindAttackData(new Vector2(360, 590), 180, KeyCode.W));
        deathRayBlenderDatas = new List<DeathRayBlenderData>();
        deathRayBlenderDatas.Add(new DeathRayBlenderData(1, 14, 0, 0, false, false));
        deathRayBlenderDatas.Add(new DeathRayBlenderData(1, 14, 20, 4, true, false));
        deathRayBlenderDatas.Add(new DeathRayBlenderData(1, 14, -50f, 1f, true, false));
        deathRayBlenderDatas.Add(new DeathRayBlenderData(2, 14, 0, 0, false, false));
        deathRayBlenderDatas.Add(new DeathRayBlenderData(2, 14, 30f, 5f, true, false));
        deathRayBlenderDatas.Add(new DeathRayBlenderData(2, 14, 30f, 5f, true, true));
        deathRayBlenderDatas.Add(new DeathRayBlenderData(3, 14, 45f, 5f, true, false));
        deathRayBlenderDatas.Add(new DeathRayBlenderData(3, 14, 45f, 5f, true, true));
        deathRayBlenderDatas.Add(new DeathRayBlenderData(4, 14, 30f, 5f, true, false));
        deathRayBlenderDatas.Add(new DeathRayBlenderData(4, 14, 40f, 5f, true, true));
        deathRayBlenderDatas.Add(new DeathRayBlenderData(5, 14, 20f, 5f, true, false));
        DeathRayInstances = new List<GameObject>();
        maxDamagePerWeakPoint = 30;
        ableAttack = false;
        TimeBettwenAttacks = 8;
        CameraShake.instance.StartCameraShake(2.5f,6,2);
        // Attacks wait 4.3 seconds, a little longer than the 2.5-second opening shake.
        StartCoroutine(AbleAttackCo(4.3f));
    }
    #endregion

    #region Actualizar cada instante
    void Update()
    {
        if (ableAttack)
        {
            IntelligentAttacks();
        }


        if (windActive)
        {
            // Velocity is overwritten every frame, so while the wind is active the player moves at
            // speed 1 opposite windDirection.
            PlayerController.instance.rigidbody.velocity = new Vector2(windDirection.x * -1, windDirection.y * -1);

        }

        if (impulse)
        {
            cont += Time.deltaTime;
            PlayerController.instance.rigidbody.velocity = new Vector2(windDirection.x * -21, windDirection.y * -21);
        }


        if (cont >= .17f)
        {
            cont = 0;
            impulse = false;
        }

        
    }
    #endregion

    #region Attack Patterns
    private void Attack()
    {
        StopAllAttacks();
        int r = 0;
        roundAttackTotalTime = 0;
        // At full life a round has 4 attacks. Otherwise Random.Range(4, 7) gives 4 to 6, plus one
        // for every 100 life lost, plus one. For example, with 250 lost the result is 4 to 6 plus
        // 3, which is 7 to 9.
        if (currentLife == maxLife)
        {
            r = 4;
        }
        else
        {
            r = Random.Range(4, 7);
            r += (int)((maxLife - currentLife) / 100) + 1;
        }

        for (int i = 0; i < r; i++)
        {
            int type = Random.Range(0, 2);
            if (type == 0)
            {
                GameObject newAttack = new GameObject();
                // Integer Random.Range, so the time is 2 to 26 seconds.
                float time = Random.Range(2, 27);
                newAttack.AddComponent<StormAttack>().SetValues(time, Attacks.DeathRayAttack);
                roundAttackTotalTime += time;
            }
            if (type == 1)
            {
                float time = Random.Range(10, 15);
                GameObject newAttack = new GameObject();
                newAttack.AddComponent<StormAttack>().SetValues(time, Attacks.WindAttack);
                roundAttackTotalTime += time;
            }

        }
        // Adds 12 seconds after the summed attack times before the weak point appears.
        roundAttackTotalTime += 12;
        ableAttack = false;
        StartCoroutine(AttacksDelay(roundAttackTotalTime));

    }

    private void IntelligentAttacks()
    {


        // Round 0 fires one ray for 10 seconds and brings the weak point after 16 seconds.
        if (round == 0)
        {
            DeathRayBlender(new DeathRayBlenderData(1, 10, 0, 0, false, false));
            StartCoroutine(AttacksDelay(16));
        }
            
        // Round 1 fires a wind attack together with two rays and brings the weak point after 23
        // seconds.
        if (round == 1)
        {
            GameObject newAttack = new GameObject();
            float time = Random.Range(10, 15);
            newAttack.AddComponent<StormAttack>().SetValues(time, Attacks.WindAttack);
            DeathRayBlender(new DeathRayBlenderData(2, 20, 0, 0, false, false));
            StartCoroutine(AttacksDelay(23));
        }

        if (round > 1)
        {
            indexes = new List<int>();
            int r;
            int levelSum = 0;
            bool picking = true;
            int count = 0;
            // Random patterns are added until their level sum reaches round*5. A sum above
            // round*5+11 drops one random pick and the loop keeps going. For example, round 3
            // accepts sums from 15 to 26. After more than 10 passes, one last random pick is added
            // and the loop stops, so the sum can then fall outside that range.
            while(picking)
            {
                r = Random.Range(0, deathRayBlenderDatas.Count);
                indexes.Add(r);
                levelSum += deathRayBlenderDatas[r].GetLevel();
                if (levelSum >= round*5)
                {
                    if(levelSum > (round*5) + 11)
                    {
                        int dropIndex = Random.Range(0, indexes.Count);
                        levelSum -= deathRayBlenderDatas[indexes[dropIndex]].GetLevel();
                        indexes.RemoveAt(dropIndex);
                        if (levelSum >= round * 5 && levelSum <= round * 5 + 11)
                        {
                            picking = false;
                        }
                    }
                    else
                    {
                        picking = false;
                    }
                  

                    
                }

                if(count > 10)
                {
                    r = Random.Range(0, deathRayBlenderDatas.Count);
                    indexes.Add(r);
                    picking = false;
                
                }

                count += 1;
            }


            int timeAttack = 14;
            int timeBetweenAttacks = 3;
            // Starts the sequence at currentIndex. Each step waits timeAttack plus
            // timeBetweenAttacks, 17 seconds, before the next pattern.
            SequenceAttack(currentIndex, timeAttack, timeBetweenAttacks);



        }

        round += 1;
        // Cleared so Update does not start another round; AbleAttackCo sets it again after the
        // weak point.
        ableAttack = false;

    }


    /// <summary>
    /// Does not use its list or nWindAttacks. It runs the sequence from currentIndex over the
    /// stored indexes.
    /// </summary>
    public void SequenceAttack(List<int> indexes, int nWindAttacks, int timeAttack, int timeBetweenAttacks)
    {
        SequenceAttack(currentIndex, timeAttack, timeBetweenAttacks);
        return;
    }

    private void SequenceAttack(int index, int timeAttack, int timeBetweenAttacks)
    {
        // After the last pattern, the weak point comes 2 seconds later.
        if (index >= indexes.Count)
        {
            Debug.Log("Fin round: " + round);
            StartCoroutine(AttacksDelay(2));
            return;
        }

        Debug.Log("Index: " + index + " max: " + indexes.Count);
        // Two independent draws of 1 or 2 match half the time, so about every other step adds a
        // 3.5-second wind attack.
        if (Random.Range(1, 3) == Random.Range(1, 3))
        {
            Debug.Log("va haber VIENTO PERRAA");
            GameObject newAttack = new GameObject();
            newAttack.AddComponent<StormAttack>().SetValues(3.5f, StormIA.Attacks.WindAttack);
        }

        DeathRayBlender(deathRayBlenderDatas[indexes[index]]);
        index++;
        StartCoroutine(nextAttack(index, timeAttack, timeBetweenAttacks));
    }

    #endregion

    #region Wind Pattern

    public void WindAttack()
    {
        // Picks one of the four directions at random. windDelay turns on the push and the PressBar
        // 1.3 seconds later.
        InstantiateWind(windAttackDatas[Random.Range(0, windAttackDatas.Count)]);
        StartCoroutine(windDelay());
    }

    private void InstantiateWind(WindAttackData windAttack)
    {
        Destroy(WindInstance);
        WindInstance = Instantiate(WindAttackPrefab, windAttack.GetPosition(), Quaternion.Euler(new Vector3(0, 0, windAttack.GetRotation())));
        GameObject.FindGameObjectWithTag("PressBar").GetComponent<PressBar>().keyCode = windAttack.GetKey();
        if (windAttack.GetKey() == KeyCode.A)
        {
            windDirection = new Vector2(-1, 0);
        }
        if (windAttack.GetKey() == KeyCode.D)
        {
            windDirection = new Vector2(1, 0);
        }
        if (windAttack.GetKey() == KeyCode.S)
        {
            windDirection = new Vector2(0, -1);
        }
        if (windAttack.GetKey() == KeyCode.W)
        {
            windDirection = new Vector2(0, 1);
        }
        // Sets the player's facing along windDirection, against the push.
        PlayerController.instance.animator.SetFloat("moveX", windDirection.x);
        PlayerController.instance.animator.SetFloat("moveY", windDirection.y);
        

    }

    /// <summary>
    /// Called by PressBarEnd. A failed press gives the player the strong impulse, and either result
    /// ends the wind.
    /// </summary>
    private void WindAttackResult(bool success)
    {




        if (!success)
        {
            impulse = true;



        }
        StopWindAttack();
    }

    /// <summary>
    /// Also called by PlayerFelt, so a fall ends the wind and sets the player back to walking.
    /// </summary>
    private void StopWindAttack()
    {
        Destroy(WindInstance);
        windActive = false;
        PlayerController.instance.action = Actions.PlayerAction.caminar;
        GameObject.FindGameObjectWithTag("PressBar").GetComponent<PressBar>().active = false;
    }
    #endregion

    #region DeathRay Pattern

    public void DeathRayAttack()
    {
        // A single random ray lives 10 to 24 seconds. Its speed range narrows as currentLife
        // rises: at 300 life the range is -25 to 25.
        DeathRayPrefab.GetComponent<DeathRay>().lifeTime = Random.Range(10, 25);
        DeathRayPrefab.GetComponent<DeathRay>().activeLifeTime = true;
        DeathRayPrefab.GetComponent<DeathRay>().rotate = true;
        DeathRayPrefab.GetComponent<DeathRay>().rotationSpeed = Random.Range(-55f + currentLife / 10f, 55f - currentLife / 10f);
        DeathRayInstances.Add(Instantiate(DeathRayPrefab, GameObject.FindGameObjectWithTag("Pivot").transform.position, Quaternion.Euler(new Vector3(0, 0, Random.Range(-180, 180)))));
    }
    private void StopAllAttacks()
    {
        StopAllDeathRays();
        StopWindAttack();


    }

    private void DeathRayBlender(DeathRayBlenderData data)
    {
        DeathRayBlender(data.n, data.lifeTime, data.speed, data.rotate, data.rotateTimeDelay, data.intercalate);
    }
    private void DeathRayBlender(int n,float lifeTime,float speed=0, bool rotate=false,float rotateTimeDelay=1.5f, bool intercalate=false)
    {
        float rotation = 0;
        // Integer division: n = 4 gives 45 degrees and n = 7 gives 25, so the n rays spread over
        // half a turn starting at 0.
        float offset = 180/n;
        // Values are written to the prefab before each Instantiate so the clones copy them. The
        // prefab keeps whatever values were set last.
        DeathRayPrefab.GetComponent<DeathRay>().lifeTime = lifeTime;
        DeathRayPrefab.GetComponent<DeathRay>().activeLifeTime = true;
        DeathRayPrefab.GetComponent<DeathRay>().rotate = false;
        // Rays spawn without rotating. StartDeathRaysRotatation turns on rotate after
        // rotateTimeDelay for rays whose canRotate is set.
        if (rotate)
        {
            DeathRayPrefab.GetComponent<DeathRay>().canRotate = true;
            StartCoroutine(StartDeathRaysRotatation(rotateTimeDelay));
        }
        else
        {
            DeathRayPrefab.GetComponent<DeathRay>().canRotate = false;
        }
            
        bool forward = true;
        for (int i = 0; i < n; i++)
        {
            // forward flips before the first ray, so with intercalate the first ray turns at
            // -speed and the signs alternate after that.
            if (intercalate)
                forward = !forward;
            if (forward)
            {
                DeathRayPrefab.GetComponent<DeathRay>().rotationSpeed = speed;
            }
            else
            {
                DeathRayPrefab.GetComponent<DeathRay>().rotationSpeed = speed*-1;
            }
            DeathRayPrefab.GetComponent<DeathRay>().rotationZ = rotation;
            // Every spawned ray is stored so StopAllDeathRays and the rotation coroutine can reach
            // it.
            DeathRayInstances.Add(Instantiate(DeathRayPrefab, GameObject.FindGameObjectWithTag("Pivot").transform.position, Quaternion.Euler(new Vector3(0, 0, rotation))));
            rotation += offset;
        }
    }


    public void StopAllDeathRays()
    {
        // Rays that were already destroyed throw MissingReferenceException when accessed and are
        // skipped.
        foreach (GameObject obj in DeathRayInstances)
        {
            try
            {
                obj.GetComponent<DeathRay>().Stop();
            }
            catch (MissingReferenceException)
            {

            }


        }
    }
    #endregion

    #region DeathRay Rotation
    private IEnumerator StartDeathRaysRotatation(float time)
    {
        yield return new WaitForSeconds(time);
        // Acts on every ray in the list whose canRotate is set, including rays spawned by earlier
        // calls.
        foreach (GameObject obj in DeathRayInstances)
        {
            try
            {
                if (obj.GetComponent<DeathRay>().canRotate)
                {
                    obj.GetComponent<DeathRay>().rotate = true;
                }
               
            }
            catch (MissingReferenceException)
            {

            }

        }
    }
    #endregion


    #region WeakPoint
    private void InstantiateWeakPoint()
    {
        Instantiate(WeakPointPrefab, GameObject.FindGameObjectWithTag("Pivot").transform.position, Quaternion.Euler(new Vector3(0, 0, Random.Range(-180, 180))));
        // Attacks resume 3 seconds after the prefab's lifetime, even if damage destroys the weak
        // point earlier.
        StartCoroutine(AbleAttackCo(WeakPointPrefab.GetComponentInChildren<StormWeakPoint>().time+3));
    }

    #endregion



    #region Util′s Methods



    public void InstantiateAttack(Attacks attack)
    {

        if (attack == Attacks.DeathRayAttack)
        {
            DeathRayAttack();
        }



        if (attack == Attacks.WindAttack)
        {
            WindAttack();
        }
    }
    public void TakeDamage(float Damage)
    {
        // Life never goes below 0. With 10 left and 30 damage, currentLife becomes 0 and the
        // damage is dropped.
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
        // This runs on every hit at or below half life, so TransitionFase2 fires again each time.
        if (currentLife <= maxLife / 2)
        {
            Transition();
        }
        // 15 is a fixed threshold that does not depend on maxLife.
        if (currentLife <= 15 && !fase3)
        {
            ableAttack = false;
            fase3 = true;
            StartCoroutine(TransitionFinalFase());
        }
    }


    private void Transition()
    {
        StormBattleEvents.TransitionFase2.Invoke();
        MountainAnimator.SetBool("Transition", true);

    }
    #endregion


    #region Corrutines



    /// <summary>
    /// Ends a round: it waits, then spawns the weak point, which in turn re-enables attacks.
    /// </summary>
    private IEnumerator AttacksDelay(float time)
    {
        yield return new WaitForSeconds(time);

        InstantiateWeakPoint();
    }

    private IEnumerator AbleAttackCo(float time)
    {
        yield return new WaitForSeconds(time);
        ableAttack = true;
        
    }

    /// <summary>
    /// The 1.3-second gap lets the wind object appear before the push starts and the PressBar turns
    /// on.
    /// </summary>
    private IEnumerator windDelay()
    {
        yield return new WaitForSeconds(1.3f);
        windActive = true;
        PlayerController.instance.action = Actions.PlayerAction.noAction;



        PlayerController.instance.animator.SetInteger("action", (int)Actions.PlayerAction.viento); 
        GameObject.FindGameObjectWithTag("PressBar").GetComponent<PressBar>().active = true;

    }

    /// <summary>
    /// Waits for the current pattern plus the gap before starting the next step.
    /// </summary>
    private IEnumerator nextAttack(int index, int timeAttack, int timeBetweenAttacks)
    {
        yield return new WaitForSeconds(timeBetweenAttacks + timeAttack);
        SequenceAttack(index, timeAttack, timeBetweenAttacks);
    }

    private IEnumerator TransitionPause()
    {
        ableAttack = false;
        yield return new WaitForSeconds(2.5f);
        StormBattleEvents.TransitionFase2.Invoke();
        MountainAnimator.SetBool("Transition", true);
        yield return new WaitForSeconds(5);
        ableAttack = true;
    }

    private IEnumerator TransitionFinalFase()
    {
        CameraShake.instance.StartCameraShake(2.1f,11,2);
        yield return new WaitForSeconds(2f);
        // Sets 3 lives for the platform stage before LoadingScene loads it.
        GameManager.instance.GetComponent<PlataformLifes>().plataformLives = 3;
        
        GameObject.FindGameObjectWithTag("canvas").GetComponent<LoadingScene>().LoadLevel("PlataformFinalBattle", 2f);
    }
    #endregion




}
