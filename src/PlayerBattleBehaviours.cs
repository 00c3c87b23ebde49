/*
 * An empty MonoBehaviour whose Start and Update do nothing.
 */
using UnityEngine;

public class PlayerBattleBehaviours : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
