/*
 * Holds only the isTaken flag, which starts false.
 */
using UnityEngine;

public class ViniloStatus : MonoBehaviour
{
    public bool isTaken = false;



}
