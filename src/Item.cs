/*
 * A pickup in the world: when an object tagged Player enters its trigger, it plays its pickup
 * sound, waits, adds one unit of itemName to the GameManager inventory and destroys itself. Stones
 * wait 1.5 seconds instead of 0.1. Other code reads the type flags, and energyAmount appears in
 * the inspector only for consumables.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using NaughtyAttributes;

public class Item : MonoBehaviour
{
    public bool isTool;
    public bool isConsumible;
    public bool isItem;
    public bool isBoat;
    public bool isConstruccion;
    public bool isStone;

    public AudioSource takenSound;

    [Header("Item Details")]
    public string itemName;
    public Sprite itemSprite;

    [ShowIf("isConsumible")]
    [BoxGroup("Consumible")]
    [Range(0, 100)]
    public float energyAmount;

    [BoxGroup("Prefab")]
    public GameObject prefabInScene;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.CompareTag("Player"))
        {
            StartCoroutine("Agarrar");
        }
    }

    IEnumerator Agarrar()
    {
        if (!isStone)
        {
            takenSound.Play();
            // The short wait lets the pickup sound start before the object that owns the
            // AudioSource is destroyed.
            yield return new WaitForSeconds(0.1f);
            GameManager.instance.AddItem(this.itemName, 1);
            Destroy(this.gameObject);
        }
        else
        {
            takenSound.Play();
            yield return new WaitForSeconds(1.5f);
            GameManager.instance.AddItem(this.itemName, 1);
            Destroy(this.gameObject);
        }


    }
}
