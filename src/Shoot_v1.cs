/*
 * Fires Bullet_v1 copies from bulletOrigin toward the mouse every frame while Fire1 is held.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Shoot_v1 : MonoBehaviour
{
    public GameObject bullet;
    public GameObject bulletOrigin;
    private Vector3 target;
    private Vector3 direction;
    private bool GO;

    // Start is called before the first frame update
    void Start()
    {
    
    }

    // Update is called once per frame
    void Update()
    {
        // Each held frame restarts the coroutine, which keeps GO true until the button is
        // released. Starting it by name is what lets StopCoroutine stop it.
        if (Input.GetButton("Fire1")) {
            StopCoroutine("shooting");
            StartCoroutine("shooting");
        }

        if (GO) {
            target = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            direction = (target - bulletOrigin.transform.position).normalized;

            // These fields are set on the bullet object that is then cloned, so each copy starts
            // with this target and speed 40.
            bullet.GetComponent<Bullet_v1>().target = target;
            bullet.GetComponent<Bullet_v1>().speed = 40;

            // One bullet is made per frame while GO is set, at the origin's Rigidbody2D position.
            Instantiate(bullet, new Vector2(bulletOrigin.GetComponent<Rigidbody2D>().position.x, bulletOrigin.GetComponent<Rigidbody2D>().position.y), Quaternion.identity);
        }
    }

    IEnumerator shooting() {
        while (Input.GetButton("Fire1")) {
            GO = true;
            yield return null;
        }
        GO = false;
    }
}
