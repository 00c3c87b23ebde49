/*
 * A beam tool. Accion only raises GO; InUpdate, run each frame by ITool, does the work. While GO
 * is set, it first counts down shootDelay with a loading sound, then draws a line from just below
 * the player toward the on-screen cursor. That line is trimmed at targets it hits, and Looper and
 * StormWeakPoint objects near its end take damage. DisActive clears the flags, line, delay and
 * particles, so the next use starts with loading again. Inisialitation must run first, since it
 * gets the LineRenderer and creates linePoints.
 */
using NaughtyAttributes;
using System.Collections.Generic;
using UnityEngine;

public class Hoover : ITool {
    public AudioClip loadingClip;
    public AudioClip rayGunClip;
    public AudioSource audioSource;

    [BoxGroup("Configuracion")]
    [Range(0, 100)]
    public float shootRange;
    [BoxGroup("Configuracion")]
    [Range(0, 10)]
    public float shootDelay;
    [BoxGroup("Particulas")]
    public GameObject particleFromHoover;
    [BoxGroup("Particulas")]
    public GameObject particleOnCollide;

    /// <summary>
    /// This is the beam length: shootRange when nothing on the ray counts, otherwise a hit distance
    /// found by CheckForCollision.
    /// </summary>
    private float currentShootRange;

    //renderer de linea
    private LineRenderer line;
    private bool GO;
    private Vector3[] linePoints;

    
    GameObject particleFromHooverInstance;
    GameObject particleOnCollideInstance;

    /// <summary>
    /// Seconds left before the beam fires. It is reset to shootDelay by Inisialitation and
    /// DisActive, and counts down only while GO is set.
    /// </summary>
    float shootCountDelay;

    /// <summary>
    /// Each clip starts once per use, and DisActive clears both flags.
    /// </summary>
    bool playRayGunClip;
    bool playRayLoadClip;
    public override void InUpdate() {
        if (GO) {
            shootCountDelay -= Time.deltaTime;
            Particles();

            // Once the delay passes it stays below zero, so the beam fires every frame until
            // DisActive.
            if (shootCountDelay <= 0) {

                if (!playRayGunClip) {
                    audioSource.clip = rayGunClip;
                    audioSource.loop = true;
                    audioSource.Play();
                    playRayGunClip = true;
                }

                line.enabled = true;
                transform.position = new Vector3(PlayerController.instance.transform.position.x, PlayerController.instance.transform.position.y - .1f, 0);

                linePoints[0] = transform.position;
                // EndOfLaser uses the range left by last frame's collision check.
                // CheckForCollision then updates it, while the damage checks use this frame's end
                // point.
                linePoints[1] = EndOfLaser();
                CheckForCollision();
                CheckForEnemy();
                CheckForStormWeakPoint();
                line.SetPositions(linePoints);
            }
            else {
                if (!playRayLoadClip) {
                    audioSource.clip = loadingClip;
                    audioSource.Play();
                    playRayLoadClip = true;
                }

                line.enabled = false;
            }
        }
    }

    void Particles() {
        // This runs before linePoints[1] is updated, so it tests last frame's end point. Colliders
        // within 1 unit count, except the player, camera, tools and tilemap.
        List<Collider2D> collider2Ds = new List<Collider2D>(Physics2D.OverlapCircleAll(linePoints[1], 1f));

        collider2Ds.RemoveAll(x => (x.CompareTag("Player") || x.CompareTag("MainCamera") || x.CompareTag("Hoover") || x.CompareTag("Hacha") || x.CompareTag("Pico") || x.CompareTag("Tilemap")));

        bool Collide = collider2Ds.Count >= 1;

        if (particleFromHoover && !particleFromHooverInstance) {
            particleFromHooverInstance = Instantiate(particleFromHoover, new Vector3(PlayerController.instance.transform.position.x, PlayerController.instance.transform.position.y - .1f, 0), Quaternion.identity, transform);
        }

        if (particleFromHooverInstance) {
            // The emitter is pinned to the beam origin through its Rigidbody2D, so the prefab
            // needs one.
            particleFromHooverInstance.GetComponent<Rigidbody2D>().position = new Vector3(PlayerController.instance.transform.position.x, PlayerController.instance.transform.position.y - .1f, 0);
        }

        // The impact particle appears only while the beam fires and something is near its end; it
        // is destroyed as soon as nothing is.
        if (particleOnCollide && !particleOnCollideInstance && Collide && shootCountDelay <= 0) {
            particleOnCollideInstance = Instantiate(particleOnCollide, linePoints[1], Quaternion.identity, transform);
        }

        if (particleOnCollideInstance && Collide) {
            particleOnCollideInstance.GetComponent<Transform>().position = linePoints[1];

        }

        if (!Collide && particleOnCollideInstance) {
            Destroy(particleOnCollideInstance);
        }
    }

