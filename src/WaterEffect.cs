/*
 * An effect that sets a random animator Effect value after 0.7 s and then repeatedly. When
 * activeLifeCo is set, it fades out and destroys itself once life seconds have passed.
 */
using System.Collections;
using UnityEngine;

public class WaterEffect : MonoBehaviour {
    public bool activeLifeCo = true;
    public float life;
    Animator animator;
    SpriteRenderer renderer;
    float lifeCont;
    float totalLife;
    bool alreadyStopped;

    private void Start() {
        animator = GetComponent<Animator>();
        renderer = GetComponent<SpriteRenderer>();
        // life is read once here, so the generators set it on the prefab before cloning.
        totalLife = life;
        StartCoroutine(ChangeAnimation(.7f));
    }

    private void Update() {

        if (activeLifeCo) {
            lifeCont += Time.deltaTime;

            if (lifeCont >= totalLife) {
                if (!alreadyStopped) {
                    StopCoroutine(ChangeAnimation(.7f));
                    alreadyStopped = true;
                }


                // After life runs out, alpha drops by 0.5 each frame, so an opaque sprite reaches
                // 0 on the second frame and is destroyed.
                renderer.color = new Color(renderer.color.r, renderer.color.g, renderer.color.b,
                    renderer.color.a - 0.5f);
            }

            if (renderer.color.a <= 0) {
                Destroy(gameObject);
            }
        }

    }

    IEnumerator ChangeAnimation(float time) {
        yield return new WaitForSeconds(time);
        animator.SetFloat("Effect", Random.Range(0, 1.1f));
        // Random.Range(2, 4) uses the int overload, so the wait is exactly 2 or 3 seconds.
        StartCoroutine(ChangeAnimation(Random.Range(2, 4)));
    }


}
