/*
 * While the object is selected in the editor, draws a red line between two transforms with a small
 * sphere at each end, and draws nothing while either transform is unset.
 */
using UnityEngine;

public class DrawPlatformTargetLine : MonoBehaviour
{

    public Transform from;
    public Transform to;
    void OnDrawGizmosSelected()
    {
        if (from != null && to != null)
        {
            Gizmos.color = Color.red;

            Gizmos.DrawLine(from.position, to.position);
            Gizmos.DrawSphere(from.position, 0.35f);
            Gizmos.DrawSphere(to.position, 0.35f);
        }
    }
}
