/*
 * Holds a serialized list of GameObject references and has no behaviour of its own.
 */
using System.Collections.Generic;
using UnityEngine;

public class Holder : MonoBehaviour
{
    public List<GameObject> objects;
}
