/*
 * Colours the Dobertoad's light by how near its selected ore is while searching. While that ore
 * stays inside this trigger, closer ore gets a higher index in dobertoad.color, and when the ore
 * leaves the trigger the light is set to color[4].
 */
using UnityEngine;

public class DobertoadDetector : MonoBehaviour
{
    public DobertoadScript dobertoad;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnTriggerStay2D(Collider2D collision)
    {
        Debug.Log(collision.tag);
        if (collision.gameObject == dobertoad.selectedOre && dobertoad.searching)
        {
            // Thresholds are tested in order from distance[0]. For example, with distances
            // {1,3,5}, ore 2 units away gives color[2] and ore 6 units away gives color[0].
            if(Vector2.Distance(transform.position, collision.gameObject.transform.position) < dobertoad.distance[0])
            {
                dobertoad.light.color = dobertoad.color[3];
            }
            else if (Vector2.Distance(transform.position, collision.gameObject.transform.position) < dobertoad.distance[1])
            {
                dobertoad.light.color = dobertoad.color[2];
            }
            else if (Vector2.Distance(transform.position, collision.gameObject.transform.position) < dobertoad.distance[2])
            {
                dobertoad.light.color = dobertoad.color[1];
            }
            else
            {
                dobertoad.light.color = dobertoad.color[0];
            }
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        Debug.Log(collision.tag);
        if (collision.gameObject == dobertoad.selectedOre && dobertoad.searching)
        {
            // color[4] is used once the selected ore is outside the trigger, while still
            // searching.
            dobertoad.light.color = dobertoad.color[4];
        }
    }
}
