/*
 * Aims a laser from an enemy at the player and damages the player near its end point.
 * Inisialitation must run first, since it fetches the LineRenderer and creates the two-point array
 * the other methods read. While Accion has set GO, each InUpdate keeps the tool above the enemy,
 * tests hits and particles at the end point, and after the start delay swings the end point toward
 * the player and redraws the line. DisActive switches it off, removes the particles, pulls the end
 * point back to the enemy and rearms the delay.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using NaughtyAttributes;

public class EnemyHoover : ITool
{
    #region
    [BoxGroup("Configuracion"), Range(0f, 100f)]
    public float shootRange;

    [BoxGroup("Configuracion"), Range(0f, 20f)]
    public float aimSpeed;

    [BoxGroup("Configuracion"), Range(0f, 20f)]
    public float shootDelay;

    [BoxGroup("Configuracion")]
    public GameObject particleFromHoover;

    [BoxGroup("Configuracion")]
    public GameObject particleOnCollide;

    [HideInInspector]
    private float currentShootRange;
    private LineRenderer line;
    private bool GO;
    private Vector3[] linePoints;

    [HideInInspector]
    public Transform enemyTransform;

    private GameObject particleFromHooverInstance;
    private GameObject particleOnCollideInstance;
    private float shootCountDelay;
    #endregion

    #region HUpdate
    public override void InUpdate()
    {
        if (GO)
        {
            // Counts down from shootDelay; only DisActive and Inisialitation refill it, so the
            // delay applies once per activation.
            shootCountDelay -= Time.deltaTime;

            transform.position = new Vector3(enemyTransform.position.x, enemyTransform.position.y+1.1f, 0);
            // Runs before the end point is moved, so hits are tested at last frame's end point,
            // which during the delay is still where DisActive or Inisialitation left it.
            Collisions();
            if (shootCountDelay <= 0)
            {
                line.enabled = true;
                linePoints[0] = transform.position;
                linePoints[1] = EndOfLaser();
                LaserDistance();
                line.SetPositions(linePoints);
            }


        }
        else
        {
            line.enabled = false;
        }
    }
    #endregion

    #region Laser
    private void Collisions()
    {
        #region Colissions
        // Anything within 1 unit of the end point counts; colliders with the listed tags are
        // dropped first so only the remaining ones decide whether there is a hit.
        List<Collider2D> golpeados = new List<Collider2D>(Physics2D.OverlapCircleAll(linePoints[1], 1f));
        golpeados.RemoveAll(
            x => x.CompareTag("Looper")
            || x.CompareTag("MainCamera")
            || x.CompareTag("EnemyHoover")
            || x.CompareTag("Hacha")
            || x.CompareTag("Pico")
            || x.CompareTag("Wrasp")
            || x.CompareTag("Water")
        );
        bool hit = golpeados.Count >= 1;
        #endregion

        #region Shooting
        if (hit)
        {

            if (SearchForPlayer(golpeados))
            {
                HealthBarController.instance.TakeDamage(this.damage * Time.deltaTime);
            }
        }
        #endregion

        #region Particles
        if (particleFromHoover && !particleFromHooverInstance)
        {
            particleFromHooverInstance = Instantiate(
                particleFromHoover
                , new Vector3(
                    PlayerController.instance.transform.position.x
                    , PlayerController.instance.transform.position.y
                    , 0)
                , Quaternion.identity
                , transform);
        }
        if (particleFromHooverInstance)
        {
            particleFromHooverInstance.GetComponent<Rigidbody2D>().position = transform.position;
        }






        // The impact particles appear only after the start delay, once something is hit, and are
        // moved with the end point until nothing is hit.
        if (particleOnCollide && !particleOnCollideInstance && hit && shootCountDelay <= 0)
        {
            particleOnCollideInstance = Instantiate(particleOnCollide, linePoints[1], Quaternion.identity, transform);
        }
        if (particleOnCollideInstance && hit)
        {
            particleOnCollideInstance.GetComponent<Transform>().position = linePoints[1];
        }

        if (!hit && particleOnCollideInstance)
        {
            Destroy(particleOnCollideInstance);
        }
        #endregion
    }

    private bool SearchForPlayer(List<Collider2D> objs)
    {
        foreach (Collider2D golpeado in objs)
        {
            if (golpeado.CompareTag("Player"))
            {
                return true;
            }
        }
        return false;
    }
    private Vector3 EndOfLaser()
    {
        Vector3 targetPosi = PlayerController.instance.transform.position;

        Vector2 punto = targetPosi - transform.position;
        // Vector2.Angle is unsigned, from 0 to 180, so the sign of the y offset makes angles below
        // the tool negative. Example: player straight below, offset (0, -3), gives 90 * -1 = -90.
        float signo = punto.y >= 0 ? 1 : -1;
        float angulo = Vector2.Angle(Vector2.right, punto) * signo;
        // Rotating a point currentShootRange to the right of the tool by that angle yields the
        // point at that distance along the direction to the player; for -90 it is (x, y - range).
        targetPosi = RotatePointAroundPivot(
            new Vector2(
                transform.position.x + currentShootRange
                , transform.position.y),
            transform.position,
            Quaternion.AngleAxis(angulo, new Vector3(0, 0, 1)));

        // With t = deltaTime*aimSpeed, a fast aim or long frame reaching 1 snaps straight to the
        // target.
        targetPosi = new Vector3(
            Mathf.Lerp(linePoints[1].x, targetPosi.x, Time.deltaTime * aimSpeed),
            Mathf.Lerp(linePoints[1].y, targetPosi.y, Time.deltaTime * aimSpeed),
            Mathf.Lerp(linePoints[1].z, targetPosi.z, Time.deltaTime * aimSpeed)
        );


        return targetPosi;
    }
    private void LaserDistance()
    {
        float distanciaJugadorMonstruo = Vector2.Distance(enemyTransform.position, PlayerController.instance.transform.position);
        // Measured from the enemy, not from the raised tool. Example: with shootRange 8, a
        // distance of 5 gives 5 and a distance of 12 gives 8.
        if (distanciaJugadorMonstruo <= shootRange)
        {
            currentShootRange = distanciaJugadorMonstruo;
        }
        else
        {
            currentShootRange = shootRange;
        }
    }

    public Vector3 RotatePointAroundPivot(Vector3 _finalPosition, Vector3 _pivotPosition, Quaternion _finalRotation)
    {
        return _pivotPosition + _finalRotation * (_finalPosition - _pivotPosition);
    }
    #endregion


    #region Actions
    public override void Accion()
    {
        GO = true;
    }

    public override void DisActive()
    {
        GO = false;
        if (particleFromHooverInstance)
        {
            Destroy(particleFromHooverInstance);
        }
        if (particleOnCollideInstance)
        {
            Destroy(particleOnCollideInstance);
        }

        // Because EndOfLaser lerps from this point, the next activation sweeps out from the enemy
        // rather than starting at the old aim.
        linePoints[1] = enemyTransform.position;
        shootCountDelay = shootDelay;
    }
    #endregion

    #region Inisitialitation
    public override void Inisialitation()
    {
        currentShootRange = shootRange;
        line = GetComponent<LineRenderer>();
        linePoints = new Vector3[2];
        linePoints[0] = transform.position;
        linePoints[1] = transform.position;
        line.positionCount = linePoints.Length;
        line.enabled = false;

        shootCountDelay = shootDelay;
    }
    #endregion


    public override void SetAction()
    {
    }
}
