/*
 * Holds an integer id. Its Start, Update and collision handlers are empty.
 */
using UnityEngine;

public class TestObject : MonoBehaviour
{
    public int idTestObject;
    void Start()
    {
    }

    void Update()
    {
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
    }
}
