/*
 * Scrolls the main camera upward at a constant speed until stop is set. Its y is pinned to a
 * height that starts at this object's y and grows by speed units per second.
 */
using NaughtyAttributes;
using UnityEngine;

public class PlatformCameraMovement : MonoBehaviour
{
    public float speed = 1.5f;

    private Camera m_MainCamera;


    private float cameraHeight;

    public static PlatformCameraMovement instance;

    public bool stop;
    // Start is called before the first frame update
    void Start()
    {
        instance = this;

        m_MainCamera = Camera.main;

        cameraHeight = transform.position.y;
    }

    void Update()
    {
        if (!stop)
        {
            // The camera is placed before the height is raised, so each frame shows the previous
            // frame's value. At speed 1.5 it climbs 1.5 units per second.
            m_MainCamera.transform.position = new Vector3(m_MainCamera.transform.position.x,
                                                          cameraHeight,
                                                          m_MainCamera.transform.position.z);

            cameraHeight += Time.deltaTime * speed;
        }
    }
}