    //linea de rayo
    private Vector3 EndOfLaser() {
        // This is the vector from the beam origin to the cursor in world space. cursorPosition
        // counts y from the top, so it is flipped.
        Vector2 m = Camera.main.ScreenToWorldPoint(new Vector3(CursorController.cursorPosition.x, Screen.height - CursorController.cursorPosition.y, Camera.main.nearClipPlane)) - transform.position;
        float mirror = (m.y >= 0 ? 1 : -1);
        // Vector2.Angle is unsigned (0 to 180), so the sign of m.y picks the side. For example, m
        // (0, -1) gives -90.
        float angle = mirror * Vector2.Angle(Vector2.right, m);

        // A point currentShootRange to the right of the origin is rotated by that angle, giving a
        // beam of that length toward the cursor.
        return RotatePointAroundPivot(new Vector2(transform.position.x + currentShootRange, transform.position.y), transform.position, Quaternion.AngleAxis(angle, new Vector3(0, 0, 1)));
    }

    //revisar si el rayo choca con algun collider
    void CheckForCollision() {

        List<RaycastHit2D> hits = new List<RaycastHit2D>(Physics2D.RaycastAll(linePoints[0], linePoints[1] - linePoints[0], currentShootRange));
        Debug.DrawRay(linePoints[0], linePoints[1] - linePoints[0], Color.green);

        // Only Looper, WeakPoint, animal and Gusano colliders stop the beam.
        hits.RemoveAll(x => !(x.collider.CompareTag("Looper") || x.collider.CompareTag("WeakPoint") || x.collider.CompareTag("animal") || x.collider.CompareTag("Gusano")));

        float distance = 0f, shortestDistance = currentShootRange;

        // A hit sets currentShootRange when its distance is no greater than the previous hit's.
        // The first hit compares with the current range.
        for (int i = 0; i < hits.Count; i++) {

            distance = Vector2.Distance(transform.position, hits[i].point);

            if (distance <= shortestDistance) {
                currentShootRange = distance;
            }

            shortestDistance = distance;
        }

        // The ray is cast only currentShootRange long, so a shortened beam regains full shootRange
        // only on a frame with no qualifying hit.
        if (hits.Count <= 0) {
            currentShootRange = shootRange;
        }

    }

    //checar si el rayo es gue un enemigo
    void CheckForEnemy() {
        List<Collider2D> collider2Ds = new List<Collider2D>(Physics2D.OverlapCircleAll(linePoints[1], .5f));
        collider2Ds.RemoveAll(x => !x.CompareTag("Looper"));

        foreach (Collider2D item in collider2Ds) {
            if (item.GetComponent<Looper>().isDamagableWithHoover) {
                // Damage is per second. For example, damage 20 at 50 frames per second takes 0.4
                // each frame.
                item.GetComponent<Looper>().TakeDamage(damage * Time.deltaTime);
            }
        }
    }

    void CheckForStormWeakPoint() {
        List<Collider2D> collider2Ds = new List<Collider2D>(Physics2D.OverlapCircleAll(linePoints[1], .5f));
        collider2Ds.RemoveAll(x => !x.CompareTag("StormWeakPoint"));

        foreach (Collider2D item in collider2Ds) {
            item.GetComponent<StormWeakPoint>().TakeDamage(damage * Time.deltaTime);
        }
    }

    //para que la linea este a la misma rotacion que el angulo al que se apunto no al origen en el que se disparó
    public Vector3 RotatePointAroundPivot(Vector3 _finalPosition, Vector3 _pivotPosition, Quaternion _finalRotation) {
        return _pivotPosition + _finalRotation * (_finalPosition - _pivotPosition);
    }

    public override void Accion() {
        GO = true;
    }

    public override void DisActive() {
        playRayLoadClip = false;
        playRayGunClip = false;
        GO = false;
        // If line is not yet set, the exception is swallowed and the reset still completes.
        try {
            line.enabled = false;
        }
        catch { }

        shootCountDelay = shootDelay;

        if (particleFromHooverInstance) {
            Destroy(particleFromHooverInstance);
        }

        if (particleOnCollideInstance) {
            Destroy(particleOnCollideInstance);
        }

        

    }

    public override void Inisialitation() {

        currentShootRange = shootRange;
        //se obtiene el renderer de la linea y se colocan las posiciones de inicio del rayo
        line = GetComponent<LineRenderer>();
        linePoints = new Vector3[2];
        linePoints[0] = transform.position;
        line.positionCount = linePoints.Length;
        line.enabled = false;

        //sorting order de la linea
        line.sortingOrder = PlayerController.instance.GetComponent<Renderer>().sortingOrder + 1;

        shootCountDelay = shootDelay;
    }

    public override void SetAction() {
        PlayerController.instance.SetAction(Actions.PlayerAction.atacar);
    }


}
