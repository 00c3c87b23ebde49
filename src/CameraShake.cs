/*
 * Shakes the scene's Cinemachine virtual camera by setting the gains of its Perlin noise
 * component. After the given time a coroutine sets both gains back to zero and resets the main
 * camera's rotation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Cinemachine;
public class CameraShake : MonoBehaviour
{
    public static CameraShake instance;
    CinemachineVirtualCamera vcam;
    bool cameraShakeCoStarted = false;
    void Start()
    {
        if (instance == null)
        {
            instance = this;
        }
        // The virtual camera must be a child of the MainCamera-tagged object and must carry a
        // CinemachineBasicMultiChannelPerlin component.
        vcam = GameObject.FindGameObjectWithTag("MainCamera").GetComponentInChildren<CinemachineVirtualCamera>();
    }
    public void StartCameraShake(float timeShake, float amplitudeGain = 1.0f, float frequencyGain = 1.0f)
    {
        vcam.GetCinemachineComponent<CinemachineBasicMultiChannelPerlin>().m_AmplitudeGain = amplitudeGain;
        vcam.GetCinemachineComponent<CinemachineBasicMultiChannelPerlin>().m_FrequencyGain = frequencyGain;
        // Only one timer runs at a time. A call during a shake changes the gains but does not
        // extend how long the shake lasts.
        if (cameraShakeCoStarted == false)
        {
            StartCoroutine(cameraShakeCo(timeShake));
            cameraShakeCoStarted = true;
        }
    }
    IEnumerator cameraShakeCo(float time)
    {
        yield return new WaitForSeconds(time);
        vcam.GetCinemachineComponent<CinemachineBasicMultiChannelPerlin>().m_AmplitudeGain = 0;
        vcam.GetCinemachineComponent<CinemachineBasicMultiChannelPerlin>().m_FrequencyGain = 0;
        cameraShakeCoStarted = false;
        vcam.enabled = false;
        // The main camera's rotation is set back to zero while the virtual camera is disabled, and
        // the virtual camera is enabled again afterwards.
        GameObject.FindGameObjectWithTag("MainCamera").transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        vcam.enabled = true;
    }
}
