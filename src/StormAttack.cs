/*
 * After delay seconds, asks the BattleManager's StormIA to create the stored attack and then
 * destroys itself. SetValues takes effect only if it is called before Start begins the wait.
 */
using UnityEngine;

public class StormAttack : MonoBehaviour
{
    public float delay;
    public StormIA.Attacks attack;

    void Start()
    {
        StartCoroutine(StartDelay());
    }

    public void SetValues(float delay, StormIA.Attacks attack)
    {
        this.delay = delay;
        this.attack = attack;
    }

    private System.Collections.IEnumerator StartDelay()
    {
        yield return new WaitForSeconds(delay);
        GameObject.FindGameObjectWithTag("BattleManager").GetComponent<StormIA>().InstantiateAttack(attack);
        Destroy(gameObject);
    }
}
