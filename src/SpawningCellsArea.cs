/*
 * Repeatedly offers a protection object above this renderer's centre. When 5 whole seconds have
 * passed since the last reset, one spawns with a 30% chance. After the next 4 seconds the last
 * spawned clone is destroyed, and the cycle starts over.
 */
using UnityEngine;

public class SpawningCellsArea : MonoBehaviour
{

    public Vector2 center;
    public Vector2 size;
    public GameObject protectionPrefab;
    public float centro;
    public float altura;

    private GameObject clone;
    public float timer = 0;
    public int seconds;
    private bool waitingForDestroy;

    public static SpawningCellsArea instance;

    void Start()
    {

    }
    void Update()
    {
            timer += Time.deltaTime;
            // The timer is reset at every step, so seconds is just the whole seconds since the
            // last spawn or destroy.
            seconds = (int)(timer % 60);

            if (seconds == 5 && !waitingForDestroy)
            {
                timer = 0;
                spawnProtection();

                waitingForDestroy = true;
            }

            if (seconds == 4 && waitingForDestroy)
            {
                timer = 0;
                DestroyProtection();

                waitingForDestroy = false;
            }
           
    }

    public void spawnProtection()
    {
        if (Random.value > 0.7)
        {
            // The spawn point is 1.2 units above the centre of the renderer's bounds.
            Vector2 pos = new Vector2(GetComponent<Renderer>().bounds.center.x, GetComponent<Renderer>().bounds.center.y + 1.2f);
            clone = Instantiate(protectionPrefab, pos, Quaternion.identity);
        }
    }

    public void DestroyProtection()
    {
        Destroy(clone);
    }
    void OnDrawGizmosSelected()
    {
        Gizmos.color = new Color(1, 0, 0, 0.5f);
        // The cube uses the size field around the renderer's centre, not the center field.
        Gizmos.DrawCube(GetComponent<Renderer>().bounds.center, size);
    }
}
