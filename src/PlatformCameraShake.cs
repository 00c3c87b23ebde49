/*
 * Coroutine that jitters the main camera for duration seconds, adding a random offset of up to
 * magnitude on x and y each frame. The offsets build up because each one is added to the current
 * position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlatformCameraShake : MonoBehaviour
{
    public IEnumerator CameraShake(float duration, float magnitude)
    {
        Vector3 originalPos = Camera.main.transform.position;
        float elapsed = 0.0f;
        while (elapsed < duration)
        {
            float x = Random.Range(-1f, 1f) * magnitude;
            float y = Random.Range(-1f, 1f) * magnitude;
            Camera.main.transform.position = new Vector3(Camera.main.transform.position.x + x, Camera.main.transform.position.y + y, Camera.main.transform.position.z);
            elapsed += Time.deltaTime;
            yield return null;
        }
    }
}
